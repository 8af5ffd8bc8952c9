// Stand-in for Unity's engine (networking): real HTTP (and file reads) on a worker thread; the
// handler's callbacks and the result reach the main thread in order through EngineHost.Post.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine.Networking;

namespace UnityEngine
{
    // A coroutine yielding a WWW resumes once it is done.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest rq;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            rq = new UnityWebRequest { url = url, downloadHandler = new DownloadHandlerBuffer() };
            if (form != null) { rq.method = "POST"; rq.body = form.data; rq.contentType = "application/x-www-form-urlencoded"; }
            rq.Send();
        }

        public override bool keepWaiting => !rq.isDone;
        public bool isDone => rq.isDone;
        public string error => rq.error;
        public byte[] bytes => rq.downloadHandler.data;
        public string text => rq.downloadHandler.text;
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public void Dispose() => rq.Dispose();
    }

    public class WWWForm
    {
        readonly StringBuilder sb = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (sb.Length > 0) sb.Append('&');
            sb.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value));
        }

        public byte[] data => Encoding.UTF8.GetBytes(sb.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        internal string method = "GET", contentType;
        internal byte[] body;
        volatile bool aborted;
        // Unity sets no per-host connection cap (.NET's default is 2).
        static UnityWebRequest() { ServicePointManager.DefaultConnectionLimit = 16; }

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequestAsyncOperation Send()
        {
            var op = new UnityWebRequestAsyncOperation();
            new Thread(() => Run(op)) { IsBackground = true }.Start();
            return op;
        }

        // Worker thread. A URL without a scheme is a local file path.
        void Run(AsyncOperation op)
        {
            string err = null;
            bool net = false;
            try
            {
                Stream s;
                long len;
                if (url.Contains("://"))
                {
                    // WebRequest's own timeout applies here (100 seconds by default for
                    // HttpWebRequest), unlike Unity, whose requests have no timeout unless one is
                    // set.
                    var rq = WebRequest.Create(url);
                    rq.Method = method;
                    if (body != null)
                    {
                        rq.ContentType = contentType;
                        using (var w = rq.GetRequestStream()) w.Write(body, 0, body.Length);
                    }
                    WebResponse rs;
                    try { rs = rq.GetResponse(); }
                    catch (WebException e) when (e.Response != null) { rs = e.Response; }
                    if (rs is HttpWebResponse h && ((int)h.StatusCode < 200 || (int)h.StatusCode > 299))
                        err = "HTTP/1.1 " + (int)h.StatusCode + " " + h.StatusDescription;
                    len = rs.ContentLength;
                    s = rs.GetResponseStream();
                }
                else
                {
                    s = File.OpenRead(url);
                    len = s.Length;
                }
                using (s)
                {
                    if (len >= 0) EngineHost.Post(() => { if (!aborted) downloadHandler?.ReceiveContentLength((int)len); });
                    int size = downloadHandler?.buffer?.Length > 0 ? downloadHandler.buffer.Length : 65536;
                    while (!aborted)
                    {
                        var c = new byte[size];
                        int n = s.Read(c, 0, size);
                        if (n <= 0) break;
                        EngineHost.Post(() => Deliver(c, n));
                    }
                }
            }
            catch (Exception e)
            {
                err = e.Message;
                net = true;
            }
            EngineHost.Post(() =>
            {
                if (aborted && err == null) { err = "Request aborted"; net = true; }
                error = err;
                isNetworkError = net;
                if (!net) downloadHandler?.CompleteContent();
                isDone = true;
                op.Finish();
            });
        }

        // Main thread: a script handler gets each chunk in the buffer it was given; false aborts.
        void Deliver(byte[] c, int n)
        {
            var dh = downloadHandler;
            if (aborted || dh == null) return;
            if (dh.buffer != null) { Buffer.BlockCopy(c, 0, dh.buffer, 0, n); c = dh.buffer; }
            if (!dh.ReceiveData(c, n)) aborted = true;
        }

        public void Dispose() => aborted = true;
    }

    public class DownloadHandler
    {
        internal byte[] buffer;

        public byte[] data => GetData();
        public string text { get { var d = GetData(); return d == null ? null : Encoding.UTF8.GetString(d); } }

        protected virtual byte[] GetData() => null;
        protected internal virtual bool ReceiveData(byte[] data, int dataLength) => true;
        protected internal virtual void ReceiveContentLength(int contentLength) { }
        protected internal virtual void CompleteContent() { }
        protected virtual float GetProgress() => 0;
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream ms = new MemoryStream();
        protected override byte[] GetData() => ms.ToArray();
        protected internal override bool ReceiveData(byte[] data, int dataLength) { ms.Write(data, 0, dataLength); return true; }
    }

    public class DownloadHandlerScript : DownloadHandler
    {
        public DownloadHandlerScript(byte[] preallocatedBuffer) { buffer = preallocatedBuffer; }
    }
}
