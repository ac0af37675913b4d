using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class VideoController : MonoBehaviour

{

    /// <summary>
    /// Handheld.PlayFullScreenMovie resolves this relative to StreamingAssets.
    /// </summary>
    public string videoFile = "splashvideo.mp4";

    void Start()

    {

        StartCoroutine(PlayStreamingVideo(videoFile));

 

    }

   

    void Awake()

    {
      

    }



    IEnumerator PlayStreamingVideo(string url)

    {

        // CancelOnInput lets a tap end playback early.
        Handheld.PlayFullScreenMovie(url, Color.black,FullScreenMovieControlMode.CancelOnInput);

        yield return new WaitForEndOfFrame();

 

        //Video playback is done in a different thread - we have to wait until it's finished.

        //But we don't have to sleep here, so we'll only waitForEndOfFrame.

        yield return new WaitForEndOfFrame(); 

 

        Debug.Log("Video playback completed.");
        
        // The Splash scene has to be in the build settings to load by path.
        SceneManager.LoadScene("Scenes/Splash");
    }



   

}
