/*
 * Shows a gained score as "+N" text, then destroys its GameObject when AnimationFinish is called.
 */
using UnityEngine;

public class ScoreShower : MonoBehaviour
{
    public PersianText text;

    public void SetScore(int i)
    {
        text.SetText("+"+i);
    }
    public void AnimationFinish()
    {
        Destroy(gameObject);
    }


}
