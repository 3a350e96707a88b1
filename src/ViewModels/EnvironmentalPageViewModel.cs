/*
 * Collects a field observation made of a location fix, a compass heading, and an optional photo,
 * short video and audio clip, then sends it to the server. On page entry, Initialize runs the
 * Location command in location-only mode and OnNavigatedTo starts the compass, which
 * OnNavigatedFrom stops again. The capture commands fill Image, VideoData and SoundData and turn
 * their colour properties green to show what has been captured. SaveCommand needs nonzero
 * coordinates and asks for notes in a popup. It then posts a HornetModel, stores the media locally
 * under the returned ID, calls UploadInBg, and offers to notify or cancel before going to the map
 * page. Audio recording is capped at ten seconds by a dispatcher countdown that stops the recorder
 * on its own.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using CommunityToolkit.Maui.Alerts;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Mopups.Pages;
using Mopups.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Prism.Commands;
using Prism.Navigation;
using fentaTo.AppResource;
using fentaTo.DependencyServices;
using rentaLix.AppDatabase;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;
using Application = Microsoft.Maui.Controls.Application;

namespace rentaLix.ViewModels
{
    /// <summary>
    /// View model behind the observation page; every capture and save step is exposed as a command
    /// or a bound property, and the commands share state through the fields below.
    /// </summary>
    public class EnvironmentalPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Injected through the constructor; SoundClick and OnTimerTick start and stop it and then
        /// read its recorded stream into SoundData.
        /// </summary>
        IAudioRecorderService _audioRecorderService;

        /// <summary>
        /// Created in the constructor, not injected; SaveInLocalDB writes captured media here once
        /// the server has returned an ID for the observation.
        /// </summary>
        AppDatabase.AppDatabase appDatabase;

        /// <summary>
        /// Photo bytes from CameraClick; when non-null, saving sets AddLocationOnImage true and
        /// sends these bytes as CaptureImage.
        /// </summary>
        public byte[] Image { get; private set; }

        /// <summary>
        /// Field initialisers run when the view model is built, so icon colours start at the
        /// theme's foreground (white in dark theme, black otherwise) and do not follow a later
        /// theme change.
        /// </summary>
        Color _CameraColor = Application.Current.UserAppTheme == AppTheme.Dark ? Colors.White : Colors.Black;

        public Color CameraColor
        {
            get => _CameraColor;
            set => SetProperty(ref _CameraColor, value);
        }

        /// <summary>
        /// Heading text in whole degrees with a "°" suffix, written by GetDirectionWithDegree;
        /// saving strips the symbol and sends the rest as CompassDegree.
        /// </summary>
        string _Reading;

        public string Reading
        {
            get => _Reading;
            set => SetProperty(ref _Reading, value);
        }

        /// <summary>
        /// Doubles as the tracking toggle state: the Location command compares it with Colors.Green
        /// to decide whether to switch compass tracking off or on.
        /// </summary>
        Color _TrackColor = Color.FromArgb("#f6f1ee");

        public Color TrackColor
        {
            get => _TrackColor;
            set => SetProperty(ref _TrackColor, value);
        }

        /// <summary>
        /// Stays true unless Start finds the compass unsupported, in which case it becomes false.
        /// </summary>
        bool _IsTrackdisable = true;

        public bool IsTrackdisable
        {
            get => _IsTrackdisable;
            set => SetProperty(ref _IsTrackdisable, value);
        }

        /// <summary>
        /// StrLatitude and StrLongitude hold degree-minute-second text built by GpsToDms; Latitude
        /// and Longitude hold the numeric values that are sent on save.
        /// </summary>
        string strLatitude;
        string strLongitude;
        double _Latitude;
        double _Longitude;
        string headingDisplay;

        public string StrLatitude
        {
            get => strLatitude;
            set => SetProperty(ref strLatitude, value);
        }

        public string StrLongitude
        {
            get => strLongitude;
            set => SetProperty(ref strLongitude, value);
        }

        /// <summary>
        /// SaveCommand treats zero in either coordinate as "no location selected", so a coordinate
        /// of exactly 0 is handled like a missing fix.
        /// </summary>
        public double Latitude
        {
            get => _Latitude;
            set => SetProperty(ref _Latitude, value);
        }

        public double Longitude
        {
            get => _Longitude;
            set => SetProperty(ref _Longitude, value);
        }

        public string HeadingDisplay
        {
            get => headingDisplay;
            set => SetProperty(ref headingDisplay, value);
        }

        /// <summary>
        /// Eight names, one for each 45° sector; GetDirectionWithDegree picks the entry as whole
        /// degrees divided by 45, modulo 8.
        /// </summary>
        string[] directions = { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };
        string _Address;

        public string Address
        {
            get => _Address;
            set => SetProperty(ref _Address, value);
        }

        /// <summary>
        /// Shown by Start when the compass is unsupported, using the stored "InfoPopupCompass"
        /// preference (default true), and hidden by InfoCommandCompass.
        /// </summary>
        bool _IsTrackingInfoVisibleCompass;
        public bool IsTrackingInfoVisibleCompass
        {
            get => _IsTrackingInfoVisibleCompass;
            set => SetProperty(ref _IsTrackingInfoVisibleCompass, value);
        }
        /// <summary>
        /// Set true after the first successful location fix and not reset anywhere here.
        /// </summary>
        bool _IsGPS;

        public bool IsGPS
        {
            get => _IsGPS;
            set => SetProperty(ref _IsGPS, value);
        }

        /// <summary>
        /// True means the observation is saved as location only: it becomes LocationOnly on the
        /// model, and CompassDegree is then left unset.
        /// </summary>
        bool _IsGpsOnly;
        public bool IsGpsOnly
        {
            get => _IsGpsOnly;
            set => SetProperty(ref _IsGpsOnly, value);
        }

        Color _LocationColor = Color.FromArgb("#f6f1ee");
        public Color LocationColor
        {
            get => _LocationColor;
            set => SetProperty(ref _LocationColor, value);
        }

        Color _VideoColor = Application.Current.UserAppTheme == AppTheme.Dark ? Colors.White : Colors.Black;
        public Color VideoColor
        {
            get => _VideoColor;
            set => SetProperty(ref _VideoColor, value);
        }

        Color _SoundColor = Application.Current.UserAppTheme == AppTheme.Dark ? Colors.White : Colors.Black;
        public Color SoundColor
        {
            get => _SoundColor;
            set => SetProperty(ref _SoundColor, value);
        }
        /// <summary>
        /// True from the start of recording in SoundClick until a second tap or the countdown
        /// reaching zero stops it.
        /// </summary>
        bool _IsRecordingText;
        public bool IsRecordingText
        {
            get => _IsRecordingText;
            set => SetProperty(ref _IsRecordingText, value);
        }
        string timerRec;
        public string TimerRec
        {
            get => timerRec;
            set => SetProperty(ref timerRec, value);
        }

        /// <summary>
        /// Countdown state for audio: each tick lowers _seconds and the recording stops at zero.
        /// Starting from 10, ticks about one second apart show 9 down to 0, and the tenth tick
        /// stops the recorder.
        /// </summary>
        private IDispatcherTimer _timer;
        private int _seconds = 10;
        /// <summary>
        /// A new dispatcher timer is created on each recording start; its ticks arrive on the UI
        /// dispatcher, so OnTimerTick can set bound properties directly.
        /// </summary>
        private void StartTimer()
        {
            _timer = Application.Current.Dispatcher.CreateTimer();
            _timer.Interval = TimeSpan.FromSeconds(1);
            _timer.Tick += OnTimerTick;
            _timer.Start();
        }


        /// <summary>
        /// The getter builds a new command on each read. Nothing changes unless a fix is returned.
        /// With the parameter "location" it forces location-only mode: LocationColor turns green
        /// and tracking turns gray. Any other parameter toggles compass tracking instead.
        /// </summary>
        public DelegateCommand<string> Location => new DelegateCommand<string>(async (x) =>
        {
            try
            {
                IsBusy = true;
                // Returns a tuple of decimal latitude and longitude, or null when no fix is
                // available.
                var location = await CommanHelper.GetLocationService();
                IsBusy = false;
                if (location != null)
                {
                    // The address lookup is awaited before the coordinates are stored; it catches
                    // its own exceptions, so a failed lookup does not stop the fix from being
                    // applied.
                    await W3WData(location);
                    Latitude = Convert.ToDouble(location.Item1);
                    Longitude = Convert.ToDouble(location.Item2);
                    // The decimals are cast to double for the degree-minute-second text.
                    GpsToDms((double)location.Item1, (double)location.Item2);
                    if (x == "location")
                    {
                        IsGpsOnly = true;
                        LocationColor = Colors.Green;
                        TrackColor = Colors.Gray;
                    }
                    else
                    {
                        // For example, with TrackColor gray a tap turns it green and clears
                        // IsGpsOnly, so the heading will be sent; a second tap turns it gray and
                        // sets IsGpsOnly again.
                        if (TrackColor == Colors.Green)
                        {
                            TrackColor = Colors.Gray;
                            IsGpsOnly = true;
                        }
                        else
                        {
                            TrackColor = Colors.Green;
                            IsGpsOnly = false;
                        }
                    }
                    IsGPS = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                IsBusy = false;
            }
            finally
            {

                IsBusy = false;
            }
        });

        /// <summary>
        /// Skips the lookup when latitude is exactly 0. On success it fills Address; on failure it
        /// shows a not-found popup. Any exception is ignored and leaves Address at its previous
        /// value.
        /// </summary>
        private async Task W3WData(Tuple<decimal, decimal> location)
        {
            try
            {
                decimal lat = location.Item1, lon = location.Item2;

                if (location != null && lat != 0)
                {
                    var getAddrResult = await ApiCall.GetWhat3WordApi(lat, lon);

                    if (getAddrResult.IsSuccess)
                    {
                        Address = getAddrResult.Data;
                    }
                    else
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.What3Words,
                         AppResources.NotFound));
                }
            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// Raw bytes of the last captured video and audio, replaced on each new capture. A non-null
        /// value sets IsVideoAvailable or IsAudioAvailable and leads to local storage after saving.
        /// </summary>
        byte[] VideoData;
        byte[] SoundData;

        /// <summary>
        /// Takes "save" or "cancel". Cancel navigates to an absolute path that starts with '/',
        /// which in Prism rebuilds the navigation stack and gives a fresh EnvironmentalPage with
        /// all capture state reset.
        /// </summary>
        public DelegateCommand<string> SaveCommand => new DelegateCommand<string>(async (name) =>
        {
            switch (name)
            {
                case "save":
                    {
                        if (Latitude == 0 || Longitude == 0)
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success,
                              AppResources.Please_Select_Track_Location));
                        }
                        else
                        {
                            // Everything after this point runs only when the popup invokes the
                            // callback with the entered notes in x.
                            await MopupService.Instance
                          .PushAsync(new DescriptionPopup(AppResources.Notes, async (x) =>
                          {
                              IsBusy = true;

                              HornetModel model = new HornetModel();
                              model.Description = x;
                              // Zero marks a new record; the server's ID for it comes back in
                              // res.Data.
                              model.HornetTrackingID = 0;
                              model.LocationOnly = IsGpsOnly;
                              model.Latitude = Latitude;
                              model.Longitude = Longitude;
                              model.CreatedBy = CommanDetails.UserID;
                              model.IsVideoAvailable = VideoData != null;
                              model.IsAudioAvailable = SoundData != null;

                              if (Image != null)
                              {
                                  model.AddLocationOnImage = true;
                                  model.CaptureImage = Image;
                              }
                              else
                              {
                                  model.AddLocationOnImage = false;
                                  model.CaptureImage = null;
                              }
                              // For example, a Reading of "135°" is sent as CompassDegree "135".
                              if (!IsGpsOnly)
                              {
                                  model.CompassDegree = Reading.ToString().Replace("°", "");
                              }
                              var res = await ApiCall.SendHornetPathAsync(model);

                              IsBusy = false;
                              if (res.IsSuccess)
                              {
                                  // Media rows are written under the server's ID before UploadInBg
                                  // is called; that call is not awaited, so the success popup
                                  // appears without waiting on it.
                                  await SaveInLocalDB(res.Data);
                                  UploadInBg();
                                  string AudioVideo = "";

                                  // The extra line about background uploading is passed to the
                                  // popup only when a video or audio clip exists.
                                  if (VideoData != null || SoundData != null)
                                  {
                                      AudioVideo = AppResources.AudioVideoploadingInBackground;
                                  }

                                  // The Yes action calls NotifyAsianHornet with the new ID: an
                                  // ErrorCode of 0 goes to the map and shows a short toast, and
                                  // any other code shows a failure alert whose callback also goes
                                  // to the map. The No action goes to the map directly.
                                  await MopupService.Instance.PushAsync(new ConfirmPopupYesNo(AppResources.Success,
                                AppResources.Observation_saved + "\n" + AppResources.alert_nonnativeceh_ac_uk, async () =>
                                {
                                    var notifyAsianHorn = await ApiCall.NotifyAsianHornet(res.Data);
                                    if (notifyAsianHorn.ErrorCode == 0)
                                    {
                                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/MapPage");
                                        var toast = Toast.Make(AppResources.NotifiedSuccessfully, CommunityToolkit.Maui.Core.ToastDuration.Short, 14);
                                        // The token source is never cancelled, so the toast runs
                                        // for its full short duration.
                                        CancellationTokenSource cts = new CancellationTokenSource();
                                        await toast.Show(cts.Token);
                                    }
                                    else
                                    {
                                        await MopupService.Instance
                                        .PushAsync(new AlertPop_Up(AppResources.Failed,
                                        notifyAsianHorn.ErrorMessage, async () =>
                                      {
                                          await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/MapPage");
                                      }));
                                    }
                                }, async () =>
                                {
                                    await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/MapPage");
                                }, AppResources.Notify,
                                AppResources.Cancel, AudioVideo));
                                }
                                else
                                {
                                    // On server failure only the error is shown; the page and all
                                    // captured data stay in place, so the user can save again.
                                    await MopupService.Instance
                                              .PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage));
                                }

                          }), true);
                        }

                        break;
                    }
                case "cancel":
                    {
                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/EnvironmentalPage");
                        break;
                    }

            }
        });
        /// <summary>
        /// Writes one row for each captured media type, keyed by the server's tracking ID, with
        /// fixed extensions "mp4" and "wav"; nothing is written when both are null.
        /// </summary>
        async Task SaveInLocalDB(int hornetTrackingID)
        {
            if (VideoData != null)
            {
                Console.WriteLine("VideoData = " + VideoData.Length);

                TrackingMediaVideo tracking = new TrackingMediaVideo();
                tracking.HornetTrackingID = hornetTrackingID;
                tracking.CaptureMedia = VideoData;
                tracking.CaptureMediaExtension = "mp4";
                await appDatabase.SaveTrackingVideo(tracking);
            }
            if (SoundData != null)
            {
                Console.WriteLine("SoundData = " + SoundData.Length);

                TrackingMediaAudio tracking = new TrackingMediaAudio();
                tracking.HornetTrackingID = hornetTrackingID;
                tracking.CaptureMedia = SoundData;
                tracking.CaptureMediaExtension = "wav";
                await appDatabase.SaveTrackingAudio(tracking);
            }
        }

        /// <summary>
        /// Holds the negated magnetic heading, so a heading of 90 is stored as -90.
        /// </summary>
        double compassHeading;
        public double CompassHeading
        {
            get => compassHeading;
            set => SetProperty(ref compassHeading, value);
        }
        bool _IsCheckedCompass;
        public bool IsCheckedCompass
        {
            get => _IsCheckedCompass;
            set => SetProperty(ref _IsCheckedCompass, value);
        }
        /// <summary>
        /// Hides the compass banner, and when the checkbox is ticked stores false under
        /// "InfoPopupCompass" so that Start does not show it again.
        /// </summary>
        public ICommand InfoCommandCompass => new Command(() =>
        {
            IsTrackingInfoVisibleCompass = false;
            if (IsCheckedCompass)
                Preferences.Set("InfoPopupCompass", false);
        });
        /// <summary>
        /// When permission is denied, the popup's action opens the app settings and nothing else
        /// happens. A null result changes nothing. A result with a null Item1 turns the icon gray
        /// but keeps any earlier Image.
        /// </summary>
        public ICommand CameraClick => new Command(async () =>
        {
            try
            {
                {
                    var status = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
                    if (status != PermissionStatus.Granted)
                    {
                        // Notify user permission was denied
                        await MopupService.Instance
                                  .PushAsync(new AlertPopUpNew(AppResources.Alert,
                                  AppResources.CameraPermission, () => AppInfo.ShowSettingsUI()));
                        return;
                    }
                }

                var photo = await CommanHelper.CameraService();
                if (photo != null)
                {
                    if (photo.Item1 != null)
                    {
                        Image = photo.Item1;

                        CameraColor = Colors.Green;
                    }
                    else
                    {


                        CameraColor = Colors.Gray;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                IsBusy = false;
            }
            finally
            {
                IsBusy = false;
            }
        });

        /// <summary>
        /// Copies the stream from its current position to the end into a new array; the source
        /// stream is left open.
        /// </summary>
        public static byte[] ReadFully(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
        System.Timers.Timer timer;

        #region Location

        int hours;
        int mins;
        int secs;
        int milliseconds;

        /// <summary>
        /// Location and tracking indicators both start gray, meaning neither mode is active until
        /// the Location command succeeds.
        /// </summary>
        public EnvironmentalPageViewModel(INavigationService navigationService, IAudioRecorderService audioRecorderService) : base(navigationService)
        {
            LocationColor = Colors.Gray;
            TrackColor = Colors.Gray;
            appDatabase = new AppDatabase.AppDatabase();
            _audioRecorderService = audioRecorderService;
        }

        /// <summary>
        /// Runs on the main thread because it sets bound properties. The hemisphere letter comes
        /// from the sign and the text from the absolute value, so -1.5 longitude becomes 1º30'0"
        /// followed by " W".
        /// </summary>
        public void GpsToDms(double lat, double lng)
        {
            try
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        char latHemi = lat >= 0 ? 'N' : 'S';
                        string latCoord = getDms(lat);
                        StrLatitude = latCoord + ' ' + latHemi;

                        char lngHemi = lng >= 0 ? 'E' : 'W';
                        string lngCoord = getDms(lng);
                        StrLongitude = lngCoord + ' ' + lngHemi;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Builds whole degrees, whole minutes, and seconds rounded to three decimals. Numbers are
        /// formatted with the current culture, so the decimal separator may vary. For example,
        /// 51.5074 gives 51º, 30', then (0.0074 × 3600) rounded to 26.64, so "51º30'26.64"". Any
        /// exception is logged and the partial text is returned.
        /// </summary>
        public string getDms(double val)
        {
             string result = null;

            try
            {
                double valDeg, valMin, valSec;
                val = Math.Abs(val);

                valDeg = Math.Floor(val);
                result = valDeg + "º";

                valMin = Math.Floor((val - valDeg) * 60);
                result += valMin + "'";

                valSec = Math.Round((val - valDeg - valMin / 60) * 3600 * 1000) / 1000;
                result += valSec;
                result += "\"";

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return result;
        }

        /// <summary>
        /// Compass events are moved onto the main thread before bound properties are set. The
        /// heading is rounded to whole degrees for the direction text, while CompassHeading keeps
        /// the unrounded negated value.
        /// </summary>
        private void Compass_ReadingChanged(object sender, CompassChangedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    CompassHeading = -e.Reading.HeadingMagneticNorth;
                    GetDirectionWithDegree(Math.Round(Convert.ToDouble(e.Reading.HeadingMagneticNorth)));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            });
        }

        /// <summary>
        /// Negative values are ignored. Each 45° sector from the heading on is named by its
        /// entry, and 360 wraps round to "N".
        /// </summary>
        void GetDirectionWithDegree(double azimuth)
        {
            if (azimuth >= 0)
            {
                // For example, 200° gives 200 / 45 = 4, and 4 % 8 = 4, so "S"; 100° gives 2, so
                // "E".
                HeadingDisplay = directions[(int)azimuth / 45 % 8];
                Reading = azimuth.ToString() + "°";
            }
        }

        /// <summary>
        /// Clears the stored "Track" preference and calls Stop first, so a repeated Start removes
        /// the old handler before adding it again. An unsupported compass switches tracking off and
        /// may show the info banner, depending on the stored preference.
        /// </summary>
        public void Start()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    Preferences.Set("Track", "");

                    Stop();

                    await Task.Delay(100);

                    Compass.ReadingChanged += Compass_ReadingChanged;
                    Compass.Start(SensorSpeed.UI);
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    Console.WriteLine(fnsEx.Message);
                    // Feature not supported on device
                    IsTrackdisable = false;
                    IsTrackingInfoVisibleCompass = Preferences.Get("InfoPopupCompass", true);
                }
                catch (Exception ex)
                {
                    // Other error has occurred.
                    Console.WriteLine(ex.Message);
                }
            });
        }

        /// <summary>
        /// Removes the handler and stops the sensor on the main thread; any exception is only
        /// logged.
        /// </summary>
        public void Stop()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Compass.ReadingChanged -= Compass_ReadingChanged;
                    Compass.Stop();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            });
        }

        /// <summary>
        /// Each time the page is entered, compass readings begin feeding HeadingDisplay and
        /// Reading.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            Start();
        }

        /// <summary>
        /// Stops compass events while the page is not shown.
        /// </summary>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            Stop();
        }

        #endregion Location

        #region VideoSound
        /// <summary>
        /// Checks camera permission, initialises the media plugin and checks camera and video
        /// support. It then records up to ten seconds from the rear camera at compression 50 under
        /// the "WOTVideos" directory. The whole file is read into VideoData, replacing any earlier
        /// clip, and the icon turns green.
        /// </summary>
        public DelegateCommand VideoClick => new DelegateCommand(async () =>
        {
            try
            {

                {
                    var status = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
                    if (status != PermissionStatus.Granted)
                    {
                        // Notify user permission was denied
                        await MopupService.Instance
                                  .PushAsync(new AlertPopUpNew(AppResources.Alert,
                                  AppResources.CameraPermission, () => AppInfo.ShowSettingsUI()));
                        return;
                    }
                }

                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsCameraAvailable ||
                    !CrossMedia.Current.IsTakeVideoSupported)
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, "No Camera"));

                    return;
                }

                var cameraStorageOptions = new StoreVideoOptions
                {
                    DefaultCamera = CameraDevice.Rear,
                    Directory = "WOTVideos",
                    Name = "WOT.mp4",
                    CompressionQuality = 50,
                    DesiredLength = TimeSpan.FromSeconds(10)
                };

                var file = await CrossMedia.Current.TakeVideoAsync(cameraStorageOptions);
                Microsoft.Maui.Controls.ImageSource.FromStream(() =>
                {

                    return file.GetStream();
                });
                VideoData = CommanHelper.ReadFully(file.GetStream());
                VideoColor = Colors.Green;

                if (VideoColor != Colors.Green)
                {
                    VideoColor = Colors.Red;
                }



            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            finally
            {
                IsBusy = false;
            }
        });

        /// <summary>
        /// Works as a toggle, with SoundColor red meaning a recording is running. A tap while red
        /// stops the recording early, reads the audio into SoundData and stops the countdown. Any
        /// other tap resets the count to 10, starts the timer, then starts recording.
        /// </summary>
        public DelegateCommand SoundClick => new DelegateCommand(async () =>
        {
            try
            {
                var status = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Microphone());
                if (status != PermissionStatus.Granted)
                {
                    // Notify user permission was denied
                    await MopupService.Instance
                              .PushAsync(new AlertPopUpNew(AppResources.Alert,
                              AppResources.MicrophonesPermission, () => AppInfo.ShowSettingsUI()));
                    return;
                }
                if (SoundColor == Colors.Red)
                {
                    IsRecordingText = false;
                    SoundColor = Colors.Green;
                    _audioRecorderService.StopRecording();
                    SoundData = CommanHelper.ReadFully(await _audioRecorderService.GetAudioStreamAsync());
                    _timer?.Stop();

                }
                else
                {
                    // Shows the recording label followed by " => 10" until the first tick lowers
                    // the number.
                    TimerRec = AppResources.Recording + " => " + 10;
                    _seconds = 10;
                    StartTimer();
                    await _audioRecorderService.StartRecordingAsync();
                    IsRecordingText = true;
                    SoundColor = Colors.Red;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            finally
            {
                IsBusy = false;
            }
        });
        /// <summary>
        /// Async void because it is an event handler. At zero it performs the same stop steps as a
        /// second tap in SoundClick; after an early stop the timer has been stopped, so no further
        /// ticks arrive.
        /// </summary>
        private async void OnTimerTick(object sender, EventArgs e)
        {
            _seconds--;
            TimerRec = AppResources.Recording + " => " + _seconds;

            if (_seconds <= 0)
            {
                IsRecordingText = false;
                SoundColor = Colors.Green;
                _audioRecorderService.StopRecording();
                SoundData = CommanHelper.ReadFully(await _audioRecorderService.GetAudioStreamAsync());
                _timer?.Stop();
            }
        }
        #endregion

        /// <summary>
        /// Fetches one location fix in location-only mode when the page is first set up.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            Location.Execute("location");
        }
    }
}
