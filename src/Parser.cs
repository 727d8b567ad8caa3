/*
 * Generic front end that creates a parser of type T through its parameterless constructor, applies
 * the four settings once, and forwards GetRank to that single instance, so the settings cannot be
 * changed after construction.
 */
using System.Web;

namespace SEParser
{
    public class Parser<T> where T:IParser,new()
    {
        private T _MyInstance;

        private T MyInstance
        {
            get { return _MyInstance; }
            set{_MyInstance = value;}
        }

        public Parser(string searchengineurl, int pagesize, int delaybetweenrequests, int maxpagestoparse)
        {
            MyInstance = new T();
            MyInstance.SearchEngineURL = searchengineurl;
            MyInstance.PageSize = pagesize;
            MyInstance.DelayBetweenRequests = delaybetweenrequests;
            MyInstance.MaxPagesToParse = maxpagestoparse;
        }

        //Primary API to define..
        public int GetRank(string domainname, string keyword)
        {
            return MyInstance.GetRank(domainname, keyword);
        }
    }
}
