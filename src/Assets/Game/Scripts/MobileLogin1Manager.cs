/*
 * Checks that the phone number field is filled, contains only digits and is at least 11 characters
 * long, showing a Persian error otherwise. It then passes the number and the device model and OS
 * to the JsonSender on the same object and starts the first mobile login step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class MobileLogin1Manager : MonoBehaviour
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



        if (!IsAllDigits(Number.text) || Number.text.Length < 11)
        {
            ErrorField.text = "شماره درست نیست";
            return;
        }

        myJson = GetComponent<JsonSender>();
        myJson.CellNum = Number.text;
        myJson.DeviceModel = GetComponent<DeviceModelGetter>().MODEL;
        myJson.DeviceOS = GetComponent<DeviceOSGetter>().OS;
        myJson.Mob1Login();



    }
    bool IsAllDigits(string s)
    {
        return s.All(char.IsDigit);
    }
}
