// Stands in for the Unity engine: WWWForm, WWW and UnityWebRequest. Each makes a real HTTP request
// with System.Net.Http in the background; the engine marks it done at the start of a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class WebJob
    {
        static readonly HttpClient client = new HttpClient();
        internal static readonly List<WebJob> pending = new List<WebJob>();

        readonly Task task;
        volatile float received;
        internal bool done;
        internal long status;
        internal byte[] data;
        internal string error;

        internal WebJob(string url, WWWForm form)
        {
            var req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
            task = Run(req);
            pending.Add(this);
        }

        async Task Run(HttpRequestMessage req)
        {
            try
            {
                using var resp = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead);
                status = (long)resp.StatusCode;
                long? length = resp.Content.Headers.ContentLength;
                using var stream = await resp.Content.ReadAsStreamAsync();
                var ms = new MemoryStream();
                var buf = new byte[81920];
                int n;
                while ((n = await stream.ReadAsync(buf, 0, buf.Length)) > 0)
                {
                    ms.Write(buf, 0, n);
                    if (length > 0) received = Math.Min(0.99f, (float)ms.Length / length.Value);
                }
                data = ms.ToArray();
                if (!resp.IsSuccessStatusCode) error = status + " " + resp.ReasonPhrase;
            }
            catch (Exception e)
            {
                data = new byte[0];
                error = e.InnerException?.Message ?? e.Message;
            }
        }

        internal float progress => done ? 1 : received;

        internal static void Poll()
        {
            foreach (var j in pending.ToArray())
                if (j.task.IsCompleted) { j.done = true; pending.Remove(j); }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebJob job;
        public WWW(string url) { this.url = url; job = new WebJob(url, null); }
        public WWW(string url, WWWForm form) { this.url = url; job = new WebJob(url, form); }
        public string url { get; }
        public bool isDone => job.done;
        public float progress => job.progress;
        public string error => job.done ? job.error : null;
        public byte[] bytes => job.done ? job.data : new byte[0];
        public string text => job.done ? Encoding.UTF8.GetString(job.data) : "";
        public override bool keepWaiting => !job.done;
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal WebJob job;
        public byte[] data => job != null && job.done ? job.data : null;
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly WWWForm form;
        WebJob job;
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        UnityWebRequest(string url, WWWForm form) : this(url, form == null ? "GET" : "POST") { this.form = form; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, (WWWForm)null);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData ?? new WWWForm());

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public bool isDone => job != null && job.done;
        public string error => isDone ? job.error : null;
        public long responseCode => isDone ? job.status : 0;
        public float downloadProgress => job == null ? 0 : job.progress;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Any method other than POST is sent as a GET here. Unity sends the method that was
            // given.
            job = new WebJob(url, method == "POST" ? form ?? new WWWForm() : null);
            downloadHandler.job = job;
            return new UnityWebRequestAsyncOperation { webRequest = this, done = () => job.done, prog = () => job.progress };
        }
        /// <summary>
        /// Disposing leaves the request running here. Unity's Dispose releases the request and
        /// aborts it if unfinished.
        /// </summary>
        public void Dispose() { }
    }
}
