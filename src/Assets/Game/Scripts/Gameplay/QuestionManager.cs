/*
 * Singleton driving the on-screen answer desk. SetQuestion fills one text slot per answer of a
 * QuestionNode, hides the parents of unused slots and plays the show animation. Select hides the
 * desk and passes the chosen index back to that node.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestionManager : MonoBehaviour
{
    public static QuestionManager p;
    public GameObject answerDesk;
    public QuestionNode question;
    public List<PersianText> answerTexts;
    public List<string> wrongLetters;
    public List<string> correctLetters;
    void Awake()
    {
        p = this;
    }
    public void SetQuestion(QuestionNode qn)
    {
        question = qn;
        for (int i = 0; i < answerTexts.Count; i++)
        {
            if (i < qn.answers.Count)
            {
                answerTexts[i].SetText(CorrectText(qn.answers[i].text));
                answerTexts[i].gameObject.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                answerTexts[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        answerDesk.GetComponent<Animation>().Play("ShowQuestionDesk");
        
    }
    public string CorrectText(string txt)
    {
        string correctString=txt;
        for (int i = 0; i < wrongLetters.Count; i++)
        {
            // Pairs apply in list order, so a later pair sees text already changed by earlier
            // ones; correctLetters needs at least as many entries as wrongLetters.
            correctString = correctString.Replace(wrongLetters[i], correctLetters[i]);
        }
        return correctString;
    }
    public void Select(string s)
    {
        int index = int.Parse(s);
        if (question && index < question.answers.Count)
        {
            answerDesk.GetComponent<Animation>().Play("HideQuestionDesk");
            question.Select(index);
        }
    }


}
