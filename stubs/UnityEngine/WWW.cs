// Stand-in for Unity's WWW and WWWForm (not Unity): a real HTTP request, GET or a form POST with the
// given headers, made when the object is created. The environment variable WWW_REDIRECT
// ("FROM=TO;FROM2=TO2") maps an address prefix to another, so that fixed addresses can point at a
// replacement on this machine; without it the address is used as written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string name, string value) => fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? ""));
        public void AddField(string name, int value) => AddField(name, value.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url { get; }
        public string text { get; } = "";
        public string error { get; }
        public bool isDone => true;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url = Redirect(url);
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(headers?.GetValueOrDefault("Content-Type") ?? "application/x-www-form-urlencoded");
            }
            foreach (var h in headers ?? new Dictionary<string, string>())
                if (h.Key != "Content-Type") request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            try
            {
                var response = client.Send(request);
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        static string Redirect(string url)
        {
            foreach (var pair in (Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                if (parts.Length == 2 && url.StartsWith(parts[0])) return parts[1] + url.Substring(parts[0].Length);
            }
            return url;
        }
    }
}
