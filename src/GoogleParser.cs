/*
 * Finds a domain's position in search results by fetching result pages one at a time, pulling
 * organic link URLs out of each page's HTML with a regex, and counting them until one contains the
 * domain. The four settings must be assigned before GetRank runs. GetRank fills placeholders in
 * the request URL, then walks the pages with a pause between requests and returns the running
 * count at the first hit.
 */
using System;

namespace SEParser
{
    public class GoogleParser : IParser
    {
        /// <summary>
        /// Appended to SearchEngineURL; pagesize and startindex are literal placeholder words that
        /// GetRank swaps by text substitution, and SearchEngineURL is expected to carry the
        /// placeholder word keyword.
        /// </summary>
        private string _URLPattern = "&num=pagesize&start=startindex";
        string _SearchEngineURL;
        int _PageSize;
        int _DelayBetweenRequests;
        int _MaxPagesToParse;

        public string SearchEngineURL
        {
            get { return _SearchEngineURL; }
            set { _SearchEngineURL = value; }
        }
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value;}
        }
        public int DelayBetweenRequests
        {
            get { return _DelayBetweenRequests; }
            set {_DelayBetweenRequests=value;}
        }
        public int MaxPagesToParse
        {
            get { return _MaxPagesToParse; }
            set {_MaxPagesToParse  = value; }
        }
        private string URLPattern { get { return _URLPattern; } }

        #region IParser Members

        public int GetRank(string domainname, string keyword)
        {
            bool TestMode = false;
            keyword = System.Web.HttpUtility.UrlEncode(keyword).Replace(" ", "+");
            int Total = 0;
            int PageNumber = 1; //Initial value .. 
            int StartIndex = 0;

            // Placeholders are filled in stages: keyword and pagesize once here, startindex per
            // page inside the loop, so sURL keeps its startindex token across iterations.
            string sURL = SearchEngineURL + URLPattern;
            string html = null;
            string hostname = string.Empty;
            sURL = sURL.Replace("keyword", keyword);
            sURL = sURL.Replace("pagesize", PageSize.ToString());

            //This is the pattern to search for. Doing this as we are trying to extract links that have hostname in them. 
            //THis considers only the google organic results.
            string pattern = @"<h3 class=.*?><a href=[""](?<LinkURL>.*?)[""].*?>.*?</a>";

            // Without RegexOptions.Singleline the lazy .*? parts cannot cross line breaks, so an
            // h3 and its link must sit on one line to be counted.
            var rg = new System.Text.RegularExpressions.Regex(pattern);

            System.Text.RegularExpressions.MatchCollection m;
            string linkurl;
            bool found = false;

            // Stops at the first page holding a hit or after MaxPagesToParse pages; a value of
            // zero or less skips the loop and yields 0.
            while (PageNumber <= MaxPagesToParse && found == false)
            {
                // Zero-based offset of the page's first result, e.g. page 3 with PageSize 10 gives
                // 20.
                StartIndex = (PageNumber - 1) * PageSize;

                if (TestMode) //Enabling test mode for testing agains a single local HTML file.
                {
                    html = Utility.GetWebResponse(PageNumber);
                }
                else
                {
                    html = Utility.GetWebResponse(sURL.Replace("startindex", StartIndex.ToString()));
                }

                m = rg.Matches(html);

                foreach (System.Text.RegularExpressions.Match match in m)
                {
                    // Total counts every matched link on all pages fetched so far, including the
                    // hit itself, so it becomes the rank; it counts regex matches rather than
                    // PageSize, e.g. 10 links on page 1 and a hit as the 3rd link on page 2 give
                    // 13.
                    Total++;
                    if (match.Groups["LinkURL"] != null)
                    {
                        linkurl = match.Groups["LinkURL"].Value;
                        if (domainname.StartsWith("www"))
                        {
                            hostname = domainname;
                        }
                        else
                        {
                            hostname = "www." + domainname;
                        }
                        if (!string.IsNullOrEmpty(linkurl))
                        {
                            // A plain substring test, so the domain appearing anywhere in the URL,
                            // including its query string, counts as a hit.
                            if (linkurl.Contains(hostname) || linkurl.Contains(domainname))  // Host name contains the web site name/domain. This should be enough for the match.
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
                if (found == false)
                {
                    PageNumber++;
                    if (TestMode == false)
                    {
                        // DelayBetweenRequests is in seconds; the pause also runs after the last
                        // page when nothing was found.
                        System.Threading.Thread.Sleep(DelayBetweenRequests * 1000);
                    }
                }
            }

            // 0 means not found within the parsed pages, since any hit leaves Total at 1 or more.
            if (found == true)
            {
                return Total;
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}
