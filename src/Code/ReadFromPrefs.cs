/*
 * Marks this object's Node as triggered at start when the named integer preference is 1. A missing
 * key reads as 0 and leaves the node unchanged.
 */
using UnityEngine;

public class ReadFromPrefs : MonoBehaviour {

	public string prefName;
	// Use this for initialization
	void Start () {
		int prefValue = PlayerPrefs.GetInt(prefName);
		if(prefValue == 1) {
			GetComponent<Node>().isTriggered = true;
		}
	}
}
