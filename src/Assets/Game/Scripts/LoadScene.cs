/*
 * Loads the scene named in SceneName asynchronously when LoadTheScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public string SceneName;

    public void LoadTheScene()
    {


        SceneManager.LoadSceneAsync(SceneName);


    }
}
