/*
 * Replays an audio source on a fixed schedule and shows two objects only while it is playing.
 */
using UnityEngine;

public class AudioRepeater : MonoBehaviour {

	private AudioSource source;
	public Transform sp1;
	public Transform sp2;
	public float RepTime = 10;
	public float RepRate = 1;
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
		// The first play comes after RepTime seconds, then one every RepRate seconds. With 10 and
		// 1, plays start at 10s, 11s and 12s, restarting any clip longer than one second.
		InvokeRepeating("PlaySource", RepTime, RepRate);
	}

	void PlaySource() {
		sp1.gameObject.SetActive(true);
		sp2.gameObject.SetActive(true);
		source.Play();
	}
	void Update() {
		if(!source.isPlaying) {
		sp1.gameObject.SetActive(false);
		sp2.gameObject.SetActive(false);
		}
	}
}
