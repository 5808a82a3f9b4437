// Stand-in for the game's update server and error-report sink, not the servers themselves: a
// tiny HTTP/1.1 server on 127.0.0.1 that serves /android/... from a folder (versionfile,
// <version>/updatelist, <version>/<file>) and takes the client's error reports (POST of
// ToolKitBaseDebugManager.postReport's form: TYPE, IDFA, LOG, STACK) at the report path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Serves HTTP on the loopback address: Start binds the listener (a port of 0 gets a free one, and
/// the bound port is returned) and starts a background accept loop, which gives every connection
/// its own thread and closes it after one response. Each request's line, headers and body (by
/// Content-Length or chunked) are read. A POST to mb_sReportPath becomes a Report, kept in a list
/// under its own lock. Other POSTs go to the handler the host registered for that path, run under
/// the host's lock. GET or HEAD under /android/ is read from the root folder, and anything else
/// gets 404.
/// </summary>
public class UpdateHttpServer
{
    /// <summary>One error report as the client posted it.</summary>
    public class Report
    {
        public int mb_iType;
        public string mb_sIDFA;
        public string mb_sLog;
        public string mb_sStack;
    }

    private readonly GameServerHost mb_vHost;
    private readonly string mb_sRoot;
    private TcpListener mb_vListener;
    private volatile bool mb_bRunning;
    private readonly List<Report> mb_vReports = new List<Report>();

    /// <summary>The path the reports are posted to (from EXCEPTION_REPORT; default /report).</summary>
    public string mb_sReportPath = "/report";

    public UpdateHttpServer(GameServerHost vHost, string sRoot)
    {
        mb_vHost = vHost;
        mb_sRoot = sRoot;
    }

    public int ReportCount { get { lock (mb_vReports) return mb_vReports.Count; } }

    public List<Report> Reports { get { lock (mb_vReports) return new List<Report>(mb_vReports); } }

    public int Start(int iPort)
    {
        mb_vListener = new TcpListener(IPAddress.Loopback, iPort);
        mb_vListener.Start();
        mb_bRunning = true;
        new Thread(_acceptLoop) { IsBackground = true, Name = "http accept" }.Start();
        return ((IPEndPoint)mb_vListener.LocalEndpoint).Port;
    }

    public void Stop()
    {
        mb_bRunning = false;
        try { mb_vListener.Stop(); } catch (Exception) { }
    }

    private void _acceptLoop()
    {
        while (mb_bRunning)
        {
            TcpClient vClient;
            try { vClient = mb_vListener.AcceptTcpClient(); }
            catch (Exception) { break; }
            new Thread(() => _serve(vClient)) { IsBackground = true, Name = "http" }.Start();
        }
    }

