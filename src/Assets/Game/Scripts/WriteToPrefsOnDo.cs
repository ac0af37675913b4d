using UnityEngine;

public class WriteToPrefsOnDo : MonoBehaviour {
    public string prefName;
    private bool hasWritten;
    BaseNode b;
	// Use this for initialization
	void Start () {
        // Only a SyncAudioNode is looked up; any other BaseNode leaves b null.
        b = GetComponent<SyncAudioNode>();
	
	}

    // Update is called once per frame
    void Update()
    {
        // Writes once per component lifetime, and the saved value persists across sessions.
        if (hasWritten)
            return;

        if (b.isTriggered)
        {
            PlayerPrefs.SetInt(prefName,1);
            PlayerPrefs.Save();
            hasWritten = true;
        }
    }
}
