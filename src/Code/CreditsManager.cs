/*
 * Returns from the credits panel by showing the main panel and hiding this object.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour {
	public GameObject MainPanel;
	private void GoBack() {
		MainPanel.SetActive(true);
		gameObject.SetActive(false);
	}
}
