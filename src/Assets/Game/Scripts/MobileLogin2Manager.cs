/*
 * Second mobile login step. It checks that the entered verification code is non-empty and all
 * digits, with no length rule, then stores it on the JsonSender with the device model and OS and
 * calls Mob2Login.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MobileLogin2Manager : MonoBehaviour
{
    public InputField Number;

    public Text ErrorField;

    JsonSender myJson;
    public void DoLogin()
    {
        if (Number.text == string.Empty)
        {
            ErrorField.text = "لطفا شماره تلفن را پر کنید";
            return;
        }



        if (!IsAllDigits(Number.text))
        {
            ErrorField.text = "شماره درست نیست";
            return;
        }

        myJson = GetComponent<JsonSender>();
        myJson.VerificationCode = Number.text;
        myJson.DeviceModel = GetComponent<DeviceModelGetter>().MODEL;
        myJson.DeviceOS = GetComponent<DeviceOSGetter>().OS;
        myJson.Mob2Login();

    }
    /// <summary>
    /// char.IsDigit also accepts non-ASCII decimal digits, such as Persian ones.
    /// </summary>
    bool IsAllDigits(string s)
    {
        return s.All(char.IsDigit);
    }
}
