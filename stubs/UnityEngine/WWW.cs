// Stand-in for the Unity engine (not Unity): WWW and WWWForm, doing real HTTP on .NET's HttpClient
// (and reading file:// URLs), polled through isDone as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task task;
        private byte[] _bytes;
        private string _error;

        public string url { get; }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(url, form);
        }

        async Task Fetch(string address, WWWForm form)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.Ordinal))
                {
                    _bytes = await File.ReadAllBytesAsync(new Uri(address).LocalPath);
                    return;
                }
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(address)
                    : await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
                _bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                _error = e.Message;
                _bytes = new byte[0];
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? _error : null; } }
        public byte[] bytes { get { return isDone ? _bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// progress is fixed at 0 until the request completes and then 1, unlike Unity, which
        /// reports the download's progress in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// Dispose does nothing in this stub, so a running request goes on, unlike Unity, where
        /// disposing a WWW aborts it.
        /// </summary>
        public void Dispose() { }
    }
}
