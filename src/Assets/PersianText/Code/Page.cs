/*
 * Pages are shown by activating their object, and hidden by a coroutine that can first play an
 * exit animation clip and wait one second.
 */
using UnityEngine;
using System.Collections;

public class Page : MonoBehaviour {

	public string hideAnim = "FadeOut";
	
	public void Show() {
		gameObject.SetActive(true);
	}
	
	public IEnumerator Hide() {
		if(!hideAnim.Equals(string.Empty)) {
			GetComponent<Animation>().Play(hideAnim);
			yield return new WaitForSeconds(1.0f);
		} 
		gameObject.SetActive(false);
	}
}
