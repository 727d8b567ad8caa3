// Stand-in for the real search engine, which cannot be reached from these machines: serves result
// pages on loopback from a pages file, one page a line, "URL text".
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SearchEngine
{
    public static class Engine
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
            Serve(prefix, System.IO.File.ReadAllLines(args.Length > 1 ? args[1] : "pages.txt"));
            Console.WriteLine("Serving on " + prefix + "search?q=...&num=...&start=...");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering GET /search?q=&amp;num=&amp;start= from the page lines; dispose the
        /// listener to stop.
        /// </summary>
        public static HttpListener Serve(string prefix, string[] pageLines)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; } // listener stopped
                    Answer(context, pageLines);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context, string[] pageLines)
        {
            var query = context.Request.QueryString;
            if (context.Request.Url.AbsolutePath != "/search" || query["q"] == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            string[] words = Words(query["q"]);
            int num = int.Parse(query["num"] ?? "10");
            int start = int.Parse(query["start"] ?? "0");
            var html = new StringBuilder("<html><body>\n");
            // Each page splits once into its URL and its text.
            foreach (string[] page in pageLines.Select(l => l.Split(' ', 2))
                .Where(p => p.Length == 2 && words.All(Words(p[1]).Contains))
                .Skip(start).Take(num))
            {
                html.Append("<h3 class=\"r\"><a href=\"" + WebUtility.HtmlEncode(page[0])
                    + "\">" + WebUtility.HtmlEncode(page[1]) + "</a></h3>\n");
            }
            byte[] body = Encoding.UTF8.GetBytes(html.Append("</body></html>\n").ToString());
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        static string[] Words(string text)
        {
            return Regex.Split(text.ToLowerInvariant(), @"\W+").Where(w => w.Length > 0).ToArray();
        }
    }
}
