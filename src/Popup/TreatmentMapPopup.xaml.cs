/*
 * Lets the user pick a location on a map in a popup and returns its latitude and longitude to a
 * callback. A draggable pin starts at the coordinates stored in CommanDetails. The Data tuple
 * holds the current choice and is replaced after a drag ends or when the device location is
 * fetched. Save passes Data's two values to the callback without closing the popup; Cancel closes
 * it.
 */
using System;
using Maui.GoogleMaps;
using Microsoft.Maui.Devices;
using Mopups.Pages;
using Mopups.Services;
using fentaTo.MapPin;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;

namespace rentaLix.Popup;

public partial class TreatmentMapPopup : PopupPage
{
    public TreatmentMapPopup(Action<double,double> action)
    {
        InitializeComponent();
        _action = action;

        pin.Type = PinType.Place;
        pin.Label = "Location";
        pin.IsDraggable = true;
        pin.Icon = BitmapDescriptorFactory.FromView(()=> new PinView("pin.png", 30, 30));
        // A null stored coordinate converts to 0 here.
        pin.Position = new Position(Convert.ToDouble(CommanDetails.Latitude), Convert.ToDouble(CommanDetails.Longitude)); 
        map.Pins.Add(pin);
        map.MoveToRegion(MapSpan.FromCenterAndRadius(pin.Position, Distance.FromMeters(500)), true);


        // Data starts at the same coordinates as the pin, so Save works even if the user moves
        // nothing.
        Data = new Tuple<double, double>(Convert.ToDouble(CommanDetails.Latitude), Convert.ToDouble(CommanDetails.Longitude));
    }
    private Action<double, double> _action;
    private Tuple<double, double> Data;
    Pin pin = new Pin();
    private async void Save_Clicked(object sender, EventArgs e)
    {
        if (Data?.Item1 == null || Data?.Item2 == null)
        {
            await MopupService.Instance.PushAsync(new AlertPop_Up(fentaTo.AppResource.AppResources.Alert, fentaTo.AppResource.AppResources.PleaseprovideLocation));
            return;
        }
        _action.Invoke(Data.Item1, Data.Item2);
    }
    private async void Cancel_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }
    private async void Button_Clicked(object sender, EventArgs e)
    {
        Loader.IsVisible = true;
        var location = await CommanHelper.GetLocationService(false);
        Loader.IsVisible = false;
        // A null location leaves the pin, the map view and Data unchanged; the loader is already
        // hidden by then.
        if (location == null)
            return;
        // The same Pin object is removed and added back at the new position, and the map is
        // recentred on it with a 500 metre radius.
        map.Pins.Clear();
        pin.Position = new Position(Convert.ToDouble(location.Item1), Convert.ToDouble(location.Item2));
        map.Pins.Add(pin);
        map.MoveToRegion(MapSpan.FromCenterAndRadius(pin.Position, Distance.FromMeters(500)), true);
        Data = new Tuple<double, double>(Convert.ToDouble(location.Item1), Convert.ToDouble(location.Item2));
    }

    private void map_PinDragEnd(object sender, PinDragEventArgs e)
    {
        Vibration.Vibrate(TimeSpan.FromSeconds(0.2));
        // Only the end of a drag updates Data, so Save returns the pin's final resting position.
        Data = new Tuple<double, double>(e.Pin.Position.Latitude, e.Pin.Position.Longitude);
    }
    private void map_PinDragStart(object sender, PinDragEventArgs e)
    {
        Vibration.Vibrate(TimeSpan.FromSeconds(0.2));
    }
}
