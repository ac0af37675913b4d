// The scenes of the game, built as the editor would lay them out: objects with the game's components
// and their fields wired. Art and audio are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The keys are the names that SceneManager.LoadScene receives. Engine.Load runs the builder
    /// while Wake is held back, so every field wired here is set before any Awake.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Intro"] = () => Obj("Video").AddComponent<VideoController>();
        Engine.Scenes["Splash"] = () => Obj("Splash").AddComponent<SplashManager>().gameObject.AddComponent<Text>().text = "Farar";
        Engine.Scenes["MainMenu_Light"] = Menu;
        Engine.Scenes["ep1 chap1"] = Chapter1;
        Engine.Scenes["ep1 chap2"] = Chapter2;
        Engine.Scenes["Login"] = Login;
        Engine.Scenes["MobileRegister1"] = Mobile1;
        Engine.Scenes["MobileRegister2"] = Mobile2;
        Engine.Scenes["BundleDownloader"] = Downloader;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent makes a root object. After building, Engine.Load wakes only root objects
        // and reaches children through them.
        go.transform.parent = parent ? parent.transform : null;
        // Inactive objects get no Start or Update from the engine, are skipped by Look, and make
        // the game's actions report "Not on the screen".
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Button(string name, string label, Action onClick, GameObject parent = null) =>
        Label(name, label, parent).gameObject.AddComponent<Button>().onClick = onClick;

    static void SceneButton(string name, string label, string scene, GameObject parent = null)
    {
        var loader = Label(name, label, parent).gameObject.AddComponent<LoadScene>();
        loader.SceneName = scene;
        // The Button's onClick is the LoadScene component's own method, so pressing the button
        // acts on the SceneName set just above.
        loader.gameObject.AddComponent<Button>().onClick = loader.LoadTheScene;
    }

    static InputField Field(string name) => Obj(name).AddComponent<InputField>();

    /// <summary>
    /// A click on go sends OnMouseDown and OnMouseUp to its components, this AnswerClickDetect
    /// among them. The component is given a target object, a method name and a string parameter,
    /// which is empty by default.
    /// </summary>
    static void Clickable(GameObject go, GameObject target, string func, string param = "")
    {
        var click = go.AddComponent<AnswerClickDetect>();
        click.obj = target;
        click.func = func;
        click.param = param;
    }

    static Page Page(string name, string text, GameObject parent = null)
    {
        // Pages start inactive and stay off the screen until something activates them. Nodes hold
        // them in visibleItems and invisibleItems.
        var go = Obj(name, parent, false);
        go.AddComponent<TextMesh>();
        // The TextMesh must be added first, because SetText writes the shaped, reversed text into
        // the object's TextMesh.
        go.AddComponent<PersianText>().SetText(text);
        go.AddComponent<Animation>();
        return go.AddComponent<Page>();
    }

    static T Node<T>(string name, params Page[] visible) where T : Node
    {
        // T must derive from Node, so a QuestionNode gets its visibleItems the same way; the pages
        // passed in become that list.
        var node = Obj(name).AddComponent<T>();
        node.visibleItems = visible;
        return node;
    }

    static ConditionedStatement Statement(STATEMENT_CONDITION sc, BaseNode ifTrue, BaseNode ifFalse, params Condition[] conditions) =>
        new ConditionedStatement { SC = sc, AnswerIfTrue = ifTrue, AnswerIfFalse = ifFalse, conditions = new List<Condition>(conditions) };

    static Condition If(CONDITION_OF_ACTION condition, BaseNode node1, BaseNode node2 = null) =>
        new Condition { condition = condition, node1 = node1, node2 = node2 };

    static void Fade2()
    {
        var fade = Obj("Fade2");
        // Both chapters build this object: tagged Fade2, with a black sprite at alpha 0, and a
        // SetLayer given order 10.
        fade.tag = "Fade2";
        fade.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        fade.AddComponent<SetLayer>().orderInLayer = 10;
    }

    static void Menu()
    {
        var menu = Obj("Menu").AddComponent<MenuManager>();
        menu.text = Label("ProgressLabel", "");
        menu.loadingMessage = Label("Loading", "در حال بارگذاری").gameObject;
        // Built active and then switched off, so the loading message is hidden from the start but
        // is still wired into MenuManager.
        menu.loadingMessage.SetActive(false);
        menu.curtain = Obj("Curtain");
        menu.exitsOnBack = true;
        var main = menu.MainPanel = Obj("MainPanel");
        // The continue panel and the credits panel start hidden; only MainPanel and SettingsPanel
        // are on the screen at first.
        var resume = menu.ContinuePanel = Obj("ContinuePanel", null, false);
        var credits = Obj("CreditsPanel", null, false);
        credits.AddComponent<CreditsManager>().MainPanel = main;
        Label("CreditsText", "Farar", credits);
        // CreditsBack hands GoBack to the credits panel, whose CreditsManager holds MainPanel,
        // while CreditsButton swaps the two panels directly.
        Clickable(Label("CreditsBack", "بازگشت", credits).gameObject, credits, "GoBack");
        Button("StartButton", "شروع", menu.StartButton, main);
        Button("CreditsButton", "سازندگان", () => { credits.SetActive(true); main.SetActive(false); }, main);
        Button("MailButton", "تماس", menu.SendMail, main);
        Button("IntroButton", "معرفی", () => menu.GoToScene("Splash"), main);
        SceneButton("LoginButton", "ورود با ایمیل", "Login", main);
        SceneButton("MobileButton", "ورود با موبایل", "MobileRegister1", main);
        Button("ContinueButton", "ادامه", menu.Continue, resume);
        Button("NewGameButton", "بازی جدید", menu.NewGame, resume);
        var settings = Obj("SettingsPanel").AddComponent<Settings>();
        settings.VolumeSlider = Obj("VolumeSlider", settings.gameObject).AddComponent<Slider>();
        // Setting the slider's value, as "slide VolumeSlider 0.5" does, calls ApplyChange with 0.5
        // through this listener. Setting the same value again calls nothing.
        settings.VolumeSlider.onValueChanged.AddListener(settings.ApplyChange);
        settings.Mute = Obj("MuteIcon", settings.gameObject).AddComponent<Image>();
    }

    static void Chapter1()
    {
        // One Managers object carries all the chapter's managers; Replay and the answer slots aim
        // their clicks at it.
        var managers = Obj("Managers");
        var nodes = managers.AddComponent<NodeManager>();
        var questions = managers.AddComponent<QuestionManager>();
        managers.AddComponent<SoundManager>();
        managers.AddComponent<ProgressSaver>();
        managers.AddComponent<MenuManager>();
        Fade2();
        Obj("MainCamera").AddComponent<Camera>().gameObject.AddComponent<PixelPerfectCamera>();
        var speaker = Obj("Speaker");
        // 22050 samples at 44100 Hz make a clip 0.5 seconds long.
        speaker.AddComponent<AudioSource>().clip = AudioClip.Create("drip", 22050, 1, 44100, false);
        var repeater = speaker.AddComponent<AudioRepeater>();
        repeater.sp1 = Obj("Wave1", speaker).transform;
        repeater.sp2 = Obj("Wave2", speaker).transform;
        repeater.RepTime = 3;
        repeater.RepRate = 5;
        var title = Obj("Title");
        title.AddComponent<TextMesh>();
        title.AddComponent<PersianText>().SetText("فرار");
        title.AddComponent<Shake>().CurrentScale = false;
        var star = Obj("Star").AddComponent<Rotator>();
        star.speed = 30;
        star.direction = Vector3.forward;

        var gui = Obj("GUI");
        gui.tag = "GUI";
        var popup = Obj("ScorePopup");
        var popupAnimation = popup.AddComponent<Animation>();
        popupAnimation.clip = "ScoreUp";
        popupAnimation.endEvent = "AnimationFinish";
        var shower = popup.AddComponent<ScoreShower>();
        shower.text = Obj("ScoreText", popup).AddComponent<TextMesh>().gameObject.AddComponent<PersianText>();
        // The popup and its ScoreText child leave the scene's object list, so they get no messages
        // and Look and Find cannot see them. NodeManager keeps the popup's ScoreShower.
        Engine.MakePrefab(popup);
        nodes.scoreShowerPrefab = shower;
        Button("ScoreButton", "+5", () => nodes.AddScore(5), gui);
        Clickable(Label("Replay", "تکرار", gui).gameObject, managers, "RefreshAudioSource");

        var desk = Obj("AnswerDesk");
        desk.AddComponent<Animation>();
        questions.answerDesk = desk;
        for (int i = 0; i < 3; i++)
        {
            var slot = Obj("Answer" + (i + 1), desk);
            // Three slots, Answer1 to Answer3, each pass their zero-based index as the parameter,
            // so clicking Answer2 hands Select the string "1".
            Clickable(slot, managers, "Select", i.ToString());
            questions.answerTexts.Add(Obj("Answer" + (i + 1) + "Text", slot).AddComponent<TextMesh>().gameObject.AddComponent<PersianText>());
        }
        // These two letters differ: ك here is the Arabic kaf and ک below is the Persian keheh.
        // Question1's second answer is written with the first of them.
        questions.wrongLetters.Add("ك");
        questions.correctLetters.Add("ک");

        var page1 = Page("Page1", "شب بود و باران می بارید");
        var page2 = Page("Page2", "صدایی از پشت در آمد");
        var page3 = Page("Page3", "در قفل است. چه می کنی؟");
        var pageQ2 = Page("PageQ2", "صدای پا نزدیک می شود");
        var keypad = Page("Keypad", "");
        var device = keypad.gameObject.AddComponent<PasswordDevice>();
        device.CorrectPass = "1364";
        device.mesh = Obj("Display", keypad.gameObject).AddComponent<TextMesh>();
        for (int key = 1; key <= 11; key++)
            Clickable(Label("Key" + key, key == 10 ? "C" : key == 11 ? "<" : key.ToString(), keypad.gameObject).gameObject, keypad.gameObject, "TakeInput", key.ToString());

        var starter = Obj("Starter").AddComponent<Starter>();
        var intro = Node<Node>("Intro", page1);
        var narration = Obj("Narration").AddComponent<SyncAudioNode>();
        // Chapter2's Memory reads back this same pref name, and its condition there decides
        // between Remembered and Forgot.
        narration.gameObject.AddComponent<WriteToPrefsOnDo>().prefName = "5-15";
        var line1 = Node<Node>("Line1", page2);
        var line2 = Node<Node>("Line2", page3);
        var question1 = Node<QuestionNode>("Question1");
        var openKeypad = Node<Node>("OpenKeypad", keypad);
        var unlocked = Node<Node>("Unlocked", Page("PageUnlocked", "در باز شد"));
        var fade = Obj("FadeToChapter2").AddComponent<FadeNode>();
        var wait = Obj("WaitNode").AddComponent<Wait>();
        var ask = Node<Node>("AskAgain");
        var question2 = Node<QuestionNode>("Question2", pageQ2);
        var exit = Node<Node>("Exit", Page("PageExit", "از خانه بیرون رفتی"));
        var stay = Node<Node>("Stay", Page("PageStay", "در خانه ماندی"));

        // The chain runs from Starter to Intro, then to Narration, which holds the Line1 and Line2
        // cues, then to Question1.
        starter.nextNode = new BaseNode[] { intro };
        intro.withClick = false;
        intro.nextNode = new BaseNode[] { narration };
        // 6 × 44100 samples at 44100 Hz make a 6-second clip. The cues at 1 and 4 seconds fall
        // inside it, and "wait 6" covers it in 120 frames.
        narration.clip = AudioClip.Create("narration", 6 * 44100, 1, 44100, false);
        narration.nodes.Add(new SyncAudioNode.AudioNode { time = 1, node = line1 });
        narration.nodes.Add(new SyncAudioNode.AudioNode { time = 4, node = line2 });
        narration.nextNode = new BaseNode[] { question1 };
        // Each line node lists the page before it as invisible: Line1 has Page2 visible and Page1
        // invisible, and Line2 has Page3 visible and Page2 invisible.
        line1.invisibleItems = new[] { page1 };
        line2.invisibleItems = new[] { page2 };
        question1.answers.Add(new Answer { text = "رمز را وارد کن" });
        question1.answers.Add(new Answer { text = "صبر كن" });
        // Two answers and two next nodes, listed in the same order: OpenKeypad beside the first
        // answer and WaitNode beside the second.
        question1.nextNode = new BaseNode[] { openKeypad, wait };
        openKeypad.invisibleItems = new[] { page3 };
        // The keypad device leads to Unlocked, which lists the keypad as invisible, has withClick
        // off, and is followed by the fade that loads ep1 chap2.
        device.DestNode = unlocked;
        unlocked.invisibleItems = new[] { keypad };
        unlocked.withClick = false;
        unlocked.nextNode = new BaseNode[] { fade };
        fade.mode = FadeNode.FadeMode.fadeOut;
        fade.length = 2;
        fade.GoToNextChap = true;
        fade.NextSceneNumber = 2;
        fade.nextChap = "ep1 chap2";
        wait.time = 3;
        wait.nextNode = new BaseNode[] { ask };
        ask.OperatesOnConditions = true;
        // AskAgain goes to Question2 only if OpenKeypad was not triggered; otherwise it goes to
        // Stay.
        ask.Statement = Statement(STATEMENT_CONDITION.AND, question2, stay, If(CONDITION_OF_ACTION.NODE1_NOT_TRIGGERED, openKeypad));
        question2.invisibleItems = new[] { page3 };
        question2.answers.Add(new Answer { text = "بیرون برو" });
        question2.answers.Add(new Answer { text = "بمان" });
        question2.ConditionedResults = true;
        // The first statement gives Exit when both Line1 and Line2 were triggered, and Stay
        // otherwise. The second statement, with NOTHING, gives Stay either way.
        question2.Statements.Add(Statement(STATEMENT_CONDITION.AND, exit, stay, If(CONDITION_OF_ACTION.AND, line1, line2)));
        question2.Statements.Add(Statement(STATEMENT_CONDITION.AND, stay, stay, If(CONDITION_OF_ACTION.NOTHING, null)));
        exit.invisibleItems = new[] { pageQ2 };
        exit.withClick = false;
        // Exit's SceneLoader names Splash, so this path leaves the chapter for the splash scene.
        exit.gameObject.AddComponent<SceneLoader>().SceneName = "Splash";
        stay.invisibleItems = new[] { pageQ2 };
    }

    static void Chapter2()
    {
        var managers = Obj("Managers");
        managers.AddComponent<NodeManager>();
        managers.AddComponent<ProgressSaver>();
        Fade2();
        // Memory is a plain Node whose ReadFromPrefs uses the pref name that Chapter1's narration
        // writes; this pref name ties the two chapters together.
        var memory = Obj("Memory").AddComponent<Node>();
        memory.gameObject.AddComponent<ReadFromPrefs>().prefName = "5-15";
        var starter = Obj("Starter").AddComponent<Starter>();
        var recall = Node<Node>("Recall");
        var remembered = Node<Node>("Remembered", Page("PageRemembered", "صدای آن شب را به یاد آوردی"));
        var forgot = Node<Node>("Forgot", Page("PageForgot", "چیزی به یاد نمی آوری"));
        var toMenu = Obj("FadeToMenu").AddComponent<FadeNode>();
        starter.nextNode = new BaseNode[] { recall };
        recall.OperatesOnConditions = true;
        // Recall picks Remembered when Memory counts as triggered, and Forgot otherwise; both then
        // lead to the fade back to the menu.
        recall.Statement = Statement(STATEMENT_CONDITION.AND, remembered, forgot, If(CONDITION_OF_ACTION.NODE1_TRIGGERED, memory));
        remembered.withClick = forgot.withClick = false;
        remembered.nextNode = forgot.nextNode = new BaseNode[] { toMenu };
        toMenu.GoToMenu = true;
    }

    static JsonSender Portal(string name)
    {
        var go = Obj(name);
        var json = go.AddComponent<JsonSender>();
        go.AddComponent<DeviceModelGetter>();
        go.AddComponent<DeviceOSGetter>();
        // Each login scene gets a JsonSender with device model and OS getters on one object, a
        // MessBox label, and a back button to MainMenu_Light.
        json.MessBox = Label("MessBox", "");
        SceneButton("BackButton", "بازگشت", "MainMenu_Light");
        return json;
    }

    static void Login()
    {
        var json = Portal("Login");
        // LoginManager shares the JsonSender's object, and RegisterButton calls the JsonSender
        // directly.
        var login = json.gameObject.AddComponent<LoginManager>();
        login.EmailField = Field("EmailField");
        login.PassField1 = Field("PasswordField");
        login.ErrorField = Label("ErrorText", "");
        Button("LoginButton", "ورود", login.DoLogin);
        Button("RegisterButton", "ثبت نام", json.RegisterUser);
    }

    static void Mobile1()
    {
        var login = Portal("MobileLogin").gameObject.AddComponent<MobileLogin1Manager>();
        login.Number = Field("NumberField");
        login.ErrorField = Label("ErrorText", "");
        Button("SendButton", "ارسال", login.DoLogin);
    }

    static void Mobile2()
    {
        var login = Portal("MobileLogin").gameObject.AddComponent<MobileLogin2Manager>();
        // The code field goes into MobileLogin2Manager's Number field, just as the phone field
        // does in Mobile1.
        login.Number = Field("CodeField");
        login.ErrorField = Label("ErrorText", "");
        Button("ConfirmButton", "تایید", login.DoLogin);
    }

    static void Downloader()
    {
        Label("LoadingText", "در حال دریافت");
        // BundleDownloader finds JsonSender with GetComponent, so both must sit on this object.
        Obj("Downloader").AddComponent<JsonSender>().gameObject.AddComponent<BundleDownloader>();
    }
}
