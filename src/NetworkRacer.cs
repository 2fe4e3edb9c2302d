using System;
using UnityEngine;

[Serializable]
public class Features 
{
	public int maximumTurn = 15;
	public int minimumTurn = 10;
	
	public float onGroundGravityMultiplier = 1f;
	public float inAirGravityMultiplier = 1f;
	public float inAirDragMultiplier = 1f;
	public float inAirTurnSpeed = 1f;
	
	public float heigthToAirThreshold = 0.5f;
	public float brakeForce = 200f;
	public float mobileSensitivity = 5f;
	public float resetTime = 5f;
}

[Serializable]
public class PowerSlide 
{
	public ParticleSystem SlidePFX;
	public ParticleSystem PowerSlidePFX;
	public float slideTreshold = 10f;
	public float slideTimeToPowerslide = 0.25f;
	public float PowerSlideXDragFactor =  1;
	public float PowerSlideZDragFactor =  1;
};

[Serializable]
public class Shield 
{
	public int shieldCount = 0;
	public ParticleSystem shieldFX;

	private data_exchange data;

	/// <summary>
	/// Starts the shield effect while at least one shield remains and stops it at zero; checking
	/// isPlaying first keeps a running effect from being restarted on every call.
	/// </summary>
	public void ShieldUpdate()
	{
		if (shieldCount > 0) 
		{
			if(shieldFX!=null && shieldFX.isPlaying==false)
			{
				shieldFX.Play();
			}

		}
		else 
		{
			if(shieldFX!=null && shieldFX.isPlaying==true)
			{
				shieldFX.Stop();
			}
		}

	}

	/// <summary>
	/// Uses up one shield and copies the new count into character_equipment.Shields so both places
	/// hold the same value.
	/// </summary>
	public void ShieldImpact()
	{
		shieldCount-=1;
		character_equipment.Shields = shieldCount;
	}

	public data_exchange Data
	{
		set{ data=value; }
	}


}

[Serializable]
public class NitroComponent 
{	
	public float Power = 500f;
	public float incrementMultiplier = 1f;
	public float nitroLength = 5f;
	public ParticleSystem nitroPFX;
	
	private float currentAmount = 0f;
	private bool active = false;
	
	private bool turboActive=false;
	private float turboAmount;
	public int boostCounts=0;
	
	
	private data_exchange data;
	
	public bool IsActive
	{
		get
		{
			return active;
		}
		set
		{
			active = value;
		}
	}
	
	public bool TurboActive
	{
		get { return turboActive;}
	}
	
	public float Amount
	{
		get
		{
			return currentAmount;
		}
		set
		{
			currentAmount = value;
		}
	}
	
	/// <summary>
	/// Amount runs from 0 to 100, so this maps it to 0..1; for example, 25 gives 0.25.
	/// </summary>
	public float CurrentAmountNormalized
	{
		get
		{
			return currentAmount / 100f;
		}
	}
	
	public bool Ready
	{
		get
		{
			// True only when the tank is exactly full, which the clamp to 100 in AddNitro makes
			// reachable.
			return CurrentAmountNormalized == 1f;
		}
	}
	
	/// <summary>
	/// Below 100 the amount grows and is clamped, so 95 plus 10 gives 100; a call made while
	/// already full grants one stored boost if none is held.
	/// </summary>
	public void AddNitro(float amountToAdd)
	{		
		if(currentAmount<100)
		{	
			currentAmount += amountToAdd;
			currentAmount = Mathf.Clamp(this.currentAmount, 0f, 100f);
		}
		else
		{
			if(boostCounts==0)
			{
				boostCounts=1;
			}
		}
			
	}

	/// <summary>
	/// Ignored while nitro or another turbo is running; otherwise it starts a full turbo charge
	/// that NitroUpdate drains.
	/// </summary>
	public void Turboforce()
	{
		
		if(IsActive || TurboActive)
		{return;}
		
		turboAmount=100;
		turboActive=true;

	}

	/// <summary>
	/// Expects the frame's elapsed time and is meant to run once per frame.
	/// </summary>
	public void NitroUpdate(float dtm)
	{
		if (IsActive) 
		{
			// Drains at 100 / nitroLength per second; with nitroLength 5 that is 20 per second, so
			// a full tank lasts 5 seconds.
			currentAmount = Mathf.MoveTowards (this.currentAmount, 0f, (1f / nitroLength) * dtm * 100f);
			currentAmount = Mathf.Clamp (this.currentAmount, 0f, 100f);

			if (nitroPFX != null && nitroPFX.isPlaying==false) 
			{
				
				nitroPFX.Play();
			}
			
			if (currentAmount == 0f) 
			{
				IsActive = false;
				if (nitroPFX != null && nitroPFX.isPlaying==true) 
				{
					
					nitroPFX.Stop();
				}

				// An emptied tank spends one stored boost and publishes the remaining count.
				if(boostCounts>0)
				{	
					boostCounts-=1;
					character_equipment.Boosts = boostCounts;
				}
			}
		}
		else
		{
			if(boostCounts>0)
			{
				// While idle, a stored boost keeps the tank refilled to full.
				currentAmount=100;
			}
		}




		// Turbo drains at the same rate as nitro but from its own amount, and it also drives
		// nitroPFX.
		if(turboActive)
		{
			turboAmount = Mathf.MoveTowards (turboAmount, 0f, (1f / nitroLength) * dtm * 100f);
			turboAmount = Mathf.Clamp (turboAmount, 0f, 100f);
			
			if (nitroPFX != null && nitroPFX.isPlaying==false) 
			{
				nitroPFX.Play();
			}
			
			if (turboAmount == 0f) 
			{
				turboActive = false;
				if (nitroPFX != null && nitroPFX.isPlaying==true) 
				{
					nitroPFX.Stop();
				}

			}
		}


	}
	public int BoostCounts
	{
		get
		{
			return boostCounts;
		}
		set
		{
			boostCounts = value;
		}
	}
	

	public data_exchange Data
	{
		set{ data=value; }
	}
}
    
[Serializable]
public class CarLevel
{
	public float topSpeed;
	public float acceleration;
	public float resistance;
	public float nitroPower;
}
