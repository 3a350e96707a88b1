/*
 * Android side of ILocationPopUp. It reads the raw location mode, opens the system location or
 * notification settings pages, reports whether notifications are enabled, and routes the location
 * dialog request to MainActivity. Two members go through MainActivity.Instance, so they need the
 * activity to have been created.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Provider;
using AndroidX.Core.App;
using rentaLix.DependencyServices;

namespace fentaTo.Platforms
{
    public class LocationPopup : ILocationPopUp
    {
        public int ChackLocationStatus()
        {
            // Returns Android's raw location mode integer, where 0 means location is off.
            var value = Settings.Secure.GetInt(MainActivity.Instance.ContentResolver, Settings.Secure.LocationMode);

            return value;
        }
        public void ChangeLocationAccuarcy()
        {
            Context context = Android.App.Application.Context;
            // Go The Location Setting Page
            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            // NewTask is needed because the activity is started from the application context, not
            // from an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }

        public void ChangePushStatus()
        {
            Context context = Android.App.Application.Context;
            // The per-app notification settings screen exists from Android 8.0 (API 26); older
            // versions fall back to the app details page for this package.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
            {
                // Go to notification settings
                Intent intent = new Intent(Settings.ActionAppNotificationSettings);
                intent.PutExtra(Settings.ExtraAppPackage, context.PackageName);
                intent.PutExtra(Settings.ExtraChannelId, context.ApplicationInfo.Uid);
                intent.AddFlags(ActivityFlags.NewTask);
                context.StartActivity(intent);
            }
            else
            {
                Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                intent.AddFlags(ActivityFlags.NewTask);
                intent.SetData(Android.Net.Uri.FromParts("package", context.PackageName, null));
                context.StartActivity(intent);
            }
        }
        public bool CheckPushStatus()
        {
            return NotificationManagerCompat.From(Android.App.Application.Context).AreNotificationsEnabled();
        }
        /// <summary>
        /// Explicit interface implementation, so it can only be called through an ILocationPopUp
        /// reference.
        /// </summary>
        void ILocationPopUp.LocationPopup()
        {
           
                MainActivity.Instance.DisplayLocationSettingsRequest();
           
        }
    }
}
