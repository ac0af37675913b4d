/*
 * Loads, applies and stores the master volume, and shows a mute image whenever the volume is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Settings : MonoBehaviour {
	public AudioMixer mainMixer;
	public Slider VolumeSlider;
	public Image Mute;
	private float volume;
	
	void Start () {
		float vol = 0f;
		// A missing key defaults to full volume 1 and is written back, so later starts find it.
		if(PlayerPrefs.HasKey("MasterVolume")) {
			vol = PlayerPrefs.GetFloat("MasterVolume");
		}else {
			vol = 1;
			PlayerPrefs.SetFloat("MasterVolume",vol);
		}
		if(vol!=0)
			Mute.enabled = false;
		else
			Mute.enabled = true;
		
		VolumeSlider.value =vol;
	}
	
	/// <summary>
	/// Sets the global listener volume and stores it under MasterVolume. Values at or below 0 show
	/// the mute image.
	/// </summary>
	public void ApplyChange(float vol) {
		AudioListener.volume = vol;
		volume = vol;
		if(vol <=0)
			Mute.enabled = true;
		else
			Mute.enabled = false;
		
		PlayerPrefs.SetFloat("MasterVolume", volume);
	}
	
	void OnApplicationQuit() {
		// Writes the volume field last set by ApplyChange, then saves preferences to disk.
		PlayerPrefs.SetFloat("MasterVolume", volume);
		PlayerPrefs.Save();
	}
}
