// Stand-in for System.Net.WebClient in ElvaLin.ProductWebSite, which reads the maker's web pages
// (last sales date, latest online build) when it is first used. The program makes no network
// calls: every page reads as empty, which ProductWebSite takes as "nothing found".
namespace ElvaLin
{
    class NoNetworkWebClient : System.IDisposable
    {
        public System.Net.IWebProxy Proxy { get { return null; } }

        public bool UseDefaultCredentials { get; set; }

        public string DownloadString(string address)
        {
            return "";
        }

        public void Dispose()
        {
        }
    }
}
