// Stand-in for the Unity engine's web requests, not Unity itself: a real HTTP GET through .NET's
// HttpClient, which honours the http_proxy setting. A failed request leaves the text empty.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        private readonly string url;
        public DownloadHandler downloadHandler = new DownloadHandler();

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation(Fetch());
        }

        private async Task Fetch()
        {
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    downloadHandler.text = await client.GetStringAsync(url);
            }
            catch (Exception e)
            {
                Debug.Log("Request failed: " + e.Message);
            }
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly Task request;

        internal UnityWebRequestAsyncOperation(Task request)
        {
            this.request = request;
        }

        public override bool isDone
        {
            get { return request.IsCompleted; }
        }
    }
}
