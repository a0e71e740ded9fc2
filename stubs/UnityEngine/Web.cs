// Stand-in for the Unity engine: WWW (a real HTTP request in the background), WWWForm, Ping (contacts nothing).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        internal static int pending;  // requests not yet done
        volatile bool done;
        string m_Error;
        byte[] m_Bytes = new byte[0];

        public WWW(string url) : this(url, (WWWForm)null) { }

        // A form POST (url-encoded) when a form is given, a GET otherwise.
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Interlocked.Increment(ref pending);
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage r = form == null ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    m_Bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { m_Error = e.GetBaseException().Message; }
                finally { done = true; Interlocked.Decrement(ref pending); }
            });
        }

        public string url { get; }
        public bool isDone => done;
        public string error => done ? m_Error : null;
        public byte[] bytes => done ? m_Bytes : new byte[0];
        public string text => done ? Encoding.UTF8.GetString(m_Bytes) : "";
        /// <summary>
        /// Dispose does nothing in this stub, so the background request runs to its end and still
        /// counts in pending. Unity's WWW aborts the download when disposed.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    // Sends nothing: done at once, with no time measured.
    public sealed class Ping
    {
        public Ping(string address) { ip = address; }
        public string ip { get; }
        public bool isDone => true;
        public int time => -1;
    }
}
