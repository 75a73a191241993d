/*
 * Holds a zone lookup answer as serializable classes: status and reason, plus a result with zone,
 * API and upgrade URLs, title, message and an info record with a uuid.
 */
using System;

namespace Assets.Scripts.sc_util
{
    class Wrapper<T>
    {
    }
}
[Serializable]
public class ZoneAns
{
    [Serializable]
    public class Result
    {
        [Serializable]
        public class Info
        {
            public string uuid;
        }

        public string zone;
        public string apiUrl;
        public string upgradeUrl;
        public string title;
        public string msg;
        public Info info;
        public override string ToString()
        {
            // Leaves title, msg and info out of the printed text.
            return string.Format("zone : {0}, apiurl : {1}, upgradeurl : {2}", zone, apiUrl, upgradeUrl);
        }
    }

    public string status;
    public string reason;
    public Result result;
    public override string ToString()
    {
        // A null result prints as an empty second line, since string.Format writes null arguments
        // as empty.
        return string.Format("{0}\n{1}", reason, result);
    }
}
