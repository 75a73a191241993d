// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): the received message event's arguments.
using System;

namespace Firebase.Messaging
{
    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; private set; }

        public MessageReceivedEventArgs(FirebaseMessage msg)
        {
            Message = msg;
        }
    }
}
