/*
 * Drives the main menu. On start it labels the continue text from the saved EpisodeProgress scene
 * name, hides the curtain and applies the saved master volume. The scene-loading handlers share
 * isLoadingScene, so only the first load request from this menu goes through. Continue goes to the
 * bundle download scene when progress exists. NewGame, and StartButton when no progress is saved,
 * clear one saved key and load the first chapter. The back key quits the app only when exitsOnBack
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class MenuManager : MonoBehaviour {
    public Text text;

    AudioListener audioListener;
    public GameObject loadingMessage;
    public GameObject MainPanel;
    public GameObject ContinuePanel;
    private bool isLoadingScene;
    public bool exitsOnBack;
    public GameObject curtain;
    // Use this for initialization
    void Start () {
        if (text != null)
        {
            // GetString returns an empty string for a missing key, which this code treats as no
            // saved progress.
            string result = PlayerPrefs.GetString("EpisodeProgress");
            if (!result.Equals(string.Empty) )
            {
                // A scene name that GiveProgressText does not know gives an empty label.
                text.text = GiveProgressText(result);
            }
            else
            {
                text.text =  "بازی جدید";
            }


            
        }
        if (curtain != null)
        {
            curtain.SetActive(false);
        }
        SetMasterVolume();
    }
	// Update is called once per frame
	void Update () {
        if (!exitsOnBack)
            return;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	
	}

    void SetMasterVolume()
    {
        float masterVolume;
        if (PlayerPrefs.HasKey("MasterVolume"))
        {
            masterVolume = PlayerPrefs.GetFloat("MasterVolume");
        }
        else
        {
            masterVolume = 1;
            PlayerPrefs.SetFloat("MasterVolume", masterVolume);

        }
        print("Set master Volume to " + masterVolume);
        // A stored volume of 0 is handled like a missing one and restores full volume, so this
        // method never sets the listener to silent.
        if ( masterVolume != 0)
        {
            AudioListener.volume = masterVolume;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    public void GoToScene(string SName)
    {
        if (loadingMessage != null)
        {

            loadingMessage.SetActive(true);
        }
		// The loading message is shown even when a load is already under way; only the scene load
		// itself is guarded.
		if(!isLoadingScene)
        {
               isLoadingScene = true;
         // Scenes are looked up under the Scenes/ path, so GoToScene("ep1 chap2") loads
         // "Scenes/ep1 chap2".
         SceneManager.LoadScene("Scenes/" + SName);
        }
    }

    public void RefreshAudioSource()
    {
        // Needs NodeManager.p and its ActiveAudioNode to both be set.
        NodeManager.p.ActiveAudioNode.Refresh();
    }

    public void Continue()
    {
        string result = PlayerPrefs.GetString("EpisodeProgress");
        if (!result.Equals(string.Empty))
        {
            if (loadingMessage != null)
            {

                loadingMessage.SetActive(true);
            }
            if (!isLoadingScene)
            {
                isLoadingScene = true;
                SceneManager.LoadScene( "BundleDownloader");
            }
        }

    }
    public void NewGame()
    {
        if (loadingMessage != null)
        {
            
            loadingMessage.SetActive(true);
        }
        if (!isLoadingScene)
        {
            isLoadingScene = true;
            ClearPrefs();
            SceneManager.LoadScene( "ep1 chap1");
        }

    }

  
    /// <summary>
    /// Reads MasterVolume first and writes it back, so the volume survives the reset. Only the 5-15
    /// key is deleted; EpisodeProgress is not cleared here.
    /// </summary>
    void ClearPrefs()
    {
        float vol = PlayerPrefs.GetFloat("MasterVolume");
        PlayerPrefs.DeleteKey("5-15");
        PlayerPrefs.SetFloat("MasterVolume",vol);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Needs loadingMessage to be assigned. With progress saved, it switches to the continue panel
    /// and hides the message again; otherwise it starts a fresh game straight away.
    /// </summary>
    public void StartButton()
    {
        string result = PlayerPrefs.GetString("EpisodeProgress");
        loadingMessage.SetActive(true);
        if (!result.Equals(string.Empty))
        {
                ContinuePanel.SetActive(true);
                MainPanel.SetActive(false);
                loadingMessage.SetActive(false);
        }
        else
        {
                isLoadingScene = true;
                ClearPrefs();
                SceneManager.LoadScene("ep1 chap1");
        }
    }
    /// <summary>
    /// Maps saved scene names to Persian continue labels. "ep1 chap5-2" shares chapter 5's label,
    /// and the password scene shares chapter 3's. Unlisted names return an empty string.
    /// </summary>
    public string GiveProgressText(string  name)
    {
        switch (name)
        {
            case "ep1 chap1":
                return "ادامه : فصل 1";

            case "ep1 chap2":
                return "ادامه فصل 2";

            case "ep1 chap3":
                return "ادامه فصل 3";
            
            case "ep1 chap4":
                return "ادامه فصل 4";

            case "ep1 chap5":
                return "ادامه : فصل 5";
            
            case "ep1 chap5-2":

                return "ادامه : فصل 5";

            case "ep1 chap6":
                return "ادامه : فصل 6";
            
            case "ep1 chap7":

                return "ادامه : فصل 7";
            
            case "ep1 chap3 password":
                
                return "ادامه فصل 3";
        }
        return string.Empty;
    }

    /// <summary>
    /// Opens the device's mail client with a prefilled subject and body.
    /// </summary>
    public void SendMail()
    {
        Application.OpenURL("mailto:info@elbenex.example?subject=Farar&body=درخواست خود را در این قسمت بنویسید.");
    }
}
