using UnityEngine;

public class optionMenu : MonoBehaviour {
	//this class is for controlling the optionmenu
	//UIWIdgets:controlls the volume and sound interface. And the credits interface
	public UIWidget bars;
	public UIWidget credits;
	//the sliders
	public UISlider volumeSlider;
	public UISlider soundSlider;
	//datacontroller
	private data_exchange data;
	//the optionmenu audio to reproduce if the soundvolume trigger is actived
	private AudioSource audio;
	
	private void Awake(){
		audio = gameObject.GetComponent<AudioSource>();
	}
	// Use this for initialization
	void Start () {
		//get the preferences and asign the slider values
		data=GameObject.Find("data_exchange").GetComponent<data_exchange>();
		volumeSlider.value=data.MusicVolume;
		soundSlider.value=data.SoundVolume;
		audio.Play ();
		//by default shows bars
		this.gotoVolumes();
	}
	
	// Update is called once per frame
	void Update () {
		//change the volume in data controller.Every scene has this volume when loaded
		data.MusicVolume=volumeSlider.value;
		data.SoundVolume=soundSlider.value;
		// Only music volume drives this menu's audio source; the sound slider is just stored.
		audio.volume=volumeSlider.value;
	}
	
	//callback from vlumeSoundButton triggered event in inspector
	public void  gotoVolumes(){
		// Panels switch by alpha only, so both stay active.
		bars.alpha=1;
		credits.alpha=0;
	}
	//callback from creditsButton triggered event in inspector
	public void gotoCredits(){
		bars.alpha=0;
		credits.alpha=1;
	}
}
