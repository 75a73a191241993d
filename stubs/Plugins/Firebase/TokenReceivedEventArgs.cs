// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): the registration token event's arguments.
using System;

namespace Firebase.Messaging
{
    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }

        public TokenReceivedEventArgs(string token)
        {
            Token = token;
        }
    }
}
