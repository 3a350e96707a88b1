/*
 * Builds and sends a swarm report. The notifier's name and phone are prefilled from CommanDetails,
 * and the landowner fields, post code and photo are filled by the user. ButtonColor doubles as a
 * mode flag. Gray means the post code is typed by hand. Green means LocationCommand took a device
 * fix and geocoded its post code, which also locks the post-code field and makes a photo
 * mandatory. Reading PostCode validates it as a side effect and sets IsPostCode and
 * PostCodeMessage. NotifyCommand checks the flags, packs a SwarmNotification, sends it, resets the
 * form and goes back when the send succeeds.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using Colors = Microsoft.Maui.Graphics.Colors;
using Location = Microsoft.Maui.Devices.Sensors.Location;

namespace rentaLix.ViewModels
{
    public class SwarmAlertViewModel : ViewModelBase
    {
        #region Vairables;

        private string _LandownerName;
        private string _LandownerTelephone;
        /// <summary>
        /// These initializers read CommanDetails once, when the view model is built; later changes
        /// to those details are not picked up.
        /// </summary>
        private string _NotifierName = CommanDetails.Name;
        private string _NotifierTelephone = CommanDetails.PhoneNumber;
        private string _PostCodeMessage;
        private bool _IsPostCode;
        private bool _IsNotifierTelephone;
        private bool _IsNotifierName;
        private string _PostCode;
        /// <summary>
        /// Latitude and longitude from CommanHelper.GetLocationService, as decimals. It is null
        /// until a fix is taken and after every reset; OpenLocationCommand dereferences it
        /// directly.
        /// </summary>
        private Tuple<decimal, decimal> Location;
        private bool _IsImage;
        private ImageSource _ImageData;
        private bool _PostCodeIconEnable = true;
        private bool _IsLocation;
        /// <summary>
        /// Compared by string equality with Colors.Gray.ToHex() and Colors.Green.ToHex(); any other
        /// value would be read as neither mode in NotifyCommand and as location mode by the toggle.
        /// </summary>
        private string _ButtonColor=Colors.Gray.ToHex();

        #endregion
        #region Property

        public string LandownerName
        {
            get => _LandownerName;

            set => SetProperty(ref _LandownerName, value);
        }
        public string LandownerTelephone
        {
            get => _LandownerTelephone;

            set => SetProperty(ref _LandownerTelephone, value);
        }
        public string NotifierName
        {
            get => _NotifierName;

            set => SetProperty(ref _NotifierName, value);
        }

        public string NotifierTelephone
        {
            get => _NotifierTelephone;

            set => SetProperty(ref _NotifierTelephone, value);
        }
        public string PostCodeMessage
        {
            get => _PostCodeMessage;

            set => SetProperty(ref _PostCodeMessage, value);
        }
        public bool IsPostCode
        {
            get => _IsPostCode;

            set => SetProperty(ref _IsPostCode, value);
        }
        public bool IsNotifierTelephone
        {
            get => _IsNotifierTelephone;

            set => SetProperty(ref _IsNotifierTelephone, value);
        }
        public bool IsNotifierName
        {
            get => _IsNotifierName;

            set => SetProperty(ref _IsNotifierName, value);
        }
        /// <summary>
        /// The getter both validates and returns the value, so every read (by a binding or by
        /// NotifyCommand) can update IsPostCode and PostCodeMessage.
        /// </summary>
        public string PostCode
        {
            get
            {
                // A null, empty or whitespace-only value skips validation and leaves IsPostCode as
                // it was.
                if (_PostCode != null && !string.IsNullOrWhiteSpace(_PostCode) && !string.IsNullOrEmpty(_PostCode))
                {
                    // Only letters, digits, spaces and the apostrophe are allowed. "AB1 2CD"
                    // clears the error flag, while "AB-1" sets it and the message.
                    if (System.Text.RegularExpressions.Regex.IsMatch(_PostCode, @"^[' '0-9a-zA-Z]+$"))
                    {
                        IsPostCode = false;
                    }
                    else
                    {
                        IsPostCode = true;
                        PostCodeMessage = AppResources.PleaseEnterValidPostCode;
                    }
                }
                return _PostCode;
            }
            set => SetProperty(ref _PostCode, value);

        }

        /// <summary>
        /// Set only by CameraCommand and cleared after a successful send; null means no photo has
        /// been taken.
        /// </summary>
        public byte[] ImageBytes { get; private set; }

        public bool IsImage
        {
            get => _IsImage;

            set => SetProperty(ref _IsImage, value);
        }
        public ImageSource ImageData
        {
            get => _ImageData;

            set => SetProperty(ref _ImageData, value);
        }
        public bool PostCodeIconEnable
        {
            get => _PostCodeIconEnable;

            set => SetProperty(ref _PostCodeIconEnable, value);
        }
        public bool IsLocation
        {
            get => _IsLocation;

            set => SetProperty(ref _IsLocation, value);
        }

        public string ButtonColor
        {
            get  => _ButtonColor; 

            set => SetProperty(ref _ButtonColor, value); }

        #endregion
        public SwarmAlertViewModel(INavigationService navigationService):base(navigationService)
        {
        }

        #region Command
        /// <summary>
        /// The string parameter picks the last API argument: "1" sends false, and any other value,
        /// including null, sends true.
        /// </summary>
        public DelegateCommand<string> NotifyCommand
        {
            get
            {
                return new DelegateCommand<string>(async (x) =>
                {
                    try
                    {
                        // This read runs the PostCode getter, so an invalid code flags itself
                        // here. An empty one is flagged explicitly, because the getter skips blank
                        // values.
                        if (string.IsNullOrEmpty(PostCode))
                        {
                            IsPostCode = true;
                        }
                        IsNotifierName = string.IsNullOrEmpty(NotifierName);
                        IsNotifierTelephone = string.IsNullOrEmpty(NotifierTelephone);
                        
                        // Any flagged field stops the send with no popup; the bound flags are what
                        // show the errors.
                        if(IsPostCode|| IsNotifierName || IsNotifierTelephone)
                        {
                            return;
                        }
                        // A photo is required only in location (green) mode.
                        if(ButtonColor==Colors.Green.ToHex() && ImageBytes==null)
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.PleaseprovideImage));

                            return;
                        }
                        SwarmNotification data = new SwarmNotification();
                        data.CaptureImage = ImageBytes;
                        data.Name = LandownerName;
                        data.Telphone = LandownerTelephone;
                        data.PName = NotifierName;
                        data.PTelephone = NotifierTelephone;
                        data.ZipCode = PostCode;
                        data.CreatedBy = CommanDetails.UserID;
                        // Coordinates are sent only when a fix was taken; otherwise the fields
                        // keep their defaults.
                        if (Location != null)
                        {
                            data.Latitude = Convert.ToDouble(Location.Item1);
                            data.Longitude = Convert.ToDouble(Location.Item2);
                        }
                        IsBusy = true;
                        LoadingText = AppResources.Pleasewait;
                        var response = await ApiCall.SwarmAlertTestNotification(data,x=="1"?false:true);
                        IsBusy=false;
                        if (response.IsSuccess)
                        {

                            // The reset mirrors LocationCommand's switch back to manual mode and
                            // also drops the photo and landowner details, keeping the notifier
                            // name and phone for the next report.
                            ImageBytes = null;
                            LandownerName = null;
                            LandownerTelephone = null;
                            PostCode = string.Empty;
                            Location = null;
                            PostCodeIconEnable = true;
                            
                            ButtonColor = Colors.Gray.ToHex();

                            IsLocation = false;
                            // The page is left before the toast, so the toast appears over the
                            // previous page.
                            await NavigationPage.GoBackAsync();

                            var cancellationTokenSource = new CancellationTokenSource();
                            await Toast.Make(AppResources.SwarmAlertnotified, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);

                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));

                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally { IsBusy = false; }
                });
            }
        }
        /// <summary>
        /// The permission result is not checked before opening the camera. A null result from
        /// CameraService leaves any earlier photo in place.
        /// </summary>
        public DelegateCommand CameraCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var result= await CommanHelper.CheckAndRequestPermissionAsync(new Microsoft.Maui.ApplicationModel.Permissions.Camera());
                    var imageResult = await CommanHelper.CameraService();
                    if (imageResult == null)
                        return;
                    // The bytes are what gets uploaded, and the ImageSource is only the on-screen
                    // preview.
                    ImageBytes = imageResult.Item1;
                    ImageData = imageResult.Item2;
                    IsImage = true;
                });
            }
        }
        /// <summary>
        /// Acts as a toggle: in gray mode it fetches a fix and its post code and switches to green;
        /// in green mode it clears them and switches back to gray.
        /// </summary>
        public DelegateCommand LocationCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        
                        IsBusy = true;
                        LoadingText= AppResources.GettingLocation;
                        if (ButtonColor == Colors.Gray.ToHex())
                        {
                            LoadingText = AppResources.GettingLocation;
                            Location = await CommanHelper.GetLocationService();
                            // The early return still reaches finally, which clears IsBusy, and the
                            // mode stays gray.
                            if (Location == null)
                                return;
                            
                            var address = await Geocoding.GetPlacemarksAsync(new Location { Latitude =Convert.ToDouble(Location.Item1), Longitude = Convert.ToDouble(Location.Item2) });
                            // When geocoding yields no placemarks, Location keeps the fix while
                            // the mode stays gray, so a later send still includes those
                            // coordinates.
                            if (address == null || !address.Any())
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed,AppResources.UnableTogetPostal));
                                return;
                            }
                            // The first placemark's PostalCode can be null. NotifyCommand then
                            // flags it as missing.
                            PostCode = address?.FirstOrDefault()?.PostalCode;
                            ButtonColor = Colors.Green.ToHex();
                            
                            PostCodeIconEnable = false;
                            IsLocation = true;
                        }
                        else
                        {
                            PostCode = string.Empty;
                            Location = null;
                            PostCodeIconEnable = true;
                            
                            ButtonColor =Colors.Gray.ToHex();

                            IsLocation = false;
                            
                        }

                        
                    }
                    catch (Exception)
                    {

                    }
                    finally { IsBusy = false; }
                });
            }
        }
        public DelegateCommand OpenLocationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Assumes Location holds a fix, as it does after the gray-to-green switch;
                    // after a reset it is null.
                    Microsoft.Maui.ApplicationModel.Map.OpenAsync(new Location { Latitude = Convert.ToDouble(Location.Item1), Longitude = Convert.ToDouble(Location.Item2) });


                });
            }
        }
        #endregion
    }
}
