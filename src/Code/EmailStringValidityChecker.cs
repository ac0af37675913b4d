/*
 * Checks whether a string looks like an email address using one regular expression. The instance
 * check stores its answer in result, and the static check returns it.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class EmailStringValidityChecker : MonoBehaviour {
	private string email = string.Empty;
	/// <summary>
	/// Setting EMAIL reruns isEmail, so result follows each assignment.
	/// </summary>
	public string EMAIL{ get{return email;} set{email= value; isEmail(email);} }
	public bool result;
	// Use this for initialization
	void Start () {
		if(!EMAIL.Equals(string.Empty)) {
			isEmail(EMAIL);
		}
	}
	
	public void isEmail(string inputEmail){
		inputEmail = inputEmail.Trim();
		string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
			@"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
			@".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
		Regex re = new Regex(strRegex);
		
		if (re.IsMatch(inputEmail)) {
			result = true;
		} else {
			result =  false;
		}
	}
	
	public static bool isEmail_static(string inputEmail){
		inputEmail = inputEmail.Trim();
		string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
			@"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
			@".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
		Regex re = new Regex(strRegex);
		if (re.IsMatch(inputEmail)) {
			return true;
		} else {
			return false;
		}
	}
}
