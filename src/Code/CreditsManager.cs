using UnityEngine;

public class CreditsManager : MonoBehaviour {
	public GameObject MainPanel;
	private void GoBack() {

	}
}
