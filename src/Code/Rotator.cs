using UnityEngine;

public class Rotator : MonoBehaviour {
	
	public float speed;
	public Vector3 direction;
	// Update is called once per frame
	void Update () {
		transform.Rotate(Time.deltaTime*speed*direction);
	}
}
