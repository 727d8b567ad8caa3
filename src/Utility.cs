/*
 * Fetches a URL over HTTP with a fixed browser user agent and returns the whole body as a string;
 * the integer overload maps a page number to a numbered test page, e.g. 2 becomes .../2.htm.
 */
using System.Net;
using System.IO;

namespace SEParser
{
    class Utility
    {
        public static string GetWebResponse(string URL)
        {
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(URL);
            oRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1)";
            oRequest.Accept = "*/*";
            // GetResponse throws WebException on error statuses or network failures, and nothing
            // here catches it, so it reaches GetRank's caller.
            WebResponse oResponse = oRequest.GetResponse();
            StreamReader r = new StreamReader(oResponse.GetResponseStream());
            try
            {
                return r.ReadToEnd();
            }
            finally
            {
                //Dispose the objects
                r.Dispose();
                oResponse.Close();
            }
        }
        public static string GetWebResponse(int PageNumber)
        {
            return GetWebResponse("http://testserver.example/SampleWeb/google/" + PageNumber + ".htm");
        }
    }
}
