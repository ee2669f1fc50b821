// Stand-in for the program's two servers on the net: the update server (updates.example, read by
// ALVORIAAutoUpdate) and the licence server (licensing.example, asked by Licence2Processor and
// PTMBLMailPassword). It listens on 127.0.0.1 as the HTTP proxy set in the program's settings
// (useProxy, ProxyServer, ProxyPort), so each request carries the absolute URL the code asked for.
// Update requests are answered from the files of a folder (update XML and the package it names);
// licence requests are always refused. It never issues a licence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class StandInServer
    {
        public const string UpdateHost = "updates.example";
        public const string LicenceHost = "licensing.example";

        // Licence2Processor.RequestOnline: "3030" = mail/serial not known (PS_MAIL_LICENCE),
        // "3010" = no licence data (PS_READ_LIC_DATA). PTMBLMailPassword: "2000" = address not registered.
        public const string RefusedMailLicence = "3030";
        public const string RefusedLicenceData = "3010";
        public const string RefusedPassword = "2000";

        readonly string m_folder;
        TcpListener m_listener;
        Thread m_thread;
        readonly List<string> m_log = new List<string>();

        public StandInServer(string folder)
        {
            m_folder = Path.GetFullPath(folder);
        }

        public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        /// <summary>Every request seen, as "METHOD absolute-URL [PSR_ACTION]".</summary>
        public string[] Requests { get { lock (m_log) return m_log.ToArray(); } }

        /// <summary>Starts listening on 127.0.0.1; port 0 takes a free one.</summary>
        public void Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            m_thread = new Thread(Accept);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = m_listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string[] requestLine = ReadLine(stream).Split(' ');
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string line;
                    while ((line = ReadLine(stream)).Length > 0)
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0)
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string length;
                    if (headers.TryGetValue("Content-Length", out length))
                        for (int n = int.Parse(length); n > 0 && stream.ReadByte() >= 0; n--) { }

                    Uri url = requestLine.Length > 1 && Uri.IsWellFormedUriString(requestLine[1], UriKind.Absolute)
                        ? new Uri(requestLine[1]) : null;
                    string action;
                    headers.TryGetValue("PSR_ACTION", out action);
                    lock (m_log)
                        m_log.Add(requestLine[0] + " " + (url == null ? requestLine[1] : url.AbsoluteUri) + (action == null ? "" : " " + action));
                    Console.WriteLine(m_log[m_log.Count - 1]);

                    // Only absolute-form request targets, the kind a client sends to a proxy, are
                    // answered; a path-only request such as "GET /update.xml" gets 400 here,
                    // whereas an HTTP server for these hosts answers path-only requests.
                    if (url == null)
                        Write(stream, 400, "text/plain", Encoding.ASCII.GetBytes("proxy requests only"));
                    else if (url.Host.Equals(LicenceHost, StringComparison.OrdinalIgnoreCase))
                        Write(stream, 200, "text/plain", Encoding.ASCII.GetBytes(LicenceAnswer(url, action)));
                    else if (url.Host.Equals(UpdateHost, StringComparison.OrdinalIgnoreCase))
                        ServeFile(stream, Path.GetFileName(url.AbsolutePath));
                    else
                        Write(stream, 502, "text/plain", Encoding.ASCII.GetBytes("unknown host " + url.Host));
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        /// <summary>The refusal the code handles for each licence request; never a licence.</summary>
        public static string LicenceAnswer(Uri url, string action)
        {
            if (url.AbsolutePath.EndsWith("ptm_license_forgotten_password.php", StringComparison.OrdinalIgnoreCase))
                return RefusedPassword;
            string key = action == "PS_MAIL_LICENCE" ? RefusedMailLicence : RefusedLicenceData;
            return "<psr><result_key>" + key + "</result_key><result_value></result_value></psr>";
        }

        void ServeFile(Stream stream, string name)
        {
            string path = Path.Combine(m_folder, name);
            if (name.Length == 0 || !File.Exists(path))
                Write(stream, 404, "text/plain", Encoding.ASCII.GetBytes("not found"));
            else
                Write(stream, 200, name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml" : "application/octet-stream", File.ReadAllBytes(path));
        }

        static void Write(Stream stream, int status, string type, byte[] body)
        {
            string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : status == 400 ? "Bad Request" : "Bad Gateway";
            string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                if (b != '\r')
                    sb.Append((char)b);
            return sb.ToString();
        }

        /// <summary>Writes an update file for the given version in the format ALVORIAAutoUpdate reads.</summary>
        public static void WriteUpdateFile(string path, decimal version, DateTime date, string packageUrl, string packageName, int packageSize)
        {
            File.WriteAllText(path, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "<update><date y=\"{0}\" m=\"{1}\" d=\"{2}\"/><filesize>{3}</filesize><rel>{4}</rel><downloadurl>{5}</downloadurl><filename>{6}</filename></update>",
                date.Year, date.Month, date.Day, packageSize, version, packageUrl, packageName));
        }
    }

    public static class Program
    {
        // UpdateServer.exe [port] [folder]   (defaults: 8080 and ./updates)
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string folder = args.Length > 1 ? args[1] : "updates";
            Directory.CreateDirectory(folder);
            StandInServer server = new StandInServer(folder);
            server.Start(port);
            Console.WriteLine("Stand-in update and licence server on 127.0.0.1:" + server.Port + ", update files from " + Path.GetFullPath(folder));
            Console.WriteLine("Set the program's proxy to 127.0.0.1 port " + server.Port + ". Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
