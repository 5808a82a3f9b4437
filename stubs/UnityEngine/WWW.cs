// Stand-in for the Unity engine's WWW and WWWForm (UnityEngine), not the engine: real HTTP with HttpWebRequest on
// a background thread (GET, or POST when a form is given); a coroutine that yields a WWW waits until isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_vFields = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, byte[]>> m_vFiles = new List<KeyValuePair<string, byte[]>>();
        readonly List<string> m_vFileNames = new List<string>();
        readonly List<string> m_vMimes = new List<string>();
        readonly string m_sBoundary = "----UnityStandIn" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { m_vFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        /// <summary>
        /// This stub ignores the encoding argument and later sends the value as UTF-8. Unity
        /// encodes the value with the given encoding.
        /// </summary>
        public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_vFiles.Add(new KeyValuePair<string, byte[]>(fieldName, contents ?? new byte[0]));
            m_vFileNames.Add(fileName ?? "file.dat");
            m_vMimes.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_vFiles.Count > 0 ? "multipart/form-data; boundary=" + m_sBoundary : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (m_vFiles.Count == 0)
                {
                    StringBuilder b = new StringBuilder();
                    foreach (KeyValuePair<string, string> kv in m_vFields)
                    {
                        if (b.Length > 0) b.Append('&');
                        b.Append(WWW.EscapeURL(kv.Key)).Append('=').Append(WWW.EscapeURL(kv.Value));
                    }
                    return Encoding.UTF8.GetBytes(b.ToString());
                }
                MemoryStream m = new MemoryStream();
                foreach (KeyValuePair<string, string> kv in m_vFields)
                    Write(m, "--" + m_sBoundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"\r\n\r\n" + kv.Value + "\r\n");
                for (int i = 0; i < m_vFiles.Count; i++)
                {
                    Write(m, "--" + m_sBoundary + "\r\nContent-Disposition: form-data; name=\"" + m_vFiles[i].Key + "\"; filename=\"" + m_vFileNames[i]
                        + "\"\r\nContent-Type: " + m_vMimes[i] + "\r\n\r\n");
                    m.Write(m_vFiles[i].Value, 0, m_vFiles[i].Value.Length);
                    Write(m, "\r\n");
                }
                Write(m, "--" + m_sBoundary + "--\r\n");
                return m.ToArray();
            }
        }
        static void Write(Stream s, string t) { byte[] b = Encoding.UTF8.GetBytes(t); s.Write(b, 0, b.Length); }
    }

    public sealed class WWW : IDisposable
    {
        readonly string m_sUrl;
        volatile bool m_bDone;
        volatile float m_fProgress;
        byte[] m_vBytes = new byte[0];
        string m_sError;
        Dictionary<string, string> m_vResponseHeaders = new Dictionary<string, string>();
        HttpWebRequest m_vRequest;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_sUrl = url;
            Thread t = new Thread(() => Run(postData, headers)) { IsBackground = true, Name = "WWW " + url };
            t.Start();
        }

        void Run(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                string sUrl = m_sUrl;
                if (sUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string sPath = Uri.UnescapeDataString(sUrl.Substring(7));
                    m_vBytes = File.ReadAllBytes(sPath);
                    return;
                }
                if (!sUrl.Contains("://")) sUrl = "http://" + sUrl;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sUrl);
                m_vRequest = req;
                // In this stub a request that takes longer than 30 seconds ends with an error.
                // Unity's WWW has no timeout of its own.
                req.Timeout = 30000;
                req.ReadWriteTimeout = 30000;
                if (postData != null)
                {
                    req.Method = "POST";
                    string sType;
                    req.ContentType = headers != null && headers.TryGetValue("Content-Type", out sType) ? sType : "application/x-www-form-urlencoded";
                    if (headers != null)
                        foreach (KeyValuePair<string, string> kv in headers)
                            if (kv.Key != "Content-Type") req.Headers[kv.Key] = kv.Value;
                    req.ContentLength = postData.Length;
                    using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
                }
                else if (headers != null)
                    foreach (KeyValuePair<string, string> kv in headers) req.Headers[kv.Key] = kv.Value;
                HttpWebResponse resp;
                try { resp = (HttpWebResponse)req.GetResponse(); }
                catch (WebException wex)
                {
                    resp = wex.Response as HttpWebResponse;
                    if (resp == null) throw;
                    m_sError = (int)resp.StatusCode + " " + resp.StatusDescription;
                }
                using (resp)
                {
                    foreach (string k in resp.Headers.AllKeys) m_vResponseHeaders[k.ToUpperInvariant()] = resp.Headers[k];
                    long lTotal = resp.ContentLength;
                    MemoryStream m = new MemoryStream();
                    using (Stream s = resp.GetResponseStream())
                    {
                        byte[] buf = new byte[16384];
                        int n;
                        while ((n = s.Read(buf, 0, buf.Length)) > 0)
                        {
                            m.Write(buf, 0, n);
                            if (lTotal > 0) m_fProgress = Math.Min(0.99f, (float)m.Length / lTotal);
                        }
                    }
                    m_vBytes = m.ToArray();
                }
            }
            catch (Exception ex)
            {
                m_sError = ex.Message;
            }
            finally
            {
                m_fProgress = 1f;
                m_bDone = true;
            }
        }

        public string url { get { return m_sUrl; } }
        public bool isDone { get { return m_bDone; } }
        public float progress { get { return m_fProgress; } }
        /// <summary>
        /// This stub reports only 0 before completion and 1 after. Unity reports how much of the
        /// upload has been sent so far.
        /// </summary>
        public float uploadProgress { get { return m_bDone ? 1f : 0f; } }
        public string error { get { return m_bDone ? m_sError : null; } }
        public byte[] bytes { get { return m_bDone ? m_vBytes : new byte[0]; } }
        public int bytesDownloaded { get { return m_bDone ? m_vBytes.Length : 0; } }
        public string text { get { return m_bDone ? Encoding.UTF8.GetString(m_vBytes) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return m_vResponseHeaders; } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        /// <summary>
        /// This stub always gives a new empty clip. Unity builds the clip from the downloaded audio
        /// data.
        /// </summary>
        public AudioClip audioClip { get { return new AudioClip(); } }
        public AssetBundle assetBundle { get { return m_bDone && m_sError == null ? AssetBundle.CreateFromMemoryImmediate(m_vBytes) : null; } }
        public void Dispose() { try { if (m_vRequest != null && !m_bDone) m_vRequest.Abort(); } catch (Exception) { } }

        /// <summary>Blocks the calling thread until done (host/tests only).</summary>
        public bool WaitUntilDone(int iTimeoutMs)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(iTimeoutMs);
            while (!m_bDone && DateTime.UtcNow < end) Thread.Sleep(5);
            return m_bDone;
        }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            StringBuilder b = new StringBuilder();
            foreach (byte c in e.GetBytes(s))
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') b.Append((char)c);
                else if (c == ' ') b.Append('+');
                else b.Append('%').Append(c.ToString("x2"));
            }
            return b.ToString();
        }
        public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }
    }
}
