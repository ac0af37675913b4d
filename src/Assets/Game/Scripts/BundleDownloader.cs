/*
 * Waits for the JsonSender on this same object to download assets, then loads the scene named by
 * the EpisodeProgress pref.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BundleDownloader : MonoBehaviour {

	IEnumerator Start () {
		yield return StartCoroutine(GetComponent<JsonSender>().DownloadAssets());
		SceneManager.LoadScene(PlayerPrefs.GetString("EpisodeProgress"));
	}
}
