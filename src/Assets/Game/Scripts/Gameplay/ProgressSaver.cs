/*
 * Saves the loaded scene's name as EpisodeProgress in PlayerPrefs on start.
 */
using UnityEngine;

public class ProgressSaver : MonoBehaviour {

    void Start () {
        PlayerPrefs.SetString("EpisodeProgress",UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        PlayerPrefs.Save();
    }
}
