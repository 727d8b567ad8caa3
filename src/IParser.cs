/*
 * Contract for a search-engine parser: four settings for paging and pacing, plus GetRank, which
 * returns a domain's result position for a keyword.
 */
namespace SEParser
{
    public interface IParser
    {
        string SearchEngineURL
        {
            get;
            set;
        }
        int PageSize
        {
            get;
            set;
        }

        int DelayBetweenRequests
        {
            get;
            set;
        }

        int MaxPagesToParse
        {
            get;
            set;
        }

        int GetRank(string domainname, string keyword);
    }
}
