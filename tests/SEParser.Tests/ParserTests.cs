using System.Linq;
using System.Net;
using System.Net.Sockets;
using SearchEngine;
using Xunit;

namespace SEParser.Tests
{
    public class ParserTests
    {
        // Nine "coffee" pages on site1.example ... site9.example, in that order.
        static readonly string[] CoffeePages =
            Enumerable.Range(1, 9).Select(i => "http://site" + i + ".example/ coffee").ToArray();

        /// <summary>
        /// Serves the pages on a free loopback port and asks GetRank as a user does, 5 results a page;
        /// two pages by default, so rank 7 lies on the last page read.
        /// </summary>
        static int Rank(string[] pages, string domain, string keyword, int maxPages = 2)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (Engine.Serve(server, pages))
            {
                return new Parser<GoogleParser>(server + "search?q=keyword", 5, 0, maxPages).GetRank(domain, keyword);
            }
        }

        [Fact]
        public void RankIsCountedAcrossPages()
        {
            Assert.Equal(7, Rank(CoffeePages, "site7.example", "coffee"));
        }

        [Fact]
        public void DomainWithoutWwwMatchesLinksWithAndWithoutIt()
        {
            string[] pages = { "http://www.alpha.example/ tea", "http://beta.example/ tea" };
            Assert.Equal(1, Rank(pages, "alpha.example", "tea"));
            Assert.Equal(2, Rank(pages, "beta.example", "tea"));
        }

        [Fact]
        public void AbsentSiteOrSiteBeyondMaxPagesGivesZero()
        {
            Assert.Equal(0, Rank(CoffeePages, "missing.example", "coffee"));
            Assert.Equal(0, Rank(CoffeePages, "site7.example", "coffee", 1));
        }

        [Fact]
        public void KeywordOfTwoWordsReachesTheEngineWhole()
        {
            string[] pages = { "http://first.example/ garden", "http://second.example/ garden tools" };
            Assert.Equal(1, Rank(pages, "second.example", "garden tools"));
        }
    }
}
