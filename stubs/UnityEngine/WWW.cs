// Stand-in for UnityEngine.WWW (Unity engine): http(s) through HttpClient, file:// from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        readonly Task m_Task;
        long m_Received, m_Length = -1;
        byte[] m_Bytes;
        string m_Error;
        Dictionary<string, string> m_Headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        // postData null is a GET, else a POST of those bytes.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                m_Task = Task.Run(ReadFile);
            else
                m_Task = Task.Run(() => Fetch(postData, headers));
        }

        public string url { get; }
        /// <summary>
        /// Stored and never read by this stub, whereas in Unity it sets a thread priority for the
        /// download.
        /// </summary>
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        public bool isDone { get { return m_Task.IsCompleted; } }

        public float progress
        {
            get
            {
                if (isDone)
                    return 1f;
                long len = Interlocked.Read(ref m_Length);
                return len > 0 ? (float)Interlocked.Read(ref m_Received) / len : 0f;
            }
        }

        public string error { get { return isDone ? m_Error : null; } }

        public byte[] bytes
        {
            get
            {
                if (!isDone)
                    throw new InvalidOperationException("WWW is not ready downloading yet");
                return m_Bytes ?? new byte[0];
            }
        }

        // UTF-8, a byte order mark dropped.
        public string text
        {
            get
            {
                using (StreamReader r = new StreamReader(new MemoryStream(bytes), System.Text.Encoding.UTF8, true))
                    return r.ReadToEnd();
            }
        }

        public int size { get { return isDone ? bytes.Length : (int)Interlocked.Read(ref m_Received); } }

        // Header names upper-cased, the status line under "STATUS", as Unity's WWW gives them.
        public Dictionary<string, string> responseHeaders { get { return isDone ? m_Headers : new Dictionary<string, string>(); } }

        public void Dispose() { m_Cancel.Cancel(); }

        void ReadFile()
        {
            string path = url.Substring("file://".Length);
            while (path.StartsWith("//"))
                path = path.Substring(1);
            if (Path.DirectorySeparatorChar == '\\' && path.Length > 2 && path[0] == '/' && path[2] == ':')
                path = path.Substring(1);
            try
            {
                m_Bytes = File.ReadAllBytes(path);
                m_Received = m_Bytes.Length;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                m_Error = "Couldn't open file " + path;
            }
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using (HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url))
                {
                    if (postData != null)
                        req.Content = new ByteArrayContent(postData);
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                            AddHeader(req, h.Key, h.Value);
                    using (HttpResponseMessage resp = await s_Client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
                    {
                        Dictionary<string, string> heads = new Dictionary<string, string>();
                        heads["STATUS"] = string.Format("HTTP/{0} {1} {2}", resp.Version, (int)resp.StatusCode, resp.ReasonPhrase);
                        foreach (var h in resp.Headers)
                            heads[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (var h in resp.Content.Headers)
                            heads[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        m_Headers = heads;
                        Interlocked.Exchange(ref m_Length, resp.Content.Headers.ContentLength ?? -1);
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = await resp.Content.ReadAsStreamAsync(m_Cancel.Token))
                        {
                            byte[] buf = new byte[16384];
                            int n;
                            while ((n = await s.ReadAsync(buf, 0, buf.Length, m_Cancel.Token)) > 0)
                            {
                                ms.Write(buf, 0, n);
                                Interlocked.Add(ref m_Received, n);
                            }
                        }
                        m_Bytes = ms.ToArray();
                        if (!resp.IsSuccessStatusCode)
                            m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                m_Error = m_Cancel.IsCancellationRequested ? "Aborted" : "Request timeout";
            }
            catch (HttpRequestException e)
            {
                SocketException se = e.InnerException as SocketException;
                if (se != null && (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.NoData))
                    m_Error = "Host not found: " + e.Message;
                else
                    m_Error = "Cannot connect to destination host: " + e.Message;
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }

        static void AddHeader(HttpRequestMessage req, string name, string value)
        {
            if (string.Equals(name, "host", StringComparison.OrdinalIgnoreCase))
                req.Headers.Host = value;
            else if (!req.Headers.TryAddWithoutValidation(name, value) && req.Content != null)
            {
                req.Content.Headers.Remove(name);
                req.Content.Headers.TryAddWithoutValidation(name, value);
            }
        }
    }
}
