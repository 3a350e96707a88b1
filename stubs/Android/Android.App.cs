// Stand-in for Android's Android.App types (activity, application, service, notifications) that
// the app's Android files use. Notify prints what the phone would show and keeps it in the status
// bar until it is tapped.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Stubs;

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Theme;
        public bool MainLauncher;
        public LaunchMode LaunchMode;
        public ScreenOrientation ScreenOrientation;
        public ConfigChanges ConfigurationChanges;
    }

    public class ApplicationAttribute : Attribute { }

    public class ServiceAttribute : Attribute
    {
        public bool Exported;
    }

    public class Application : Context
    {
        public Application() => Context = this;

        public static Context Context { get; private set; }

        public virtual void OnCreate() { }
    }

    public class Activity : Context
    {
        public Android.Views.View CurrentFocus { get; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnNewIntent(Intent intent) { }

        /// <summary>
        /// Always returns true without passing the event on, unlike Android, which sends it through
        /// the activity's window.
        /// </summary>
        public virtual bool DispatchTouchEvent(Android.Views.MotionEvent ev) => true;

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
    }

    public class Service : Context { }

    public class Notification
    {
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
    }

    public enum NotificationImportance { High = 4 }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { }

        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes) { }
    }

    public class NotificationManager
    {
        static readonly List<(int Id, Notification Notification)> statusBar = new();

        public static NotificationManager FromContext(Context context) => new();

        public void CreateNotificationChannel(NotificationChannel channel) { }

        public void Notify(int id, Notification notification)
        {
            lock (statusBar)
            {
                statusBar.RemoveAll(n => n.Id == id);
                statusBar.Add((id, notification));
            }
            Phone.Say($"shows notification {id}: {notification.Title}: {notification.Text}");
        }

        /// <summary>Takes the notification of that id (the latest when none is given) off the status bar, as a tap does; null if there is none.</summary>
        public static Notification Tap(int? id)
        {
            lock (statusBar)
            {
                var i = id == null ? statusBar.Count - 1 : statusBar.FindIndex(n => n.Id == id);
                if (i < 0)
                    return null;
                var tapped = statusBar[i].Notification;
                statusBar.RemoveAt(i);
                return tapped;
            }
        }
    }

    public enum PendingIntentFlags { UpdateCurrent = 0x8000000, Immutable = 0x4000000 }

    public class PendingIntent
    {
        public Intent Intent { get; private init; }

        /// <summary>
        /// The request code and flags are ignored and each call wraps its own intent, unlike
        /// Android, where a matching earlier pending intent is reused and UpdateCurrent refreshes
        /// its extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new() { Intent = intent };
    }
}
