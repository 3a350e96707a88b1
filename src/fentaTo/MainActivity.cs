/*
 * Android launcher activity for the MAUI app. OnCreate stores a device identifier under the
 * "SerialNumber" preference, falling back to the Android ID when Build.Serial is blank or a
 * placeholder, and publishes itself through the static Instance that LocationPopup uses. Each
 * touch first drops keyboard focus, and new intents with alert or mail keys are relayed through
 * the messenger. DisplayLocationSettingsRequest asks Google Play services whether location
 * settings fit a high-accuracy request, then resolves a mismatch with a dialog or the settings
 * page.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using Android.Widget;
using AndroidX.Core.App;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Storage;
using System;
using rentaLix.ViewModels;
using fentaTo.Platforms;
using Resource = fentaTo.Resource;

namespace fentaTo
{
    /// <summary>
    /// SingleTop sends a launch intent for an instance already on top to OnNewIntent instead of
    /// starting a new one. The listed configuration changes are handled in place, so rotation or
    /// density changes do not recreate the activity or rerun OnCreate.
    /// </summary>
    [Activity(
            Theme = "@style/Maui.SplashTheme",
            MainLauncher = true,
            LaunchMode = LaunchMode.SingleTop,
            ScreenOrientation = ScreenOrientation.Portrait,
            ConfigurationChanges = ConfigChanges.ScreenSize |
                                   ConfigChanges.Orientation |
                                   ConfigChanges.UiMode |
                                   ConfigChanges.ScreenLayout |
                                   ConfigChanges.SmallestScreenSize |
                                   ConfigChanges.Density)]
    public class MainActivity : Microsoft.Maui.MauiAppCompatActivity
    {
        /// <summary>
        /// Null until OnCreate has run; LocationPopup reads it to reach the content resolver and
        /// the location dialog.
        /// </summary>
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            // Get serial number of device
            var serial = Build.Serial;

            Instance = this;

            // Work-around if serial is unknown
            if (string.IsNullOrWhiteSpace(serial) || serial == "unknown" || serial == "0" || serial == "unknown")
            {
                // If reading the Android ID throws, the exception is dropped and serial keeps the
                // value Build.Serial gave.
                try
                {
                    serial = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                }
                catch (Exception)
                {
                }
            }
            Preferences.Set("SerialNumber", serial);
            Instance = this;

            Acr.UserDialogs.UserDialogs.Init(this);
        }

        /// <summary>
        /// After focus is cleared the touch is still passed to base, so the tapped view receives it
        /// as usual.
        /// </summary>
        public override bool DispatchTouchEvent(Android.Views.MotionEvent ev)
        {
            if (CurrentFocus != null)
            {
                var imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
                CurrentFocus.ClearFocus();
            }

            return base.DispatchTouchEvent(ev);
        }



        /// <summary>
        /// One MyMessage is sent per matching key, so extras holding both AlertID and MailID send
        /// two; the message carries the fixed text "He", not the key's value.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            if (intent.Extras != null)
            {
                foreach (string key in intent.Extras.KeySet())
                {
                    if (key == "AlertID" || key == "MailID")
                    {
                        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new MyMessage("He"));
                    }
                }
            }

        }
        internal static readonly int NotificationID = 101;

        /// <summary>
        /// Request code passed with the resolution dialog so its result can be told apart from
        /// other activity results.
        /// </summary>
        public const int REQUEST_CHECK_SETTINGS = 1;

        [Obsolete]
        public void DisplayLocationSettingsRequest()
        {
            GoogleApiClient googleApiClient = new GoogleApiClient.Builder(this)
                                                                .AddApi(LocationServices.API).Build();

            googleApiClient.Connect();

            LocationRequest locationRequest = LocationRequest.Create();
            // 100 is LocationRequest's high-accuracy priority; intervals are in milliseconds, so
            // updates come every 10 s and no faster than every 5 s.
            locationRequest.SetPriority(100);
            locationRequest.SetInterval(10000);
            locationRequest.SetFastestInterval(5000);
            LocationSettingsRequest.Builder builder = new LocationSettingsRequest.Builder().AddLocationRequest(locationRequest);

          

            builder.SetAlwaysShow(true); //this is the key ingredient to show dialog always when GPS is off

            LocationServices.SettingsApi.CheckLocationSettings(googleApiClient, builder.Build()).SetResultCallback((LocationSettingsResult result) =>
            {
                // The client made for this one request is done once its answer is in.
                googleApiClient.Disconnect();
                switch (result.Status.StatusCode)
                {
                    case LocationSettingsStatusCodes.Success:
                        break;
                    case LocationSettingsStatusCodes.ResolutionRequired:
                        try
                        {
                            // Show the dialog by calling startResolutionForResult().
                            result.Status.StartResolutionForResult(this, REQUEST_CHECK_SETTINGS);
                        }
                        catch (IntentSender.SendIntentException e)
                        {     }
                        break;
                    default:
                         // Codes other than success or resolvable, such as settings a dialog
                         // cannot change, open the system location settings screen; the action
                         // string is the one behind Settings.ActionLocationSourceSettings.
                         StartActivity(new Intent("android.settings.LOCATION_SOURCE_SETTINGS"));

                        break;
                        
                }
          
            });
           
        }
    }
}
