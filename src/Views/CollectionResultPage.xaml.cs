/*
 * Shows a map for the record that CollectionResultViewModel loads. The constructor styles the map
 * and turns on its controls. OnAppearing loads the data once and, when the record has a non-zero
 * position, pins that point and centres the map on it. A back press or leaving the page first
 * closes any open Mopups popups.
 */
#region Using directives

using System.Reflection;
using Maui.GoogleMaps;
using fentaTo;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;
using Microsoft.Maui.Devices;

#endregion

namespace rentaLix.Views
{
    public partial class CollectionResultPage : ContentPage
    {
        public CollectionResultPage()
        {
            InitializeComponent();
            // Applies the theme-based style once, while the page is built, so a later theme change
            // is not picked up by this page.
            AddMapStyle();
            map.UiSettings.MyLocationButtonEnabled = true;
            map.UiSettings.ZoomGesturesEnabled = true;
            map.UiSettings.ZoomControlsEnabled = true;
            map.UiSettings.CompassEnabled = true;
            map.UiSettings.IndoorLevelPickerEnabled = true;

            map.UiSettings.MapToolbarEnabled = true;
            map.UiSettings.RotateGesturesEnabled = true;
            map.UiSettings.ScrollGesturesEnabled = true;
            map.UiSettings.TiltGesturesEnabled = true;
            map.MapType = MapType.Street;
        }
        private void AddMapStyle()
        {
            var Assembly = typeof(CollectionResultPage).GetTypeInfo().Assembly;
            string styleFile;
            // Any UserAppTheme other than Light, including Unspecified, loads the night style.
            // Only an explicit Light choice loads the other resource.
            if (Application.Current.UserAppTheme != AppTheme.Light)
            {
                Stream stream = Assembly.GetManifestResourceStream("fentaTo.MapNight.json");
                using (var reader = new System.IO.StreamReader(stream))
                {

                    styleFile = reader.ReadToEnd();
                }
            }
            else
            {
                Stream stream = Assembly.GetManifestResourceStream("fentaTo.MapJosn.json");
                using (var reader = new System.IO.StreamReader(stream))
                {

                    styleFile = reader.ReadToEnd();
                }
            }

            map.MapStyle = MapStyle.FromJson(styleFile);
        }
        public CollectionResultViewModel Model { get; private set; }
        protected async override void OnAppearing()
        {
            try
            {
                // Model stays set after the first appearance, so the data is fetched and the pin
                // added only once per page instance, even when the page appears again after
                // navigation.
                if (Model == null)
                {
                    this.Model = BindingContext as CollectionResultViewModel;

                    await Model.GetData();

                    if (Model.obj != null)
                    {
                        // A position of exactly 0 in both coordinates counts as no location and
                        // hides the map. A record at 12.5, 0.0 still shows it.
                        if (Model.obj.Latitude == 0.0m && Model.obj.Longitude == 0.0m)
                        {
                            MapGrid.IsVisible = false;
                        }
                        else
                        {
                            // The map changes are posted to the main thread. The decimal
                            // coordinates are converted to double because Position takes doubles.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                MapGrid.IsVisible = true;

                                map.Pins.Add(new Pin
                                {
                                    Label = "My Location",
                                    Position = new Position(Decimal.ToDouble(Model.obj.Latitude), Decimal.ToDouble(Model.obj.Longitude))

                                });
                                // Centres the map on the same point as the pin, with a 0.5 km
                                // radius and animation.
                                map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Decimal.ToDouble(Model.obj.Latitude), Decimal.ToDouble(Model.obj.Longitude)), Distance.FromKilometers(0.5)), true);
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Return if there is a popup pushed
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
                // Returning true consumes the back press, so only the popups close and the page
                // stays open.
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
        protected override void OnDisappearing()
        {
            // Closes any popups opened over this page before it goes away.
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }
    }
}
