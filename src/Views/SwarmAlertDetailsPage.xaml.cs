/*
 * Shows one swarm alert's details, loaded through the bound view model, and its location on a
 * styled Google map. The data is loaded only on the first appearance, because Model stays set
 * afterwards. A location of 0,0 hides the map; any other location gets a pin and a close zoom.
 * Open popups are closed on back or when the page is left.
 */
using Maui.GoogleMaps;
using Mopups.Services;
using System.Reflection;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class SwarmAlertDetailsPage : ContentPage
{
    public SwarmAlertDetailViewModel Model { get; private set; }
    public SwarmAlertDetailsPage()
    {
        InitializeComponent();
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
    void AddMapStyle()
    {
        var assembly = typeof(SwarmAlertDetailsPage).GetTypeInfo().Assembly;
        string styleFile;
        // The Light theme picks the day style; every other theme value picks the night style.
        using (var reader = new StreamReader(App.Current.UserAppTheme == AppTheme.Light ? assembly.GetManifestResourceStream("fentaTo.MapJosn.json") : assembly.GetManifestResourceStream("fentaTo.MapNight.json")))
        {
            styleFile = reader.ReadToEnd();
        }
        map.MapStyle = MapStyle.FromJson(styleFile);
    }
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Model is null only before the first appearance, so coming back to the page doesn't
        // reload the data or add a second pin.
        if (Model == null)
        {
            Model = this.BindingContext as SwarmAlertDetailViewModel;
            await Model.GetData();
            if (Model.AlertDetail != null)
            {
                // Both coordinates at exactly zero are taken as no location, so the map grid is
                // hidden.
                if (Model.AlertDetail.Latitude == 0 && Model.AlertDetail.Longitude == 0)
                {
                    MapGrid.IsVisible = false;
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        MapGrid.IsVisible = true;
                        map.Pins.Add(new Pin() { Label = "My Location", Position = new Position((double)Model.AlertDetail.Latitude, (double)Model.AlertDetail.Longitude) });
                        // A 0.5 km radius around the alert's point keeps the view close to the
                        // pin.
                        map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position((double)Model.AlertDetail.Latitude, (double)Model.AlertDetail.Longitude), Distance.FromKilometers(0.5)), true);
                    });
                }
            }            
        }
    }
    protected override bool OnBackButtonPressed()
    {
        // A null popup stack gives a null count, which is not greater than zero, so default back
        // handling runs.
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
    protected override void OnDisappearing()
    {
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
        }
        base.OnDisappearing();
    }
}
