// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the result handed to the callbacks.
using System.Collections.Generic;

namespace Facebook.Unity
{
    internal class FBResult : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public AccessToken AccessToken { get; set; }

        public void SetResult(Dictionary<string, object> dic)
        {
            ResultDictionary = dic;
            RawResult = FB.ToJson(dic);
        }
    }
}
