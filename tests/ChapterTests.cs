/*
 * Plays the first episode's two chapters and checks what the story graph shows over time: pages,
 * narration, the question desk, the keypad, fades, prefs kept over a restart, and effects. Each
 * test loads a scene, which also runs one frame, then moves time on with Game.Wait and acts with
 * Do. So every assertion sits at a set number of seconds after the load.
 */
using System;
using UnityEngine;
using Xunit;

public class ChapterTests : Play
{
    static Transform Place(string name) => Game.Find(name).transform;

    /// <summary>
    /// 4.2 s lies just past the 4.1 s (1.1 + 3) at which NarrationRunsEachTimedNodeThenTheNextNodes
    /// finds Question1 running, so the tests that call this start at the question.
    /// </summary>
    static void ToTheQuestion()
    {
        Load("ep1 chap1");
        Game.Wait(4.2f);
    }

    [Fact]
    public void StoryGraphShowsPagesAndGoesOn()
    {
        Load("ep1 chap1");
        Assert.True(Shown("Page1"));
        Assert.Equal(10, NodeManager.p.allNodes.Count);
        Assert.True(Get<SyncAudioNode>("Narration").running);
        Game.Wait(1.1f);
        Assert.True(Shown("Page2"));
        Assert.Equal("FadeOut", Get<Animation>("Page1").playing);
        Game.Wait(1);
        Assert.False(Shown("Page1"));
    }

    [Fact]
    public void NarrationRunsEachTimedNodeThenTheNextNodes()
    {
        Load("ep1 chap1");
        Assert.True(Get<AudioSource>("Managers").isPlaying);
        Game.Wait(1.1f);
        Assert.True(Get<Node>("Line1").running);
        // At 1.1 s only Line1 runs; by 4.1 s Line2 runs, Line1 has stopped and Question1 has
        // started.
        Assert.False(Get<Node>("Line2").isTriggered);
        Game.Wait(3);
        Assert.True(Get<Node>("Line2").running);
        Assert.False(Get<Node>("Line1").running);
        Assert.True(Get<QuestionNode>("Question1").running);
    }

    [Fact]
    public void ReplayHidesTheDeskAndPagesAndStartsTheNarrationAgain()
    {
        ToTheQuestion();
        Do("click Replay");
        Assert.Equal("HideQuestionDesk", Get<Animation>("AnswerDesk").playing);
        Assert.False(Shown("Page3"));
        Assert.True(Get<SyncAudioNode>("Narration").time < 0.1f);
        Game.Wait(1.1f);
        Assert.True(Shown("Page2"));
    }

    [Fact]
    public void QuestionShowsItsAnswersAndGoesToTheClickedOnesNode()
    {
        ToTheQuestion();
        Assert.Equal("ShowQuestionDesk", Get<Animation>("AnswerDesk").playing);
        // 0xFB90 is what PersianText.Shape makes of ک (form 0xFB8E) when it joins only the next
        // letter (+2), so the answer's text is expected to have been shaped.
        Assert.Contains('\uFB90', Text("Answer2Text"));
        Assert.True(Shown("Answer2"));
        Assert.False(Shown("Answer3"));
        QuestionManager.p.Select("2");
        Assert.Equal("ShowQuestionDesk", Get<Animation>("AnswerDesk").playing);
        Do("click Answer1");
        Assert.Equal("HideQuestionDesk", Get<Animation>("AnswerDesk").playing);
        Assert.True(Shown("Keypad"));
    }

