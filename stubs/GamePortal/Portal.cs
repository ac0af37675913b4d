// Stand-in of the game's web portal, serving HTTP on 127.0.0.1. Users, codes and tokens are kept in memory;
// the code for a mobile number, which the portal sends by SMS, is printed on the console.
//   dotnet run --project stubs/GamePortal -- PORT BUNDLE_FOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

/// <summary>
/// One background thread takes requests one at a time and answers each under a lock on users. The
/// first path segment picks the action, and form fields come from the URL-encoded body. A
/// successful email or mobile login adds a new token to tokens, and download_apk sends the named
/// bundle file only when the Authorization header carries one of them as "token X". JSON answers
/// always go out with status 200, with the outcome in their error field.
/// </summary>
public static class Portal
{
    class User
    {
        public string password, nickname, id;
    }

    static readonly Dictionary<string, User> users = new Dictionary<string, User>();
    static readonly Dictionary<string, string> codes = new Dictionary<string, string>();
    static readonly HashSet<string> tokens = new HashSet<string>();

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args.Length > 1 ? args[1] : ".");
        Console.WriteLine("Portal on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves on the port in the background; bundle n is the file named n in the folder.</summary>
    public static HttpListener Start(int port, string bundles)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                lock (users)
                    Answer(context, bundles);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string bundles)
    {
        string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
        var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        object answer;
        switch (path[0])
        {
            case "create_email_user":
                if (users.ContainsKey(form["email"]))
                    answer = new { error = 409, message = "email already registered" };
                else
                {
                    users[form["email"]] = new User { password = form["password"], nickname = form["nickname"], id = (users.Count + 1).ToString() };
                    answer = new { error = 0, message = "user created" };
                }
                break;
            case "login_email":
                if (!users.TryGetValue(form["email"], out User user))
                    answer = new { error = 406, message = "unknown email", token = "" };
                else if (user.password != form["password"])
                    answer = new { error = 401, message = "wrong password", token = "" };
                else
                    answer = new { error = 0, message = "ok", token = NewToken(), user_id = user.id, user.nickname, files_added = "" };
                break;
            case "mobile_login_step1":
                codes[form["mobile"]] = Random.Shared.Next(10000, 100000).ToString();
                Console.WriteLine("SMS to " + form["mobile"] + ": " + codes[form["mobile"]]);
                answer = new { error = 0, message = "code sent" };
                break;
            case "mobile_login_step2":
                if (codes.TryGetValue(form["mobile"], out string code) && code == form["verification_code"])
                    answer = new { error = 0, message = "ok", token = NewToken(), nickname = form["nickname"], files_added = "" };
                else
                    answer = new { error = 406, message = "wrong code", token = "" };
                break;
            case "download_apk":
                string auth = context.Request.Headers["Authorization"] ?? "";
                string file = Path.Combine(bundles, path[1]);
                if (!auth.StartsWith("token ") || !tokens.Contains(auth.Substring(6)))
                    Send(context, 401, Encoding.UTF8.GetBytes("not signed in"));
                else if (!File.Exists(file))
                    Send(context, 404, Encoding.UTF8.GetBytes("no such file"));
                else
                    Send(context, 200, File.ReadAllBytes(file));
                return;
            default:
                Send(context, 404, Encoding.UTF8.GetBytes("not found"));
                return;
        }
        Send(context, 200, JsonSerializer.SerializeToUtf8Bytes(answer));
    }

    static string NewToken()
    {
        string token = Guid.NewGuid().ToString("N");
        tokens.Add(token);
        return token;
    }

    static void Send(HttpListenerContext context, int status, byte[] body)
    {
        context.Response.StatusCode = status;
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }
}
