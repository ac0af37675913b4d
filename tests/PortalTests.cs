/*
 * Signs up, logs in by email and by mobile code, and downloads a bundle through the game's scenes,
 * against a Portal running in the test process. Each test gets its own port, its own bundle folder
 * and a GAMEPORTAL_URL naming that port, and Dispose closes the listener. Answers follow Portal's
 * branches: 406 for an unknown email or a wrong code, 409 for a second sign-up, and 401 for a
 * wrong password or a download without a kept token.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The sign-in scenes against the portal stand-in, started on a free loopback port.</summary>
public class PortalTests : Play, IDisposable
{
    readonly HttpListener portal;
    readonly string bundles = Directory.CreateTempSubdirectory().FullName;

    public PortalTests()
    {
        // Port 0 makes the system pick a free port, which is released at once so that Portal can
        // bind it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        portal = Portal.Start(port, bundles);
        Environment.SetEnvironmentVariable("GAMEPORTAL_URL", "http://127.0.0.1:" + port + "/");
    }

    public void Dispose() => portal.Close();

    /// <summary>
    /// An unknown email first gets Portal's 406 and the failed-login message; only then is the
    /// account created, with error 0.
    /// </summary>
    static void SignUp(string email)
    {
        Load("Login");
        Do("type EmailField " + email, "type PasswordField secret", "press LoginButton");
        Assert.Equal("ایمیل و کد ورود صحیح نیست", Text("MessBox"));
        Do("press RegisterButton");
        Assert.Equal(0, Get<JsonSender>("Login").RegResponse.error);
    }

    [Fact]
    public void EmailSignInRefusesAnEmptyFieldABadAddressAndAnUnreachablePortal()
    {
        Load("Login");
        Do("press LoginButton");
        Assert.Equal("لطفا تمام مقادیر را پر کنید", Text("ErrorText"));
        Do("type EmailField reader", "type PasswordField secret", "press LoginButton");
        Assert.Equal("ایمیل درست نیست", Text("ErrorText"));
        // With the listener closed, the next request fails and the connection error message is
        // shown.
        portal.Close();
        Do("type EmailField reader@farar.ir", "press LoginButton");
        Assert.Equal("خطا در ارتباط با سرور", Text("MessBox"));
    }

    [Fact]
    public void RegisteredUserSignsInAndTheTokenIsKept()
    {
        SignUp("reader@farar.ir");
        Do("press RegisterButton");
        Assert.Equal(409, Get<JsonSender>("Login").RegResponse.error);
        Do("type PasswordField wrong", "press LoginButton");
        Assert.Equal("مشکل در پسورد", Text("MessBox"));
        Do("type PasswordField secret", "press LoginButton");
        Assert.Equal("کد ورود صحیح می باشد", Text("MessBox"));
        Assert.NotEqual("", PlayerPrefs.GetString("token"));
    }

    [Fact]
    public void MobileSignInSendsTheNumberThenChecksTheCode()
    {
        Load("MobileRegister1");
        Do("press SendButton");
        Assert.Equal("لطفا شماره تلفن را پر کنید", Text("ErrorText"));
        Do("type NumberField 0912345678", "press SendButton");
        Assert.Equal("شماره درست نیست", Text("ErrorText"));
        Do("type NumberField 0912345678a", "press SendButton", "press SendButton");
        Assert.Equal("شماره درست نیست", Text("ErrorText"));
        // Portal's thread prints the SMS while Console.Out is swapped, so the random five-digit
        // code (10000 to 99999) lands in sms.
        string sms = Printed(() => Do("type NumberField 09123456789", "press SendButton"));
        Assert.Equal("09123456789", PlayerPrefs.GetString("CellNum"));
        Game.Frame();
        Assert.Equal("MobileRegister2", Scene);
        // "12a" is refused before any request; "1" passes that check but is not the code.
        Do("type CodeField 12a", "press ConfirmButton");
        Assert.Equal("شماره درست نیست", Text("ErrorText"));
        Do("type CodeField 1", "press ConfirmButton");
        Assert.Equal("ایمیل و کد ورود صحیح نیست", Text("MessBox"));
        Do("type CodeField " + Regex.Match(sms, @"SMS to 09123456789: (\d+)").Groups[1].Value, "press ConfirmButton");
        Assert.Equal("کد ورود صحیح می باشد", Text("MessBox"));
        Assert.NotEqual("", PlayerPrefs.GetString("token"));
    }

    [Fact]
    public void ContinueDownloadsTheBundleWithTheKeptTokenAndResumesTheChapter()
    {
        File.WriteAllText(Path.Combine(bundles, "1"), "bundle one");
        PlayerPrefs.SetString("EpisodeProgress", "ep1 chap2");
        Load("MainMenu_Light");
        // Without a kept token Portal answers 401 and nothing is saved, yet the chapter still
        // resumes. dataPath and the file name are joined without a separator.
        Assert.Contains("download finished.401", Printed(() => Do("press StartButton", "press ContinueButton", "wait 0.2")));
        Assert.Equal("ep1 chap2", Scene);
        Assert.False(File.Exists(Application.dataPath + "thisBundle.bundle"));
        SignUp("player@farar.ir");
        Do("press LoginButton");
        Load("MainMenu_Light");
        // After signing up and in, the token is kept, so the same steps now fetch the file "1"
        // written above.
        Do("press StartButton", "press ContinueButton", "wait 0.2");
        Assert.Equal("bundle one", File.ReadAllText(Application.dataPath + "thisBundle.bundle"));
        Assert.Equal("ep1 chap2", Scene);
    }
}
