/*
 * Makes an object clickable: it hides a sprite while pressed, and on release sends a named message
 * with an optional string argument to a target object.
 */
using UnityEngine;

public class AnswerClickDetect : MonoBehaviour {

		public GameObject obj;
	    public GameObject sprite;
		public string func;
		public string param = string.Empty;
		public bool disableSprite = true;
		void OnMouseDown(){
		    if(sprite != null && disableSprite)
		    sprite.SetActive(false);
		}
		
		void OnMouseUp(){
	     if(sprite != null && disableSprite)
		  sprite.SetActive(true);
		
			if(!obj || func.Equals(string.Empty))
			return;
		
			// An empty param sends the message with no argument, so the receiving method must take
			// none.
			if(param.Equals(string.Empty)) {
			obj.SendMessage(func, SendMessageOptions.DontRequireReceiver);
			}else {
			obj.SendMessage(func, param, SendMessageOptions.DontRequireReceiver);
			}
		}
}
