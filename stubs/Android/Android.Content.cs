// Stand-in for Android's Android.Content types: the context (system services, resources,
// settings), intents and the manifest attributes. StartActivity prints what the phone would open.
using Android.App;
using Android.Content.Res;
using Android.OS;
using Stubs;

namespace Android.Content
{
    public class Context
    {
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";

        public Resources Resources { get; } = new();
        public string PackageName => Phone.PackageName;
        public ContentResolver ContentResolver { get; } = new();
        public ApplicationInfo ApplicationInfo { get; } = new() { Uid = 10100 };

        /// <summary>
        /// Only the notification and input-method services exist here, and any other name gives
        /// null.
        /// </summary>
        public object GetSystemService(string name) => name switch
        {
            NotificationService => new NotificationManager(),
            InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            _ => null
        };

        public void StartActivity(Intent intent) => Phone.Say("opens " + intent);
    }

    public class ContentResolver { }

    public class ApplicationInfo
    {
        public int Uid { get; init; }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, SingleTop = 0x20000000, ClearTop = 0x4000000 }

    public class Intent
    {
        public Intent(string action) => Action = action;

        public Intent(Context context, Type type) => Component = type;

        public string Action { get; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }
        public Bundle Extras { get; private set; }

        /// <summary>
        /// Returns the intent without storing the flags, unlike Android, which adds them to the
        /// intent.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        Intent Put(string name, object value)
        {
            (Extras ??= new()).Values[name] = value;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        /// <summary>
        /// Prints the action, else the component's type name, then the data, rather than Android's
        /// bracketed Intent format.
        /// </summary>
        public override string ToString() => (Action ?? Component?.FullName) + (Data == null ? "" : " " + Data);
    }

    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
    }

    public class IntentSender
    {
        public class SendIntentException : Exception { }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800, Density = 0x1000 }

    public enum LaunchMode { Multiple, SingleTop }

    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Resources
    {
        // The phone holds none of the app's drawables or raw files, so every lookup finds none.
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
    }
}
