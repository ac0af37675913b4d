using UnityEngine;

public class DeviceModelGetter : MonoBehaviour {
	public string MODEL = string.Empty;
	// Use this for initialization
	void Start () {
		MODEL = SystemInfo.deviceModel;
		Debug.Log(MODEL);
	}
}
