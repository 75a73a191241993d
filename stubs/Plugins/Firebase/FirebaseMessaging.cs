// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): there is no push service here, so the
// events are never raised.
using System;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
