using UnityEngine;

public class DeviceOSGetter : MonoBehaviour {
	public string OS = string.Empty;
	// Use this for initialization
	void Start () {
		OS = SystemInfo.operatingSystem;
		Debug.Log(OS);
	}
}
