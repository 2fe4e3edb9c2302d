/*
 * Tests drive the nitro, turbo and shield power-ups through their public calls, stepping nitro in
 * 0.02 s updates so durations become update counts.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The race power-ups, through their public calls at 50 updates a second.
/// </summary>
[Collection ("engine")]
public class PowerUpTests {

	/// <summary>
	/// Each call advances 0.02 s, so 245 updates are 4.9 s and 255 are 5.1 s.
	/// </summary>
	static void Updates (NitroComponent nitro, int count) {
		for (int i = 0; i < count; i++) nitro.NitroUpdate (0.02f);
	}

	[Fact]
	public void NitroBurnsInItsLengthAndSpendsAStoredBoostOnlyAtZero () {
		var nitro = new NitroComponent { nitroPFX = new GameObject ("nitro").AddComponent<ParticleSystem> () };
		nitro.AddNitro (150f);
		Assert.True (nitro.Ready);
		nitro.AddNitro (10f);
		nitro.AddNitro (10f);
		Assert.Equal (1, nitro.BoostCounts);
		nitro.IsActive = true;
		// At 4.9 s the burn still runs; ten more updates, reaching 5.1 s, must end it.
		Updates (nitro, 245);
		Assert.True (nitro.IsActive && nitro.nitroPFX.isPlaying);
		Assert.Equal (1, nitro.BoostCounts);
		Updates (nitro, 10);
		Assert.False (nitro.IsActive || nitro.nitroPFX.isPlaying);
		Assert.Equal (0, character_equipment.Boosts);
		Assert.Equal (0f, nitro.Amount);
		// With Amount at zero, one update spends the stored boost and brings nitro back to Ready.
		nitro.BoostCounts = 1;
		Updates (nitro, 1);
		Assert.True (nitro.Ready);
	}

	[Fact]
	public void TurboStartsOnlyWhileNitroIsIdleAndLastsTheNitroLength () {
		// Turbo is refused while nitro is burning.
		var nitro = new NitroComponent { IsActive = true };
		nitro.Turboforce ();
		Assert.False (nitro.TurboActive);
		nitro.IsActive = false;
		nitro.Turboforce ();
		Assert.True (nitro.TurboActive);
		Updates (nitro, 245);
		Assert.True (nitro.TurboActive);
		Updates (nitro, 10);
		Assert.False (nitro.TurboActive);
	}

	[Fact]
	public void ShieldEffectPlaysWhileShieldsRemain () {
		var shield = new Shield { shieldCount = 1, shieldFX = new GameObject ("shield").AddComponent<ParticleSystem> () };
		shield.ShieldUpdate ();
		Assert.True (shield.shieldFX.isPlaying);
		// One impact uses up the only shield, so the next update stops the effect.
		shield.ShieldImpact ();
		shield.ShieldUpdate ();
		Assert.False (shield.shieldFX.isPlaying);
		Assert.Equal (0, character_equipment.Shields);
	}
}