    [Fact]
    public void RightNumberOnTheKeypadFadesIntoTheNextChapter()
    {
        ToTheQuestion();
        Do("click Answer1", "click Key1", "click Key3", "click Key6");
        // The display keeps a leading space before the typed digits, and the fourth key, making
        // 1364, closes the keypad.
        Assert.Equal(" 136", Text("Display"));
        Do("click Key4");
        Assert.False(Shown("Keypad"));
        Assert.True(Shown("PageUnlocked"));
        Game.Wait(1);
        // An alpha near 0.5 one second in puts the fade about halfway; 2.1 s after the last key
        // the next chapter is loaded.
        Assert.InRange(Get<SpriteRenderer>("Fade2").color.a, 0.4f, 0.6f);
        Game.Wait(1.1f);
        Assert.Equal("ep1 chap2", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentSceneNumber"));
        Assert.Equal("end", PlayerPrefs.GetString("ep1 chap1"));
    }

    [Fact]
    public void WaitThenConditionsLeadToTheConditionedQuestionAndItsScene()
    {
        ToTheQuestion();
        Do("click Answer2");
        Game.Wait(2.8f);
        Assert.False(Shown("PageQ2"));
        Game.Wait(0.3f);
        Assert.True(Shown("PageQ2"));
        Do("click Answer1");
        Assert.True(Shown("PageExit"));
        Game.Wait(3.1f);
        Assert.Equal("Splash", Scene);
    }

    [Fact]
    public void ProgressAndTriggersOutlastARestart()
    {
        Load("ep1 chap1");
        Assert.Equal("ep1 chap1", PlayerPrefs.GetString("EpisodeProgress"));
        // Quit then Reset on the same folder stand for a restart. Loaded on fresh prefs, ep1 chap2
        // shows PageForgot instead (next test), so PageRemembered shows that what chap1 stored
        // survived.
        Assert.Equal(1, PlayerPrefs.GetInt("5-15"));
        Engine.Quit();
        Engine.Reset(folder);
        Load("ep1 chap2");
        Assert.True(Shown("PageRemembered"));
    }

    [Fact]
    public void FadeInGoesToTheMenuAndReloadStaysInTheChapter()
    {
        Load("ep1 chap2");
        Assert.True(Shown("PageForgot"));
        Game.Wait(1.5f);
        Assert.InRange(Get<SpriteRenderer>("Fade2").color.a, 0.4f, 0.6f);
        Game.Wait(1.6f);
        Assert.Equal("Splash", Scene);
        Load("ep1 chap2");
        var fade = Get<FadeNode>("FadeToMenu");
        // The flags are switched after the load so that the fade reloads the chapter. The Starter
        // taken beforehand is expected to be destroyed, which shows the scene was loaded anew.
        fade.GoToMenu = false;
        fade.Reload = true;
        GameObject starter = Game.Find("Starter");
        Game.Wait(3.1f);
        Assert.Equal("ep1 chap2", Scene);
        Assert.False(starter);
    }

    [Fact]
    public void ScorePopupShowsUnderTheGuiUntilItsAnimationEnds()
    {
        Load("ep1 chap1");
        Do("press ScoreButton");
        GameObject popup = Game.Find("ScorePopup(Clone)");
        Assert.Equal("GUI", popup.transform.parent.name);
        Assert.Equal("+5", Text("ScoreText"));
        Game.Wait(1.1f);
        Assert.False(popup);
    }

    [Fact]
    public void EffectsShakeTurnLayerSizeAndRepeatTheSound()
    {
        Load("ep1 chap1");
        Assert.Equal(10, Get<SpriteRenderer>("Fade2").sortingOrder);
        Assert.Equal(7.2f, Get<Camera>("MainCamera").orthographicSize, 3);
        float shaken = 0;
        for (int i = 0; i < 10; i++)
        {
            Game.Frame();
            // This tracks the largest distance of Title's x scale from 1 over ten frames; the
            // shake must move it more than 0.03 and leave it at 1 once it ends.
            shaken = Math.Max(shaken, Math.Abs(Place("Title").localScale.x - 1));
        }
        Assert.True(shaken > 0.03f);
        Assert.Equal(16.5f, Place("Star").eulerAngles.z, 1);
        Game.Wait(2.6f);
        Assert.True(Shown("Wave1"));
        Game.Wait(0.6f);
        Assert.False(Shown("Wave1"));
        Game.Wait(1);
        Assert.Equal(1f, Place("Title").localScale.x, 2);
    }
}
