// Stand-in for the phone itself, as MAUI's Essentials see it: installs the device services below
// through Essentials' internal SetDefault/SetCurrent, grants permissions, holds the network
// switch, and prints as one line what the phone would open or show.
using System.Reflection;
using HarmonyLib;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace Stubs
{
    public static class Phone
    {
        /// <summary>The phone's connection: off makes Connectivity report no network. NETWORK=off starts the phone without.</summary>
        public static bool NetworkOn { get; set; } = Environment.GetEnvironmentVariable("NETWORK") != "off";

        internal static Assembly App { get; set; } = Assembly.GetEntryAssembly();

        internal static string PackageName => App?.GetName().Name;

        internal static void Say(string what) => Console.WriteLine("[phone] " + what);
    }

    static class Essentials
    {
        static bool permissionsPatched;

        internal static void Install(Assembly app)
        {
            Phone.App = app;
            var data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            // As on Android, the documents folder is the app's own data folder.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", data);
            Set(typeof(Preferences), new FilePreferences(Path.Combine(data, "preferences.json")));
            Set(typeof(SecureStorage), new KeystoreSecureStorage(Path.Combine(data, "securestorage.json")));
            Set(typeof(AppInfo), new PhoneAppInfo());
            Set(typeof(DeviceInfo), new PhoneDeviceInfo());
            Set(typeof(Connectivity), new PhoneConnectivity());
            Set(typeof(Geolocation), new PhoneGeolocation());
            Set(typeof(Geocoding), new PhoneGeocoding());
            Set(typeof(Compass), new PhoneCompass());
            Set(typeof(Launcher), new PhoneLauncher());
            Set(typeof(Browser), new PhoneBrowser());
            Set(typeof(Map), new PhoneMap());
            Set(typeof(PhoneDialer), new PhoneDialerStandIn());
            Set(typeof(Share), new PhoneShare());
            Set(typeof(Vibration), new PhoneVibration());
            DependencyService.RegisterSingleton<Microsoft.Maui.Controls.Internals.IFontNamedSizeService>(new PhoneFontSizes());
            if (permissionsPatched)
                return;
            var harmony = new Harmony("stubs.phone.permissions");
            var grant = new HarmonyMethod(typeof(Essentials).GetMethod(nameof(Grant), BindingFlags.Static | BindingFlags.NonPublic));
            // Grant is a Harmony prefix: it sets the result to Granted and returns false, so the
            // real BasePlatformPermission check and request never run. Every permission reads as
            // granted here, whereas MAUI on a device asks the platform and the user may deny.
            harmony.Patch(typeof(Permissions.BasePlatformPermission).GetMethod(nameof(Permissions.BasePlatformPermission.CheckStatusAsync)), prefix: grant);
            harmony.Patch(typeof(Permissions.BasePlatformPermission).GetMethod(nameof(Permissions.BasePlatformPermission.RequestAsync)), prefix: grant);
            permissionsPatched = true;
        }

        static void Set(Type essential, object implementation) =>
            essential.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.Name is "SetDefault" or "SetCurrent")
                .Invoke(null, new[] { implementation });

        static bool Grant(ref Task<PermissionStatus> __result)
        {
            __result = Task.FromResult(PermissionStatus.Granted);
            return false;
        }
    }
}
