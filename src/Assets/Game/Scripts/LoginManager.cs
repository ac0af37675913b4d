/*
 * Checks the email and password fields, and on the first failure writes a Persian error message
 * and stops. If both pass, it fills the JsonSender on the same GameObject with the credentials and
 * the device model and OS, then calls LoginUser.
 */
using UnityEngine;
using UnityEngine.UI ;

public class LoginManager : MonoBehaviour {
	public InputField EmailField;
    public InputField PassField1;
    public Text ErrorField;

    JsonSender myJson;
    public void DoLogin()
    {
        if(EmailField.text==string.Empty ||  PassField1.text==string.Empty  )
        {
        ErrorField.text="لطفا تمام مقادیر را پر کنید";
        return;
        }
        if (! EmailStringValidityChecker.isEmail_static(EmailField.text))
        {
			ErrorField.text="ایمیل درست نیست";
            return;
        }

		myJson=GetComponent<JsonSender>(); 
		myJson.email=EmailField.text;
        myJson.password=PassField1.text;
        myJson.DeviceModel = GetComponent<DeviceModelGetter>().MODEL;
        myJson.DeviceOS=GetComponent<DeviceOSGetter>().OS;
        myJson.LoginUser();



    }
}
