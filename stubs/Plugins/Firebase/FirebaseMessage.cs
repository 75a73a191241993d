// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): a received push message.
namespace Firebase.Messaging
{
    public sealed class FirebaseMessage
    {
        public string From { get; set; }
    }
}
