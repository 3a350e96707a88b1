/*
 * Shows apiary locations as pins on a themed map. Each time the page appears, location permission
 * is checked. If it is granted, the map style and controls are set, the view model is taken from
 * BindingContext and asked for apiaries and map points, those points are drawn, and the page
 * subscribes to messages that replace all pins. If permission is refused, a popup is shown that
 * can open the app settings. Tapping a pin's info window passes that point's title to the view
 * model's MapTapCommand, and open popups are closed on back press or when the page leaves.
 */
using System.Reflection;
using CommunityToolkit.Mvvm.Messaging;
using Maui.GoogleMaps;
using Mopups.Services;
using fentaTo.AppResource;
using fentaTo.ViewModels;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class ApiaryMapPage : ContentPage
    {
        /// <summary>
        /// Set only when permission is granted, so Map_InfoWindowClicked depends on that path
        /// having run.
        /// </summary>
        public ApiaryMapPageViewModel Model { get; private set; }
		public ApiaryMapPage()
		{
			InitializeComponent();
            // Subscribed once in the constructor, so repeated appearances do not add this handler
            // again.
            map.InfoWindowClicked += Map_InfoWindowClicked;


        }
        protected override void OnAppearing()
        {
            CheckPermission();
        }
        protected async void CheckPermission()
        {
            try
            {
                // When permission is not granted the user is sent to the settings; exceptions are
                // swallowed and leave the map empty.
                var status = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.LocationWhenInUse());
                if (status == PermissionStatus.Granted)
                {
                    AddMapStyle();
                    Model = BindingContext as ApiaryMapPageViewModel;
                    Model.GetApries();
                    List<MapPointModel> Pins = await Model.GetMapPoints();
                    // Later pin lists arrive by message; each replaces all current pins. The
                    // registration of an earlier appearance is dropped first, as registering the
                    // same recipient twice throws.
                    WeakReferenceMessenger.Default.Unregister<ApiaryMapWeakRef>(this);
                    WeakReferenceMessenger.Default.Register<ApiaryMapWeakRef>(this, (recipient, message) =>
                    {
                        // The received points are copied into a new list that replaces the local
                        // Pins captured by this lambda.
                        Pins = new List<MapPointModel>(message.mapPoint);
                        map.Pins.Clear();
                        if (Pins!=null && Pins.Count>0)
                        {
                            // The camera is centred on the first point with a 5 km radius and
                            // animated; for example, a first point at 10, 20 gives a 10 km wide
                            // view around 10, 20.
                            map.MoveToRegion(MapSpan.FromCenterAndRadius(
                               new Position((double)Pins[0]?.Lat, (double)Pins[0]?.Lng),
                               Distance.FromKilometers(5))
                        , true);
                            foreach (var item in Pins)
                            {
                                Pin pin = new Pin
                                {
                                    Type = PinType.Place,
                                    Icon = BitmapDescriptorFactory.FromView(() =>
                                    {

                                        // Each marker is drawn from a 30 by 30 view built from the
                                        // point's lowercased IconPro.
                                        return new fentaTo.MapPin.PinView(item.IconPro?.ToLower(),30,30);
                                    }),
                                    Position = new Position(Convert.ToDouble(item?.Lat), Convert.ToDouble(item?.Lng)),
                                    Label = $"{AppResources.Apiary} : {item.TitlePro}",
                                    Address = item.Description,
                                    Tag = item,
                                };
                                map.Pins.Add(pin);

                            }

                        }
                    });
                    // Initial pins from the view model are drawn the same way as pins from later
                    // messages, in place of those the message drew on a later appearance.
                    if (Pins!=null && Pins.Count>0 )
                    {
                        map.Pins.Clear();
                        map.MoveToRegion(MapSpan.FromCenterAndRadius(
                            new Position((double)Pins[0]?.Lat, (double)Pins[0]?.Lng),
                            Distance.FromKilometers(5))
                     , true);
                        foreach (var item in Pins)
                        {
                            Pin pin = new Pin
                            {
                                Type = PinType.Place,
                                Icon = BitmapDescriptorFactory.FromView(() =>
                                {

                                    return new fentaTo.MapPin.PinView(item.IconPro?.ToLower(), 30, 30);
                                }),
                                Position = new Position(Convert.ToDouble(item?.Lat), Convert.ToDouble(item?.Lng)),
                                Label = $"{AppResources.Apiary} : {item.TitlePro}",
                                Address = item.Description,
                                Tag = item,
                            };
                            map.Pins.Add(pin);

                        }
                    }
                }
                else
                {
                    // The popup's action opens this app's system settings page, where location
                    // access can be granted.
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () => AppInfo.ShowSettingsUI()));
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Applies a map style from an embedded JSON resource: the light resource when UserAppTheme
        /// is Light, otherwise the night one, so Dark and Unspecified both get the night style. It
        /// then turns on every gesture and control, selects street tiles, and highlights the street
        /// button. If a resource is missing, the StreamReader constructor throws on the null
        /// stream, and the catch also skips all the UI settings that follow.
        /// </summary>
        private void AddMapStyle()
        {
            try
            {
                var assembly = typeof(ApiaryMapPage).GetTypeInfo().Assembly;
                string data;
                using (var reader = new System.IO.StreamReader(Application.Current.UserAppTheme == AppTheme.Light?
                    assembly.GetManifestResourceStream("fentaTo.MapJosn.json") :
                    assembly.GetManifestResourceStream("fentaTo.MapNight.json")))
                {
                     data = reader.ReadToEnd();
                }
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
                BtnHybrid.BackgroundColor = Colors.Gray;
                BtnStreet.BackgroundColor = Color.FromArgb("#d9a340");
               map.MapStyle = MapStyle.FromJson(data);
            }
            catch (Exception)
            {
            }
           
        }

        /// <summary>
        /// Tag holds the MapPointModel set when the pin was built; only its TitlePro is passed to
        /// the command.
        /// </summary>
        private void Map_InfoWindowClicked(object sender, InfoWindowClickedEventArgs e)
        {
            var mapPoint = e.Pin.Tag as MapPointModel;
            Model.MapTapCommand.Execute(mapPoint.TitlePro);
        }

        /// <summary>
        /// Switches the map to street tiles and sets both toggle buttons grey.
        /// </summary>
        private void BtnStreet_Clicked(object sender, EventArgs e)
        {
            map.MapType = MapType.Street;
            BtnStreet.BackgroundColor = Colors.Gray;
            BtnHybrid.BackgroundColor = Colors.Gray;
        }

        /// <summary>
        /// Switches to hybrid tiles and marks the hybrid button with the accent colour.
        /// </summary>
        private void BtnHybrid_Clicked(object sender, EventArgs e)
        {
            map.MapType = MapType.Hybrid;
            BtnStreet.BackgroundColor = Colors.Gray;
            BtnHybrid.BackgroundColor = Color.FromArgb("#d9a340");
        }
        /// <summary>
        /// With popups open, back closes them and is consumed; otherwise the default back handling
        /// runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (MopupService.Instance.PopupStack?.Count > 0)
            {
                MopupService.Instance.PopAllAsync(true);
                return true;

            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
        /// <summary>
        /// Closes any open popups before the page leaves.
        /// </summary>
        protected override void OnDisappearing()
        {
            if (MopupService.Instance.PopupStack?.Count > 0)
            {
                MopupService.Instance.PopAllAsync(true);
            }
            base.OnDisappearing();
        }



    }
