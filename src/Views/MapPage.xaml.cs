using System.Reflection;
using Maui.GoogleMaps;
using rentaLix.ViewModels;
using rentaLix.Helpers;
using fentaTo.AppResource;
using fentaTo.MapPin;

#if ANDROID
using rentaLix.DependencyServices;
#endif

namespace rentaLix.Views
{

    public partial class MapPage
    {
        public MapPageViewModel Model { get; private set; }
        public MapPage()
        {
            InitializeComponent();
            if (CommanDetails.UserRole == ServiceConfiguration.UserRole.NonBeeKeeper
                || CommanDetails.UserRole == ServiceConfiguration.UserRole.ProfessionalBeeKeeper
                || CommanDetails.UserRole == ServiceConfiguration.UserRole.ByStander)
            {
                lblName.IsVisible = true;
            }
            else
            {
                lblName.IsVisible = false;
            }
                
            map.InfoWindowClicked += Map_InfoWindowClicked;
         
           
        }

        protected override void OnAppearing()
        {
            if (CommanDetails.UserRole == ServiceConfiguration.UserRole.ByStander)
            {
                map.MyLocationEnabled = false;
                BtnRefresh.IsVisible = true;

            }
            GetPermissionAsync();
        }
        public async void GetPermissionAsync()
        {
            try
            {
                if (await rentaLix.Helpers.CommanHelper.CheckAndRequestPermissionAsync(new Permissions.LocationWhenInUse()) == PermissionStatus.Granted)
                {
                    AddMapStyle();
                    Model = BindingContext as MapPageViewModel;
                    var result = await Model.GetMapPoints(Model.Treatment.Value);
                    if (result!=null&& result.Count>0)
                    {
                        if (Model.Treatment == 0)
                        {
                            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position((double)result[0]?.Lat, (double)result[0]?.Lng), Distance.FromKilometers(5)));
                        }
                        foreach (var item in result)
                        {
                            if ((item.TreatmentID == 0 && item.CalculateLatitude != null && item.CalculateLatitude != 0 && item.CalculateLongitude != null && item.CalculateLongitude != 0))
                            {
                                Polyline line = new Polyline();
                                line.StrokeColor = Microsoft.Maui.Graphics.Colors.Red;
                                line.StrokeWidth = 4;
                                line.Positions.Add(new Position((double)item.Lat, (double)item.Lng));
                                line.Positions.Add(new Position((double)item.CalculateLatitude, (double)item.CalculateLongitude));
                                
                                map.Polylines.Add(line);
                                Pin pin = new Pin
                                {
                                    Type = PinType.Place,
                                    Position = new Position((double)item.CalculateLatitude, (double)item.CalculateLongitude),
                                    Label = AppResources.Location,
                                    Icon = Maui.GoogleMaps.BitmapDescriptorFactory.FromView(() =>
                                          {
                                              return new PinView("arrow.png",30,30);
                                          }),
                                    Rotation = item.CompassDegree != null ? float.Parse(item.CompassDegree) : 20
                                };

                                map.Pins.Add(pin);
                            }
                            else if (CommanDetails.UserRole == ServiceConfiguration.UserRole.ByStander)
                            {
                                Pin pin = new Pin
                                {
                                    Type = PinType.Place,
                                    Label = item.Title == null ? "" : item.Title,
                                    Position = new Position(Convert.ToDouble(item?.Lat), Convert.ToDouble(item?.Lng)),
                                };

                                map.Pins.Add(pin);
                            }
                           
                            
                            if (CommanDetails.UserRole == ServiceConfiguration.UserRole.ProfessionalBeeKeeper)
                            {

                                var pin = new Pin();
                                pin.Type = PinType.Place;
                                pin.Label = item.Title;
                                pin.Position = new Position(Convert.ToDouble(item?.Lat), Convert.ToDouble(item?.Lng));

                                
                                if(item.TreatmentID == 0)
                                {
                                    pin.Icon = Maui.GoogleMaps.BitmapDescriptorFactory.FromView(() =>
                                    {
                                        return new PinView(item.IconPro?.ToLower(),30,30);
                                    });
                                    pin.Label = "Apiary : " + item.TitlePro;
                                    pin.Address = item.Description;

                                    pin.Tag =0;
                                }
                                else
                                {

                                    if (Model.Treatment != 0)
                                    {
                                        map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position((double)item.Lat, (double)item.Lng), Distance.FromKilometers(2)));
                                    }

                                    pin.Icon = Maui.GoogleMaps.BitmapDescriptorFactory.FromView(() =>
                                    {
                                        return new PinView("red.png", 30, 30);
                                    });

                                    pin.Label =item.TreatmentName == null?AppResources.Treatment:item.TreatmentName;
                                    pin.Tag = item.TreatmentID;
                                    pin.Address = string.IsNullOrEmpty(item.Hectares) ? item.strTreatmentTime : item.strTreatmentTime + " / " + item.Hectares.Split('.')[0] + "ha";
                                }
                                map.Pins.Add(pin);

                            }
                            
                           
                            

                            if (CommanDetails.UserRole == ServiceConfiguration.UserRole.NonBeeKeeper)
                            {
                                Position position = new Position((double)item?.Lat, (double)item?.Lng);

                                Pin pin = new Pin
                                {
                                    Type = PinType.Place,
                                    Position = position,
                                    Icon = Maui.GoogleMaps.BitmapDescriptorFactory.FromView(() =>
                                    {
                                        return new PinView(item.IconPro?.ToLower(),30,30);
                                    })
                                };


                                if (item.TreatmentID != 0)
                                {
                                    pin.Label = item.TreatmentName;
                                    

                                    if (string.IsNullOrEmpty(item.Hectares))
                                    {
                                        pin.Address = item.strTreatmentTime;
                                        pin.Tag = item.TreatmentID;
                                    }
                                    else
                                    {
                                        pin.Address = item.strTreatmentTime + " / " + item.Hectares.Split('.')[0] + "ha";
                                        pin.Tag = item.TreatmentID;
                                    }
                                }
                                else
                                {
                                    pin.Label = AppResources.Apiary+": "+ item.TitlePro;
                                    pin.Address = item.Description;
                                }
                                map.Pins.Add(pin);

                            }

                        }
                    }
                   
                    
                    else
                    {
#if ANDROID
                        if (Device.RuntimePlatform == "Android")
                        {
                            DependencyService.Get<ILocationPopUp>().LocationPopup();
                        }
#endif
                        var location = await rentaLix.Helpers.CommanHelper.GetLocationService(true);

                        map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position((double)location.Item1, (double)location.Item2), Distance.FromKilometers(10)));
                    }

                }
                else
                {
                    await Mopups.Services.MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () => AppInfo.ShowSettingsUI()));
                }
            }
            catch (Exception ex)
            {

            }
        }

        #region AddMapStyle
        private void AddMapStyle()
        {
            try
            {
                var assembly = typeof(MapPage).GetTypeInfo().Assembly;
                string styleFile;
               
            Stream stream = Application.Current.UserAppTheme == AppTheme.Light ? assembly.GetManifestResourceStream("fentaTo.MapJosn.json") : assembly.GetManifestResourceStream("fentaTo.MapNight.json");
                using (var reader = new StreamReader(stream))
                {
                    styleFile = reader.ReadToEnd();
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
                map.MapStyle = MapStyle.FromJson(styleFile);
            }
            catch (Exception ex)
            {
            }
        } 
        #endregion

        private void Map_InfoWindowClicked(object sender, InfoWindowClickedEventArgs e)
        {
            if (e.Pin.Tag != null && Convert.ToInt32(e.Pin.Tag) != 0)
            {
                Model.TrafficLightPage(e.Pin.Tag.ToString(), e.Pin.Label);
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
            BtnStreet.BackgroundColor = (Colors.Gray);
            BtnHybrid.BackgroundColor = Color.FromArgb("#d9a340");
        }
        protected override bool OnBackButtonPressed()
        {
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                _ = Mopups.Services.MopupService.Instance.PopAllAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
        protected override void OnDisappearing()
        {
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                _ = Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }

        private async void BtnRefresh_Clicked(object sender, EventArgs e)
        {
            var result = await Model.GetMapPoints(Model.Treatment.Value);
            if (result != null && result.Count > 0)
            {
                foreach (var item in result)
                {
                    Pin pin = new Pin
                    {
                        Type = PinType.Place,
                        Label = item.Title == null ? "" : item.Title,
                        Position = new Position(Convert.ToDouble(item?.Lat), Convert.ToDouble(item?.Lng)),
                    };

                    map.Pins.Add(pin);
                }
                
            }
#if ANDROID
            if (Device.RuntimePlatform == "Android")
            {
                DependencyService.Get<ILocationPopUp>().LocationPopup();
            }
#endif
            var location = await rentaLix.Helpers.CommanHelper.GetLocationService(true);

            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position((double)location.Item1, (double)location.Item2), Distance.FromKilometers(10)));
        }
    }
}
