/*
 * Shows map points from the bound view model as pins with custom icons on a styled Google map,
 * centred on the first point. Two buttons switch between street and hybrid map types. The map
 * style JSON is read from embedded resources according to the app theme. The page's list asks for
 * further pages as scrolling nears its end, and open popups are closed on back or when the page is
 * left.
 */
using Maui.GoogleMaps;
using Mopups.Services;
using System.Reflection;
using fentaTo.AppResource;
using fentaTo.MapPin;
using rentaLix.Model;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class RecordTreatmentMap : ContentPage
{
    public RecordTreatmentMapViewModel Model { get; private set; }
    public RecordTreatmentMap()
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

        // The button for the active map type is gold and the other is gray; Street is the starting
        // type, which matches BtnStreet_Clicked.
        BtnHybrid.BackgroundColor = Colors.Gray;
        BtnStreet.BackgroundColor = Color.FromArgb("#d9a340");
    }

    void AddMapStyle()
    {
        var assembly = typeof(MapPage).GetTypeInfo().Assembly;
        string styleFile;
        // The Light theme loads the day style; any other UserAppTheme value, Unspecified included,
        // loads the night style.
        using (var reader = new StreamReader(App.Current.UserAppTheme == AppTheme.Light ? assembly.GetManifestResourceStream("fentaTo.MapJosn.json") : assembly.GetManifestResourceStream("fentaTo.MapNight.json")))
        {
            styleFile = reader.ReadToEnd();
        }
        map.MapStyle = MapStyle.FromJson(styleFile);
    }
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        Model = this.BindingContext as RecordTreatmentMapViewModel;
        var pins= await Model.GetMapPoints();
        if (pins != null && pins.Count > 0)
        {
            // Centres on the first returned point only, with a 5 km radius, and adds the pins
            // afterwards.
            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Maui.GoogleMaps.Position((double)pins[0]?.Lat!, (double)pins[0]?.Lng!), Distance.FromKilometers(5)), true);
            AddPin(pins);
        }
    }
    void AddPin(List<MapPointModel> Pins)
    {
        try
        {
            // An exception from any item ends the loop in the catch below, so the items after it
            // get no pin.
            foreach (var item in Pins)
            {
                Pin pin = new Pin();
                pin.Type = PinType.Place;
                pin.Label = item.Title;
                // Each pin's icon is drawn from a 15 by 15 PinView built from the item's IconPro.
                pin.Icon = BitmapDescriptorFactory.FromView(() =>
                {
                    return new PinView(item.IconPro, 15, 15);
                });
                pin.Position = new Position(Convert.ToDouble(item?.Lat), Convert.ToDouble(item?.Lng));
                pin.Label = AppResources.Apiary + " : " + item.TitlePro;
                pin.Address = item.Description;
                pin.Tag = item;
                map.Pins.Add(pin);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    private void BtnStreet_Clicked(object sender, EventArgs e)
    {
        map.MapType = MapType.Street;
        BtnStreet.BackgroundColor = Color.FromArgb("#d9a340");
        BtnHybrid.BackgroundColor = Colors.Gray;
    }

    private void BtnHybrid_Clicked(object sender, EventArgs e)
    {
        map.MapType = MapType.Hybrid;

        BtnStreet.BackgroundColor = Colors.Gray;
        BtnHybrid.BackgroundColor = Color.FromArgb("#d9a340");
    }

    private void map_InfoWindowClicked(object sender, Maui.GoogleMaps.InfoWindowClickedEventArgs e)
    {
    }

    private void list_Scrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        try
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Matches when the last visible index is within three of TotalCount; for example,
                // TotalCount 20 fires for indexes 17 to 20. Raising TotalCount by 20 first moves
                // that window to 37–40, so later scroll events near the old end don't ask for the
                // same page again. With a null Model every comparison is false.
                if (e.LastVisibleItemIndex == Model?.TotalCount || e.LastVisibleItemIndex == Model?.TotalCount - 1 || e.LastVisibleItemIndex == Model?.TotalCount - 2 || e.LastVisibleItemIndex == Model?.TotalCount - 3)
                {
                    Model.TotalCount += 20;
                    Model.PageIndex += 1;
                    Model.GetApries();
                }
            });
        }
        catch (Exception)
        {

        }
    }

    protected override bool OnBackButtonPressed()
    {
        // With any popup open, back closes all of them and returns true so the page stays; a null
        // stack gives a null count, which fails the test, so default back handling runs.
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
