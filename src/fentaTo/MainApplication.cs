/*
 * Android application class that hands MAUI startup to MauiProgram.CreateMauiApp.
 */
using Android.App;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using Microsoft.Maui.Storage;
using System;
using fentaTo.Platforms;

namespace fentaTo
{
    [Application]
    public class MainApplication : Microsoft.Maui.MauiApplication
    {
        /// <summary>
        /// The runtime creates this managed peer through the (IntPtr, JniHandleOwnership)
        /// constructor, so it must remain.
        /// </summary>
        public MainApplication(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
    }
}
