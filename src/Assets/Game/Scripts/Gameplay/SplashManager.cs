/*
 * Waits timeToLoad seconds from Awake, then loads sceneToLoad. The coroutine starts in Awake, so
 * the wait begins before any Start method runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {
    public float timeToLoad = 6.5f;
    public string sceneToLoad="MainMenu_Light";
    void Awake()
    {
        StartCoroutine(GoToMainMenu());
    }
	// Use this for initialization
	void Start () {
	
	}

    IEnumerator GoToMainMenu()
    {
        
        yield return new WaitForSeconds(timeToLoad);
        SceneManager.LoadScene(sceneToLoad);
    }

}
