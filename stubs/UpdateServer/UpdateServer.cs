// STAND-IN for the maker's web site (the download page at AppInfo.AppUri that CheckUpdateForm reads).
// A loopback HTTP server (127.0.0.1) that serves one static HTML page with the structure
// CheckUpdateForm.CheckVersionNewSite2 parses: #ipsLayout_mainArea, .ipsType_pageTitle holding
// "<name> <version>", an aside.ipsPad with UL.ipsToolList (download link, hr, support link) and
// .ipsDataList (li > .cFileInfoData > TIME@datetime), and ARTICLE > SECTION[data-controller=
// "downloads.front.view.changeLog"] > .ipsType_richText > UL > LI (the change log).
// Run: mono UpdateServer.exe [port] [version] [yyyy-MM-dd] [change log line]...; point the program's
// update page setting at the printed address. Tests use the class directly.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Sims4TrayImporter.Stubs
{
    public sealed class UpdateServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly byte[] _page;

        public UpdateServer(string version, DateTime date, string[] changeLog, int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/files/file/73-s/";
            _page = Encoding.UTF8.GetBytes(BuildPage(version, date, changeLog, Url + "download/"));
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The address of the download page.</summary>
        public string Url { get; }

        /// <summary>How many requests were answered.</summary>
        public int Requests { get; private set; }

        public static string BuildPage(string version, DateTime date, string[] changeLog, string downloadUrl)
        {
            var items = new StringBuilder();
            foreach (var line in changeLog)
            {
                items.Append("<li>").Append(WebUtility.HtmlEncode(line)).Append("</li>");
            }
            return "<!DOCTYPE html><html><head><title>Tray Importer</title></head><body>"
                + "<main id=\"ipsLayout_mainArea\">"
                + "<h1 class=\"ipsType_pageTitle\"><span class=\"ipsTag_prefix\">PC</span><span>Sims 4 Tray Importer " + version + "</span></h1>"
                + "<aside class=\"ipsPad\">"
                + "<ul class=\"ipsToolList\"><li><a href=\"" + downloadUrl + "\">Download</a></li></ul><hr><a href=\"" + downloadUrl + "support/\">Support</a>"
                + "<ul class=\"ipsDataList\"><li><span class=\"cFileInfoData\"><time datetime=\"" + date.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'") + "\">"
                + date.ToString("MMM d, yyyy") + "</time></span></li></ul>"
                + "</aside>"
                + "<article><section data-controller=\"downloads.front.view.changeLog\"><div class=\"ipsType_richText\"><ul>"
                + items + "</ul></div></section></article>"
                + "</main></body></html>";
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch
                {
                    return;
                }
                Requests++;
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.ContentLength64 = _page.Length;
                context.Response.OutputStream.Write(_page, 0, _page.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            try { _listener.Stop(); } catch { }
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8773;
            string version = args.Length > 1 ? args[1] : "9.9.0";
            DateTime date = args.Length > 2 ? DateTime.Parse(args[2]) : DateTime.Today;
            string[] log = args.Length > 3 ? System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(args, 3)) : new[] { "Stand-in release" };
            using (var server = new UpdateServer(version, date, log, port))
            {
                Console.WriteLine(server.Url);
                Console.WriteLine("Press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
