// Stand-in for the Google Analytics plug-in (SA.Analytics.Google): the manager holding the client.
namespace SA.Analytics.Google
{
    public static class Manager
    {
        private static Client mClient = new Client();

        public static Client Client
        {
            get { return mClient; }
        }
    }
}
