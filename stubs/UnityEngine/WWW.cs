// Stand-in of the Unity engine: WWW and WWWForm, real HTTP requests made when the WWW is created.
// GAMEPORTAL_URL, where set, takes the place of the game portal's address, so that a portal on this machine answers.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value) =>
            body.Append(body.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value));

        public byte[] data => Encoding.UTF8.GetBytes(body.ToString());
    }

    public class WWW : CustomYieldInstruction
    {
        const string Portal = "https://api.gameportal.example/";
        static readonly HttpClient client = new HttpClient();
        public readonly string url;
        public string text = "", error;
        public byte[] bytes = new byte[0];

        public WWW(string url, WWWForm form) : this(url, form.data, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            string target = Environment.GetEnvironmentVariable("GAMEPORTAL_URL") is string local && url.StartsWith(Portal)
                ? local + url.Substring(Portal.Length) : url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (postData != null)
                request.Content = new ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } };
            foreach (var h in headers ?? new Dictionary<string, string>())
                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            try
            {
                // The request blocks inside the constructor and keepWaiting is always false,
                // whereas Unity's WWW downloads in the background and keeps waiting until it is
                // done.
                HttpResponseMessage response = client.Send(request);
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                text = Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public override bool keepWaiting => false;
        public override string ToString() => url;
    }
}
