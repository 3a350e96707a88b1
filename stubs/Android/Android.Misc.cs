// Stand-in for the rest of Android that the app's Android files use: Android.OS, Provider (the
// phone's location is on, its Android id is fixed), Runtime, Util, Views, Net, Graphics, Media
// (the recorder writes a small AMR file on Stop), plus Widget and Locations, which are only imported.
using Android.Content;
using Android.Content.Res;

namespace Android.OS
{
    public static class Build
    {
        public static string Serial => "unknown";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)34;
        }
    }

    public enum BuildVersionCodes { O = 26 }

    public class Bundle
    {
        internal readonly Dictionary<string, object> Values = new();

        public ICollection<string> KeySet() => Values.Keys;
    }

    public interface IBinder { }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ExtraAppPackage = "android.provider.extra.APP_PACKAGE";
        public const string ExtraChannelId = "android.provider.extra.CHANNEL_ID";

        public static class Secure
        {
            public const string AndroidId = "android_id";
            public const string LocationMode = "location_mode";

            /// <summary>
            /// Always the same Android id, and any other name gives null.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "5f3a9c0e7d21b486" : null;

            // 3 is high-accuracy location mode.
            public static int GetInt(ContentResolver resolver, string name) => name == LocationMode ? 3 : 0;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            // Writes to the .NET debug output rather than logcat and returns 0, unlike Android,
            // which returns the number of bytes written.
            System.Diagnostics.Debug.WriteLine(tag + ": " + msg);
            return 0;
        }
    }
}

namespace Android.Views
{
    public class MotionEvent { }

    public class View
    {
        public Android.OS.IBinder WindowToken { get; }

        public void ClearFocus() { }
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, int flags) => true;
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text) => this.text = text;

        public static Uri Parse(string uriString) => new(uriString);

        /// <summary>
        /// Joins the parts as given, unlike Android, which encodes the scheme-specific part and the
        /// fragment.
        /// </summary>
        public static Uri FromParts(string scheme, string ssp, string fragment) => new(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        public override string ToString() => text;
    }
}

namespace Android.Graphics
{
    public class Bitmap { }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id) => null;
    }
}

namespace Android.Media
{
    public class AudioAttributes
    {
        public class Builder
        {
            public Builder SetContentType(AudioContentType contentType) => this;
            public Builder SetUsage(AudioUsageKind usage) => this;
            public AudioAttributes Build() => new();
        }
    }

    public enum AudioContentType { Sonification = 4 }

    public enum AudioUsageKind { Notification = 5 }

    public enum AudioSource { Mic = 1 }

    public enum OutputFormat { ThreeGpp = 1 }

    public enum AudioEncoder { AmrNb = 1 }

    public class MediaRecorder
    {
        string path;

        public void SetAudioSource(AudioSource audioSource) { }
        public void SetOutputFormat(OutputFormat outputFormat) { }
        public void SetAudioEncoder(AudioEncoder audioEncoder) { }
        public void SetOutputFile(string path) => this.path = path;
        public void Prepare() { }
        public void Start() { }
        /// <summary>
        /// Writes only a short file header instead of recorded audio. The output path must be set
        /// first, or the write throws.
        /// </summary>
        public void Stop() => File.WriteAllText(path, "#!AMR\n");
        public void Release() { }
    }
}

namespace Android.Widget
{
    public class Toast { }
}

namespace Android.Locations
{
    public class LocationManager { }
}
