// Stand-in for Firebase.Messaging (the push service base and its message) and for
// Xamarin.Android.Net, which the app only imports. A host delivers a token or a data message by
// calling OnNewToken / OnMessageReceived with a RemoteMessage it builds.
namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnNewToken(string token) { }

        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    public class RemoteMessage
    {
        public RemoteMessage(IDictionary<string, string> data, string from = null)
        {
            Data = data;
            From = from;
        }

        public IDictionary<string, string> Data { get; }
        public string From { get; }
    }
}

namespace Xamarin.Android.Net
{
    public class AndroidMessageHandler : HttpClientHandler { }
}
