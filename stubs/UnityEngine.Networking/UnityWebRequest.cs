// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (engine not available here): touches no network; online (EngineHost.Online) it succeeds with an empty answer, offline it fails with a connection error.
namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        public string url;

        /// Null on success, else the failure's message.
        public string error { get; private set; }

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        /// Completes at once, by the switch's state at the time of sending.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            error = EngineHost.Online ? null : "Cannot resolve destination host";
            return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true, progress = 1f };
        }

        /// Holds nothing native here.
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }
}
