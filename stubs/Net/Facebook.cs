// Stand-in for the Facebook SDK for Unity (Facebook.Unity): initialises at once and answers every
// log-in as cancelled, so no profile is ever read.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public static class FB
    {
        class Cancelled : ILoginResult, IGraphResult
        {
            public string Error => "Cancelled";
            public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object> { { "cancelled", true } };
        }

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            callback?.Invoke(new Cancelled());
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            // This stub answers every Graph API query with the same cancelled result and sends
            // nothing, whereas the SDK sends the query to Facebook's Graph API.
            callback?.Invoke(new Cancelled());
        }
    }
}
