/*
 * A node that records the current scene as ended and fades a tagged sprite's alpha over length
 * seconds. When the time is up, it can load another scene and then runs its successors.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeNode : BaseNode {

	public float length = 3;
	private SpriteRenderer fadeObj;
	public enum FadeMode{fadeIn, fadeOut};
	public FadeMode mode;
	private float time;
	public bool GoToMenu;
	public bool Reload;
	public bool GoToNextChap;
	public int NextSceneNumber;
	public string nextChap = "chapter name";
	
	public void Save() {
		PlayerPrefs.SetString(SceneManager.GetActiveScene().name, "end");
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Needs an object tagged Fade2 that has a SpriteRenderer when the scene starts.
	/// </summary>
	void Start () {
		GameObject go = GameObject.FindGameObjectWithTag("Fade2");
		fadeObj = go.GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		if(!running)
			return;
		time += Time.deltaTime;
		// Once time passes length, each enabled scene option runs in turn. Then the successors
		// run, and running is cleared so later frames return early.
		if(time>length) {
			if(GoToMenu) {
			SceneManager.LoadSceneAsync("Splash");
			}
			if(Reload) {
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			}
			if(GoToNextChap) {
			PlayerPrefs.SetInt("CurrentSceneNumber", NextSceneNumber);
			SceneManager.LoadScene(nextChap);
			}
		    GotoNextNode();
			running = false;
		}
		// Alpha is time/length. With length 3, after 1.5s fadeOut gives 0.5 and fadeIn gives 1-0.5
		// = 0.5.
		if(mode == FadeMode.fadeOut) {
			Color tmp = fadeObj.color;
			tmp.a = time/length;
			fadeObj.color = tmp;
		}else {
			Color tmp = fadeObj.color;
			tmp.a = 1-time/length;
			fadeObj.color = tmp;
		}
	}
	
	/// <summary>
	/// Saves first, then marks the node running and resets the timer so the fade restarts from
	/// zero.
	/// </summary>
	public override void Do() {
		Save ();
		base.Do();
		time = 0;
	}
}