    private void _serve(TcpClient vClient)
    {
        using (vClient)
        {
            try
            {
                NetworkStream vStream = vClient.GetStream();
                string sRequestLine = _readLine(vStream);
                if (string.IsNullOrEmpty(sRequestLine))
                    return;
                Dictionary<string, string> vHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string sLine;
                while (!string.IsNullOrEmpty(sLine = _readLine(vStream)))
                {
                    int iColon = sLine.IndexOf(':');
                    if (iColon > 0)
                        vHeaders[sLine.Substring(0, iColon).Trim()] = sLine.Substring(iColon + 1).Trim();
                }
                byte[] bBody = new byte[0];
                string sLength;
                string sExpect;
                if (vHeaders.TryGetValue("Expect", out sExpect) && sExpect.StartsWith("100", StringComparison.Ordinal))
                {
                    byte[] bContinue = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    vStream.Write(bContinue, 0, bContinue.Length);
                }
                string sEncoding;
                if (vHeaders.TryGetValue("Content-Length", out sLength))
                    bBody = _readExactly(vStream, int.Parse(sLength));
                else if (vHeaders.TryGetValue("Transfer-Encoding", out sEncoding) && sEncoding.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
                    bBody = _readChunked(vStream);

                string[] vParts = sRequestLine.Split(' ');
                string sMethod = vParts[0];
                string sTarget = vParts.Length > 1 ? vParts[1] : "/";
                int iQuery = sTarget.IndexOf('?');
                string sPath = iQuery >= 0 ? sTarget.Substring(0, iQuery) : sTarget;

                if (sMethod == "POST" && sPath == mb_sReportPath)
                {
                    string sType;
                    vHeaders.TryGetValue("Content-Type", out sType);
                    _takeReport(sType, bBody);
                    _respond(vStream, 200, "OK", Encoding.UTF8.GetBytes("OK"));
                    return;
                }
                Func<Dictionary<string, byte[]>, string> vPost;
                if (sMethod == "POST" && mb_vHost.HttpPosts.TryGetValue(sPath, out vPost))
                {
                    string sType;
                    vHeaders.TryGetValue("Content-Type", out sType);
                    string sReply;
                    lock (mb_vHost.Lock)
                        sReply = vPost(ParseForm(sType, bBody));
                    _respond(vStream, 200, "OK", Encoding.UTF8.GetBytes(sReply));
                    return;
                }
                if ((sMethod == "GET" || sMethod == "HEAD") && sPath.StartsWith("/android/"))
                {
                    byte[] bFile = _file(sPath);
                    if (bFile != null)
                    {
                        _respond(vStream, 200, "OK", sMethod == "HEAD" ? new byte[0] : bFile);
                        return;
                    }
                }
                mb_vHost.Log("http: " + sMethod + " " + sTarget + " -> 404");
                _respond(vStream, 404, "Not Found", Encoding.UTF8.GetBytes("not found"));
            }
            catch (Exception e)
            {
                mb_vHost.Log("http: " + e.Message);
            }
        }
    }

    /// <summary>
    /// The bytes of a file under the update folder, or null; paths leaving the folder are refused.
    /// </summary>
    private byte[] _file(string sPath)
    {
        if (mb_sRoot == null)
            return null;
        string sRel = Uri.UnescapeDataString(sPath.Substring(1).Replace('+', ' '));
        string sRoot = Path.GetFullPath(mb_sRoot);
        string sFull = Path.GetFullPath(Path.Combine(sRoot, sRel.Replace('/', Path.DirectorySeparatorChar)));
        if (!sFull.StartsWith(sRoot.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar) || !File.Exists(sFull))
            return null;
        return File.ReadAllBytes(sFull);
    }

    private void _takeReport(string sContentType, byte[] bBody)
    {
        Dictionary<string, byte[]> vFields = ParseForm(sContentType, bBody);
        Report vReport = new Report();
        byte[] b;
        if (vFields.TryGetValue("TYPE", out b) && b.Length >= 4)
            vReport.mb_iType = BitConverter.ToInt32(b, 0);
        vReport.mb_sIDFA = vFields.TryGetValue("IDFA", out b) ? Encoding.UTF8.GetString(b) : "";
        vReport.mb_sLog = vFields.TryGetValue("LOG", out b) ? Encoding.UTF8.GetString(b) : "";
        vReport.mb_sStack = vFields.TryGetValue("STACK", out b) ? Encoding.UTF8.GetString(b) : "";
        int iCount;
        lock (mb_vReports)
        {
            mb_vReports.Add(vReport);
            iCount = mb_vReports.Count;
        }
        string sLog = vReport.mb_sLog.Replace('\r', ' ').Replace('\n', ' ');
        if (sLog.Length > 160)
            sLog = sLog.Substring(0, 160) + "...";
        // Reports are printed even when the host is quiet: they are what the sink is for.
        string sStack = vReport.mb_sStack.Replace('\r', ' ').Replace('\n', '|');
        if (sStack.Length > 300)
            sStack = sStack.Substring(0, 300) + "...";
        Console.WriteLine("[report " + iCount + "] type " + vReport.mb_iType + ": " + sLog + (mb_vHost.mb_bTrace && sStack.Length > 0 ? "  @ " + sStack : ""));
    }

    /// <summary>
    /// The fields of a multipart/form-data or urlencoded body.
    /// </summary>
    public static Dictionary<string, byte[]> ParseForm(string sContentType, byte[] bBody)
    {
        Dictionary<string, byte[]> vFields = new Dictionary<string, byte[]>();
        sContentType = sContentType ?? "";
        int iBoundary = sContentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
        if (iBoundary < 0)
        {
            foreach (string sPair in Encoding.UTF8.GetString(bBody).Split('&'))
            {
                int iEq = sPair.IndexOf('=');
                if (iEq > 0)
                    vFields[Uri.UnescapeDataString(sPair.Substring(0, iEq).Replace('+', ' '))] = Encoding.UTF8.GetBytes(Uri.UnescapeDataString(sPair.Substring(iEq + 1).Replace('+', ' ')));
            }
            return vFields;
        }
        string sBoundary = sContentType.Substring(iBoundary + 9).Trim().Trim('"');
        byte[] bDelim = Encoding.ASCII.GetBytes("--" + sBoundary);
        int iPos = _indexOf(bBody, bDelim, 0);
        while (iPos >= 0)
        {
            int iPartStart = iPos + bDelim.Length;
            if (iPartStart + 2 <= bBody.Length && bBody[iPartStart] == '-' && bBody[iPartStart + 1] == '-')
                break;
            int iNext = _indexOf(bBody, bDelim, iPartStart);
            if (iNext < 0)
                break;
            int iHeadEnd = _indexOf(bBody, Encoding.ASCII.GetBytes("\r\n\r\n"), iPartStart);
            if (iHeadEnd < 0 || iHeadEnd > iNext)
                break;
            string sHead = Encoding.UTF8.GetString(bBody, iPartStart, iHeadEnd - iPartStart);
            int iName = sHead.IndexOf("name=\"", StringComparison.OrdinalIgnoreCase);
            if (iName >= 0)
            {
                string sName = sHead.Substring(iName + 6, sHead.IndexOf('"', iName + 6) - iName - 6);
                int iDataStart = iHeadEnd + 4;
                int iDataEnd = iNext - 2; // the CRLF before the next delimiter
                byte[] bData = new byte[Math.Max(0, iDataEnd - iDataStart)];
                Array.Copy(bBody, iDataStart, bData, 0, bData.Length);
                vFields[sName] = bData;
            }
            iPos = iNext;
        }
        return vFields;
    }

    private static int _indexOf(byte[] b, byte[] p, int iFrom)
    {
        for (int i = iFrom; i <= b.Length - p.Length; ++i)
        {
            int j = 0;
            while (j < p.Length && b[i + j] == p[j])
                ++j;
            if (j == p.Length)
                return i;
        }
        return -1;
    }

    private static void _respond(Stream vStream, int iCode, string sReason, byte[] bBody)
    {
        string sHead = "HTTP/1.1 " + iCode + " " + sReason + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " + bBody.Length + "\r\nConnection: close\r\n\r\n";
        byte[] bHead = Encoding.ASCII.GetBytes(sHead);
        vStream.Write(bHead, 0, bHead.Length);
        vStream.Write(bBody, 0, bBody.Length);
        vStream.Flush();
    }

    private static string _readLine(Stream vStream)
    {
        StringBuilder vLine = new StringBuilder();
        int c;
        while ((c = vStream.ReadByte()) >= 0)
        {
            if (c == '\n')
                break;
            if (c != '\r')
                vLine.Append((char)c);
        }
        return c < 0 && vLine.Length == 0 ? null : vLine.ToString();
    }

    private static byte[] _readChunked(Stream vStream)
    {
        MemoryStream vBody = new MemoryStream();
        while (true)
        {
            string sSize = _readLine(vStream);
            if (sSize == null)
                break;
            int iSemi = sSize.IndexOf(';');
            int iSize = Convert.ToInt32((iSemi >= 0 ? sSize.Substring(0, iSemi) : sSize).Trim(), 16);
            if (iSize == 0)
            {
                while (!string.IsNullOrEmpty(_readLine(vStream))) { }
                break;
            }
            byte[] bChunk = _readExactly(vStream, iSize);
            vBody.Write(bChunk, 0, bChunk.Length);
            _readLine(vStream);
        }
        return vBody.ToArray();
    }

    private static byte[] _readExactly(Stream vStream, int iCount)
    {
        byte[] b = new byte[iCount];
        int iRead = 0;
        while (iRead < iCount)
        {
            int n = vStream.Read(b, iRead, iCount - iRead);
            if (n <= 0)
                break;
            iRead += n;
        }
        return b;
    }
}
