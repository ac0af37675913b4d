/*
 * Keypad puzzle: TakeInput builds a digit string, and Update mirrors it on the TextMesh each
 * frame. Once the entry is accepted, Update runs DestNode and deactivates the object. Plain mode
 * needs the entry to equal CorrectPass as a number. Combination mode accepts CombinationPassword's
 * digits in any order, checked by CheckCombPass once enough digits are in or when Check is called.
 */
using UnityEngine;

public class PasswordDevice : MonoBehaviour
{

    [Header("Setting")]
    public string CorrectPass = "";
    public TextMesh mesh;
    /// <summary>
    /// Starts as one space, so the digit count is Length - 1 and a lone space means nothing has
    /// been entered.
    /// </summary>
    private string number=" ";
    public BaseNode DestNode;
    [Space(10)]
    public bool IsCombPass;
    public string CombinationPassword = "1234";

    private bool combPassCorrect;
    void Update()
    {
        if (!mesh.text.Equals(number))
            mesh.text = number;
        if (number.Equals(" "))
            return;
        if (!IsCombPass)
        {
            // int.Parse accepts the leading space, so with CorrectPass "42" the entry " 4" fails
            // and " 42" matches at once, with no confirm press.
            if (int.Parse(number)==int.Parse(CorrectPass))
            {
                GoToNode();
                gameObject.SetActive(false);
            }
        }
        else
        {
            if(combPassCorrect)
            {
                GoToNode();
                gameObject.SetActive(false);
            }
            if (CombinationPassword.Length == number.Length - 1)
                CheckCombPass();


        }
        
    }
    /// <summary>
    /// Digits 1 to 9 append, 10 clears and 11 deletes the last digit; other values are ignored.
    /// Once nine digits are in, the next press clears first.
    /// </summary>
    public void TakeInput(string input)
    {
        if (number.Length > 9)
            clear();

        switch (int.Parse(input))
        {

            case 1:
                number += (input);
                number.Trim();
                break;
            case 2:
                number += (input);
                number.Trim();
                break;
            case 3:
                number += (input);
                number.Trim();
                break;
            case 4:
                number += (input);
                number.Trim();
                break;
            case 5:
                number += (input);
                number.Trim();
                break;
            case 6:
                number += (input);
                number.Trim();
                break;
            case 7:
                number += (input);
                number.Trim();
                break;
            case 8:
                number += (input);
                number.Trim();
                break;
            case 9:
                number += (input);
                number.Trim();
                break;
            case 10:
                clear();
                break;
            case 11:
                if (number.Length-1>0)
                 number = number.Remove(number.Length - 1);
                else
                        clear();
                break;
        }
    }
    void clear()
    {
        number = " ";
    }
    void GoToNode()
    {
        if (DestNode == null)
            return;
        DestNode.Do();
    }
    void CheckCombPass()
    {
        string trueLetters = string.Empty;
        // With password "1234", entry "4321" yields indices "3210", four for four digits, so it
        // passes; "1123" lacks 4, yields "210" and is cleared.
        for (int i = CombinationPassword.Length-1; i >=0 ; i--)
        {
                if (number.Contains(CombinationPassword[i].ToString())&&!trueLetters.Contains(i.ToString()))
                    trueLetters+=i;
        }
        if (trueLetters.Length == number.Length-1)
        {
            combPassCorrect = true;
        }
        else
            clear();
    }

    public void Check()
    {
        print("checking");
        if (number.Length - 1 < CombinationPassword.Length)
        {
            clear();
            return;
        }
        CheckCombPass();
    }
}
