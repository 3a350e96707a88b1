// Stand-in for Firebase.Messaging (the push service base and its message). As on a phone, the app's
// messaging service gets a token once per install (kept in the app's data folder) when the app
// starts; a host delivers a data message by calling OnMessageReceived with a RemoteMessage it builds.
using System.Reflection;

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnNewToken(string token) { }

        /// <summary>The app's messaging service, as Firebase starts it.</summary>
        public static FirebaseMessagingService Create(Assembly app) =>
            (FirebaseMessagingService)Activator.CreateInstance(app.GetTypes().Single(t => t.IsSubclassOf(typeof(FirebaseMessagingService))));

        internal static void HandOutToken(Assembly app)
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "firebase-token");
            if (File.Exists(file))
                return;
            var token = Guid.NewGuid().ToString("N");
            File.WriteAllText(file, token);
            Create(app).OnNewToken(token);
        }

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
