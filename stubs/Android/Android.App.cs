// Stand-in for Android's Android.App types (activity, application, service, notifications) that
// the app's Android files use. Notify prints what the phone would show.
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
        public static NotificationManager FromContext(Context context) => new();

        public void CreateNotificationChannel(NotificationChannel channel) { }

        public void Notify(int id, Notification notification) => Phone.Say($"shows notification {id}: {notification.Title}: {notification.Text}");
    }

    public enum PendingIntentFlags { Immutable = 0x4000000 }

    public class PendingIntent
    {
        public Intent Intent { get; private init; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new() { Intent = intent };
    }
}

namespace Android.App.Assist
{
    public class AssistStructure { }
}
