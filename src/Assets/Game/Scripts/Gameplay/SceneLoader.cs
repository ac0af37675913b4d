/*
 * Waits until the BaseNode on the same object is triggered, then after LoadDelay seconds loads
 * SceneName asynchronously if AutoLoad is set; Update starts a new Load coroutine on each frame
 * the node stays triggered.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour
{
    public string SceneName;
    private BaseNode AttachedNode;
    public float LoadDelay = 3f;
    public bool AutoLoad = true;

    void Start()
    {
        AttachedNode = GetComponent<BaseNode>();

    }
    void Update()
    {
        if (!AttachedNode.isTriggered)
            return;
        StartCoroutine(Load());
    }
    IEnumerator Load()
    {
        yield return new WaitForSeconds(LoadDelay);

        if (AutoLoad)
            SceneManager.LoadSceneAsync(SceneName);
    }


}
