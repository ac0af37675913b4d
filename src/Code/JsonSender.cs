/*
 * Sends email registration, email login and a two-step mobile login to a web API as form posts,
 * and downloads a file using the saved token. Each public entry method starts a coroutine that
 * builds a WWWForm, posts it and waits. After the wait, Failed stops the coroutine on a transport
 * error; otherwise JsonUtility parses the JSON reply into one of the serializable response classes
 * and a status line goes to MessBox. Start must run first, because it reads the device identifier
 * and appends it to the create and login URLs. Tokens from login or mobile step 2 are stored in
 * PlayerPrefs under "token", and DownloadAssets reads that key when the field is empty.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Reply of the email login. JsonUtility fills only fields whose names match JSON keys, so a reply
/// without an "error" key leaves error at 0.
/// </summary>
[System.Serializable]
public class LoginResponse {
	public string token;
	public string user_id;
	public int error;
	public string message;
	public string nickname;
	public string files_added;
}

[System.Serializable]
public class RegisterResponse {
	public string message;
	public int error;
}

[System.Serializable]
public class MobileStep1Response {
	public string message;
	public int error;
}

/// <summary>
/// Reply of mobile step 2. Its token is persisted only when error is 0.
/// </summary>
[System.Serializable]
public class MobileStep2Response {
	public int error;
	public string message;
	public string token;
	public string nickname;
	public string files_added;
}


public class JsonSender : MonoBehaviour {
	/// <summary>
	/// These initial values carry no device identifier. Start overwrites both before any request is
	/// made from them.
	/// </summary>
	string CreateURL = BaseURL + "create_email_user/11/";
	string LoginURL = BaseURL + "login_email/11/";
	const string BaseURL = "https://api.gameportal.example/";
	/// <summary>
	/// The mobile step URLs take no device identifier in the path; DeviceID travels as a form field
	/// instead.
	/// </summary>
	const string LoginCell1URL = BaseURL + "mobile_login_step1/11";
	const string LoginCell2URL = BaseURL + "mobile_login_step2/11";
	/// <summary>
	/// The download address is DLURL, then FileNo, then DLParams. For example, FileNo 1 gives
	/// BaseURL plus "download_apk/1?file_type=generic_file".
	/// </summary>
	const string DLURL = BaseURL + "download_apk/";
	const string DLParams = "?file_type=generic_file";
	public string email;
	public string password;
	public string DeviceModel;
	public string DeviceOS;
	public string Nickname;
	public string CellNum;
	string DeviceID;
	/// <summary>
	/// Stays empty until Login receives a non-empty token. DownloadAssets then falls back to
	/// PlayerPrefs.
	/// </summary>
	string token = string.Empty;
	public string VerificationCode;
	public int FileNo = 1;
	
	public RegisterResponse RegResponse;
	public LoginResponse LogResponse;
	public MobileStep1Response Mob1Response;
	public MobileStep2Response Mob2Response;
	[Header("MessageBox")]
	[Space(8)]
	public Text MessBox;
	
	/// <summary>
	/// Fills DeviceID from SystemInfo.deviceUniqueIdentifier. The mobile forms send it, and both
	/// email URLs end with it.
	/// </summary>
	void Start() {
		DeviceID = SystemInfo.deviceUniqueIdentifier;
		print ("DeviceID:"+DeviceID);
		CreateURL = BaseURL + "create_email_user/11/"+DeviceID;
		LoginURL = BaseURL + "login_email/11/"+DeviceID;
	}
	
	public void RegisterUser() {
		StartCoroutine(Register());
	}
	
	public void LoginUser() {
		StartCoroutine(Login());
	}
	
	public void Mob1Login() {
		StartCoroutine (Mob1());
	}
	
	public void Mob2Login() {
		StartCoroutine(Mob2());
	}
	
	/// <summary>
	/// Sends step 1 of the mobile login. The error checks test disjoint values, so at most one
	/// status message is chosen. On error 0 it saves CellNum to PlayerPrefs and loads the
	/// "MobileRegister2" scene, where Mob2 can read the number back.
	/// </summary>
	IEnumerator Mob1() {
		WWWForm CreateForm = new WWWForm();
		CreateForm.AddField("mobile", CellNum);
		CreateForm.AddField ("device_id", DeviceID);
		CreateForm.AddField("device_model", DeviceModel);
		CreateForm.AddField("device_os", DeviceOS);
		
		print (LoginCell1URL);
		
		WWW req = new WWW(LoginCell1URL, CreateForm);
		
		if(MessBox)
		MessBox.text = "در حال ارتباط"; 
		
		yield return req;
		if(Failed(req)) yield break;
		print(req.text);
		Mob1Response = JsonUtility.FromJson<MobileStep1Response>(req.text);
		if(Mob1Response != null) {
		// Any code from 200 to 299 selects the same message; for example, an error of 250 matches
		// here and no later check matches it.
		if( Mob1Response.error > 199 && Mob1Response.error < 300) {
			MessBox.text = "کد وارد شده صحیح نمی باشد و یا ایمیلی برای شما از سرور ارسال نشده است";
		} 
		if(Mob1Response.error == 406 ) {
			MessBox.text = "ایمیل و کد ورود صحیح نیست";
		} 
		if(Mob1Response.error == 403 || Mob1Response.error == 502) {
			MessBox.text = "در حال برقراری ارتباط";
		}
		if(Mob1Response.error == 401) {
			MessBox.text = "مشکل در پسورد";
		}
		}
		print(Mob1Response.error);
		print(Mob1Response.message);
		// Error 0 also results when the reply has no "error" key, because the field keeps its
		// default.
		if(Mob1Response.error == 0) {
			PlayerPrefs.SetString("CellNum", CellNum);
			PlayerPrefs.Save ();
			SceneManager.LoadSceneAsync("MobileRegister2");
		}
		}
	
	IEnumerator Mob2() {
		WWWForm CreateForm = new WWWForm();
		// The number saved by step 1 takes precedence. The CellNum field is used only when
		// PlayerPrefs has no "CellNum" key.
		CreateForm.AddField("mobile", PlayerPrefs.GetString("CellNum", CellNum));
		CreateForm.AddField ("device_id", DeviceID);
		CreateForm.AddField("nickname", Nickname);
		CreateForm.AddField("verification_code", VerificationCode);
		
		WWW req = new WWW(LoginCell2URL, CreateForm);
		
		if(MessBox)
		MessBox.text = "در حال ارتباط"; 
		
		yield return req;
		if(Failed(req)) yield break;
		Mob2Response = JsonUtility.FromJson<MobileStep2Response>(req.text);
		// The connecting message is shown only when the reply message is empty and no login token
		// is held in this component.
		if(Mob2Response.message.Equals(string.Empty) && token.Equals(string.Empty)) {
			MessBox.text = ".در حال برقراری ارتباط با پورتال استارتاپ نرو هستیم";
		} 
		if(MessBox) {
		if( Mob2Response.error > 199 && Mob2Response.error < 300) {
			MessBox.text = "کد وارد شده صحیح نمی باشد و یا ایمیلی برای شما از سرور ارسال نشده است";
		} 
		if(Mob2Response.error == 406 ) {
			MessBox.text = "ایمیل و کد ورود صحیح نیست";
		} 
		if(Mob2Response.error == 403 || Mob2Response.error == 502) {
			MessBox.text = "در حال برقراری ارتباط";
		}
		if(Mob2Response.error == 401) {
			MessBox.text = "مشکل در پسورد";
		}
		}
		print(Mob2Response.error);
		print(Mob2Response.message);
		if(Mob2Response.error == 0) {
			MessBox.text = "کد ورود صحیح می باشد";
			PlayerPrefs.SetString("token", Mob2Response.token);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Registers an email account with the same status mapping as the login paths. It stores no
	/// token and changes no scene.
	/// </summary>
	IEnumerator Register() {
		WWWForm CreateForm = new WWWForm();
		CreateForm.AddField("email", email);
		CreateForm.AddField ("password", password);
		CreateForm.AddField("device_model", DeviceModel);
		CreateForm.AddField("device_os", DeviceOS);
		CreateForm.AddField("nickname", Nickname);
		
		WWW req = new WWW(CreateURL, CreateForm);
		
		if(MessBox)
		MessBox.text = "در حال ارتباط"; 
		
		yield return req;
		if(Failed(req)) yield break;
		print(req);
		RegResponse = JsonUtility.FromJson<RegisterResponse>(req.text);
		if(RegResponse.message.Equals(string.Empty) && token.Equals(string.Empty)) {
		MessBox.text = ".در حال برقراری ارتباط با پورتال استارتاپ نرو هستیم";
		} 
		if(MessBox) {
		if(RegResponse.error > 199 && RegResponse.error < 300) {
		MessBox.text = "کد وارد شده صحیح نمی باشد و یا ایمیلی برای شما از سرور ارسال نشده است";
		} 
		if(RegResponse.error == 406 ) {
		MessBox.text = "ایمیل و کد ورود صحیح نیست";
		} 
		if(RegResponse.error == 403 || RegResponse.error == 502) {
		MessBox.text = "در حال برقراری ارتباط";
		}
		if(RegResponse.error == 401) {
		MessBox.text = "مشکل در پسورد";
		}
		}
		print(RegResponse.error);
		print(RegResponse.message);

	}
	
	/// <summary>
	/// Parses the reply twice: once to pull out the token, and once to keep the full LoginResponse
	/// for the status checks.
	/// </summary>
	IEnumerator Login() {
		WWWForm CreateForm = new WWWForm();
		CreateForm.AddField("email", email);
		CreateForm.AddField ("password", password);
		CreateForm.AddField("device_model", DeviceModel);
		CreateForm.AddField("device_os", DeviceOS);
		CreateForm.AddField("nickname", Nickname);
		WWW req = new WWW(LoginURL, CreateForm);
		
		if(MessBox)
		MessBox.text = "در حال ارتباط"; 
		
		yield return req;
		if(Failed(req)) yield break;
		
		token = JsonUtility.FromJson<LoginResponse>(req.text).token;
		if(token.Equals(string.Empty)) {
			MessBox.text = ".در حال برقراری ارتباط با پورتال استارتاپ نرو هستیم";
		} 
		LogResponse = JsonUtility.FromJson<LoginResponse>(req.text);
		if(MessBox) {
		if(LogResponse.error > 199 && LogResponse.error < 300) {
		MessBox.text = "کد وارد شده صحیح نمی باشد و یا ایمیلی برای شما از سرور ارسال نشده است";
		} 
		if(LogResponse.error == 406 ) {
		MessBox.text = "ایمیل و کد ورود صحیح نیست";
		} 
		if(LogResponse.error == 403 || LogResponse.error == 502) {
		MessBox.text = "در حال برقراری ارتباط";
		}
		if(LogResponse.error == 401) {
		MessBox.text = "مشکل در پسورد";
		}
		}
		print(LogResponse.error);
		if(LogResponse.error == 0) {
			MessBox.text = "کد ورود صحیح می باشد";
		}
		// Saves the token only when it is non-empty, so a failed login does not overwrite a
		// previously stored one.
		if(!token.Equals(string.Empty)) {
		PlayerPrefs.SetString("token", token);
		PlayerPrefs.Save();
		}
		
		print(RegResponse.error);
		print(RegResponse.message);
	}
	
	/// <summary>
	/// Not started by this component; a caller has to run it with StartCoroutine. It sends the
	/// token in an "Authorization" header of the form "token &lt;value&gt;".
	/// </summary>
	public IEnumerator DownloadAssets() {
		if(token.Equals(string.Empty))
			token = PlayerPrefs.GetString("token");
		Dictionary<string, string> headers = new Dictionary<string, string> ();
		headers.Add ("Authorization", "token "+token);
		
		print (DLURL+FileNo+DLParams);


		print ("Download Path:"+Application.dataPath+"thisBundle.bundle");
		
		WWW www = new WWW(DLURL+FileNo+DLParams, null, headers);
		
		print ("downloading bundle...\n"+www.url);
		
		yield return www;
				
		print ("download finished."+www.error);
		byte[] b = www.bytes;

		// The bytes are written only when Failed reports no error. The path is
		// Application.dataPath with "thisBundle.bundle" appended directly.
		if(!Failed(www))
		File.WriteAllBytes (Application.dataPath+"thisBundle.bundle", b);
	}
	
	/// <summary>
	/// Returns false when WWW reported no error. Otherwise it shows the server-error message, if
	/// MessBox is set, and returns true so the caller yields break.
	/// </summary>
	bool Failed(WWW req) {
		if(string.IsNullOrEmpty(req.error))
			return false;
		if(MessBox)
		MessBox.text = "خطا در ارتباط با سرور";
		return true;
	}
}
