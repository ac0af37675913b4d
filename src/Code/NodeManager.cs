using UnityEngine;
using System.Collections.Generic;
/// <summary>
///  This class has sole responsibility for node games. It starts them, ends them,
///  plays their sounds, changes background graphics, etc. If you need the value of
///  a variable, call this class because it knows most stuff.
/// </summary>
public class NodeManager : MonoBehaviour {
	/// <summary>
	/// The P. Every game object call this function to access 
	/// public members and functions of this class.
	/// </summary>
	public static NodeManager p;

	/// <summary>
	/// All of nodes.
	/// </summary>
	public List<Node> allNodes ;

	public PersianText ScoreText;
	public int score;
	public ScoreShower scoreShowerPrefab;
	public string textBeforeScore = string.Empty;

	
	public SyncAudioNode ActiveAudioNode;
	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake() {
		p = this;
	}
	
	/// <summary>
	/// Adds a node to the scene.
	/// </summary>
	/// <param name="n">N.</param>
	public void AddNode(Node n) {
		allNodes.Add (n);
	}
	
	/// <summary>
	/// Raises the GU. event.
	/// </summary>
	void OnGUI() {
		if(QuestionManager.p.question == null)
			return;
		
	}
	
	/// <summary>
	/// Raises the start event.
	/// </summary>
	void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="i">the amount of score.</param>
	public void AddScore(int i) {
		ScoreShower shower = Instantiate(scoreShowerPrefab, Vector3.zero, Quaternion.identity) as ScoreShower;
		GameObject GUI = GameObject.FindGameObjectWithTag("GUI");
		shower.SetScore(i);
		if(GUI) {
			shower.transform.parent = GUI.transform;
			shower.transform.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	void Update() {
		foreach(Node n in allNodes) {
			if(n.running && n.withClick) {
				if(Input.GetMouseButtonUp(0)) {
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// An old thing :P
	/// </summary>
	public void RefreshSection() {
		p.ActiveAudioNode.Refresh();
	} 
}
