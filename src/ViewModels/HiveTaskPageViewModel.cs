/*
 * Runs the action menu for one hive. The constructor builds a fixed list of seven entries.
 * Initialize reads the hive record from the navigation parameters and, when online, asks the
 * server whether to-do items are pending. NextCommand then dispatches a tapped entry by its Id to
 * a navigation, a popup or one of the task methods below. Most tasks share one shape: a popup
 * collects input and calls back here, and the callback either posts to ApiCall when
 * Constants.Internet is true or, for temperament, pictures and quick inspections, writes a record
 * plus an index row to the local database. HivesData, set in Initialize, is read by every task
 * method.
 */
using Acr.UserDialogs;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using fentaTo.AppResource;
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.GlobalPopUpAndLoading;
using CommunityToolkit.Maui.Alerts;
using System.Threading;
using System.Threading.Tasks;
using System;
using String = System.String;
using rentaLix.ServiceConfiguration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui.Storage;
using Constants = rentaLix.ServiceConfiguration.Constants;
using Exception = System.Exception;
using PopupPage = Mopups.Pages.PopupPage;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

namespace rentaLix.ViewModels
{
    public class HiveTaskPageViewModel : PeltaviaHiveActionClass
    {
        #region ========================================================= Veriables ====================================================
        /// <summary>
        /// Used only on the offline paths, where records and their index rows are written to the
        /// local database.
        /// </summary>
        readonly LocalEnvironmentalHelper localEnvironmentalHelper;
        /// <summary>
        /// Backing list for the menu. Each entry's Id selects the matching case in NextCommand.
        /// </summary>
        private ObservableCollection<HelpModel> _HelpList;
        public ObservableCollection<HelpModel> HelpList
        {
            get => _HelpList;
            set => SetProperty(ref _HelpList, value);
        }

        private string _ToDoIcon = "︸";

        public string ToDoIcon
        {
            get => _ToDoIcon;
            set => SetProperty(ref _ToDoIcon, value);
        }

        private string _ApiaryName;

        public string ApiaryName
        {
            get => _ApiaryName;
            set => SetProperty(ref _ApiaryName, value);
        }
        /// <summary>
        /// Starts at 0 and only ever becomes 2, when the pending to-do check in Initialize returns
        /// ErrorCode 0.
        /// </summary>
        private int _ToDoPadding;

        public int ToDoPadding
        {
            get => _ToDoPadding;
            set => SetProperty(ref _ToDoPadding, value);
        }

        /// <summary>
        /// Assigned only in Initialize, so it is null until a "Hive" parameter has been received;
        /// every task method dereferences it.
        /// </summary>
        public HivesQrCodeModel HivesData { get; private set; }

        /// <summary>
        /// Its token is passed to each toast's Show call. Nothing in this class cancels it, so
        /// toasts always run their full duration.
        /// </summary>
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        #endregion

        #region ========================================================= Constructor ==================================================

        /// <summary>
        /// The order of the Add calls is the order shown on screen. Ids 1 to 7 must stay in step
        /// with the cases in NextCommand, because entries are dispatched by Id, not by name.
        /// </summary>
        public HiveTaskPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
            cancellationTokenSource = new CancellationTokenSource();
            // This is only a placeholder title: Initialize replaces it with the hive number
            // whenever parameters are present.
            Title = AppResources.HelpandSupport;
            HelpList = new ObservableCollection<HelpModel>();
            HelpList.Add(new HelpModel() { Id = 1, Icon = "\uF2DA", Name = AppResources.View_History });
            HelpList.Add(new HelpModel() { Icon = "\uF100", Name = AppResources.TackPicture, Id = 2 });
            HelpList.Add(new HelpModel() { Icon = "\uF349", Name = AppResources.Inspection, Id = 3 });
            HelpList.Add(new HelpModel() { Icon = "\uF433", Name = AppResources.ScanHiveNew, Id = 4 });
            HelpList.Add(new HelpModel() { Icon = "\uF67D", Name = AppResources.Weather, Id = 5 });
            HelpList.Add(new HelpModel() { Icon = "\uF055", Name = AppResources.MoveHiveTo, Id = 6 });
            HelpList.Add(new HelpModel() { Icon = "\uF433", Name = AppResources.Reuse_QR_Code, Id = 7 });
        }
        #endregion

        #region ======================================================= Overrides Methods ====================================================

        /// <summary>
        /// Being async void, this returns to the navigation framework at the first await, so the
        /// pending to-do check finishes after the page is already showing. For example, a hive with
        /// HivesNumber 12 gets the title formed from AppResources.Hive, a space and 12.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                HivesData = parameters["Hive"] as HivesQrCodeModel;
                Title = $"{AppResources.Hive} {HivesData.HivesNumber}";
                ApiaryName = HivesData.ApiaryName;
            }
            if(Constants.Internet)
            {
                IsBusy = true;
                var Data = await ApiCall.CheckToDoPending(HivesData.HiveID);
                IsBusy = false;
                if (Data.ErrorCode == 0)
                {
                    ToDoPadding = 2;
                }
            }           
        }
        #endregion

        #region ======================================================= Commands =======================================================

        /// <summary>
        /// The getter builds a new command on each read. Only the entry whose localized Name equals
        /// ScanHiveNew reacts, matched by text rather than Id. Setting LongPress makes NextCommand
        /// ignore taps from then on, because nothing in this class sets it back to false.
        /// </summary>
        public DelegateCommand<HelpModel> LongPressedCommand
        {
            get => new DelegateCommand<HelpModel>(async x =>
            {
                if (x.Name == AppResources.ScanHiveNew)
                {
                    LongPress = true;
                    TakeHiveId();
                }
            });
        }
        public DelegateCommand<HelpModel> NextCommand
        {
            get
            {
                return new DelegateCommand<HelpModel>(async helpItem =>
                {
                    // Stops the tap that normally follows a long press from also running the
                    // short-press action.
                    if (LongPress)
                    {
                        return;
                    }
                    // Cleared again after the switch. Since PushAsync returns once a popup is
                    // shown, the indicator drops while the popup waits for input, and each popup
                    // callback sets IsBusy again around its own server call.
                    IsBusy = true;
                    switch (helpItem.Id)
                    {
                        case 1:  //View History Details
                            if (Constants.Internet == true)
                            {
                                // The history page receives only the hive number as a parameter,
                                // so the QR data is handed over through the shared
                                // Constants.ScanData.
                                Constants.ScanData = HivesData.QrCodeData;
                                await NavigationPage.NavigateAsync("HiveHistoryPage", ("HivesNumber", HivesData.HivesNumber));
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage), true);
                            }
                            break;
                        case 2:  //Take Picture
                            await TakePicture();
                            break;
                        case 3:
                            await FullInspection();
                            break;
                        case 4:
                            // When permission is not yet granted, this only requests it and does
                            // not navigate, so the user has to tap again. The absolute URI
                            // replaces the navigation stack.
                            if (await Permissions.CheckStatusAsync<Permissions.Camera>() == PermissionStatus.Granted)
                                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/PelmemexView");
                            else
                                await Permissions.RequestAsync<Permissions.Camera>();
                            break;
                        case 5:
                            if (Constants.Internet == true)
                            {
                                await weatherMethod();
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage), true);
                            }
                            break;
                        case 6:  //Move Hive
                            if (Constants.Internet == true)
                            {
                                await MoveHive();
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage), true);
                            }
                            break;
                        case 7:  //Reuse QR Code
                            // ReuseQRCode and the navigation home run only on Continue. The
                            // navigation home happens whether or not the reuse call succeeded,
                            // because ReuseQRCode reports failure with a popup rather than an
                            // exception.
                            await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResources.Alert,  AppResources.ThisUtilityWillCompletelyRemoveAllHistory, async () =>
                            {
                                await ReuseQRCode();
                                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");
                            }, () =>
                            {
                                return;
                            }, AppResources.Continue, AppResources.Cancel), true);
                            break;
                    }
                    IsBusy = false;
                });
            }
        }
        
        /// <summary>
        /// Fetches current weather for this hive and apiary and shows it in a popup. The popup's
        /// callback supplies a description, and the callback then saves a report. Any exception is
        /// swallowed, and the finally block makes sure the busy indicator is cleared.
        /// </summary>
        private async Task weatherMethod()
        {
            WeatherData weather;
            try
            {
                IsBusy = true;
                var data = await ApiCall.GetWeather(HivesData.ApiaryID, HivesData.HiveID);
                IsBusy = false;
                // weather is captured here, before ErrorCode is checked, and is read later inside
                // the save callback.
                weather = data.Data;
                if (data.ErrorCode == 0)
                {
                    await MopupService.Instance.PushAsync(new WeatherPopup(weather, async val =>
                    {

                        // Readings are copied from the fetched weather so the saved report matches
                        // what the popup showed. CreatedBy comes from the "UserID" preference,
                        // which defaults to 0 when unset, unlike the other saves here that use
                        // CommanDetails.UserID.
                        WeatherData weatherData = new WeatherData()
                        {
                            ApiaryID = HivesData.ApiaryID,
                            HiveID = HivesData.HiveID,
                            CreatedBy = Preferences.Get("UserID", 0),
                            Description = val,

                            WindDirection = weather.WindDirection,
                            WindSpeed = weather.WindSpeed,
                            Temperature = weather.Temperature,
                            FeelLike = weather.FeelLike,
                            WeatherCondition = weather.WeatherCondition,
                            Humidity = weather.Humidity,


                        };
                        IsBusy = true;
                        var result = await ApiCall.SaveWeatherReport(weatherData);
                        IsBusy = false;

                        if (result.ErrorCode == 0)
                        {
                            await Toast.Make(AppResources.Savedsuccessfully, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage), true);
                        }
                    }), true);
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, data.ErrorMessage), true);
                }
            }
            catch (Exception)
            { }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The popup returns the chosen option's title. It is compared case-insensitively against
        /// four localized names, and any other title, including one that matches none, opens
        /// TreatmentPage.
        /// </summary>
        public async Task FullInspection()
        {
            await MopupService.Instance.PushAsync(new FullInspectionPopup(HivesData.ApiaryName, async title =>
            {
                if (title.ToLower() == AppResources.Temperament.ToLower())
                {
                    // Seeded with the hive number, the queen date of birth as text and the current
                    // temperament. The chosen value is cast to int for the server model and to
                    // byte for the in-memory record.
                    await MopupService.Instance.PushAsync(new TemperamentPopup(HivesData.HivesNumber, HivesData.QueenDOB.ToString(), HivesData.Temperament, async val =>
                    {
                        TemperamentModelNew tm = new TemperamentModelNew();
                        tm.HiveID = HivesData.HiveID;
                        tm.CreatedBy = CommanDetails.UserID;
                        tm.CurrentSetting = (int)val;

                        if (Constants.Internet == true)
                        {
                            IsBusy = true;
                            LoadingText = AppResources.Pleasewait;
                            var result = await ApiCall.SaveTemperament(tm);
                            IsBusy = false;
                            // HivesData.Temperament changes only after a successful save, so the
                            // next temperament popup opens with the value the server accepted.
                            if (result.ErrorCode == 0)
                            {
                                HivesData.Temperament = (byte)val;
                                await Toast.Make(AppResources.TemperamentDetailsHasBeenSavedSuccessfully, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage), true);
                            }
                        }
                        else
                        {
                            // This one UniqueID ties the temperament row to its index row.
                            tm.UniqueID = Guid.NewGuid();

                            int res_local = await localEnvironmentalHelper.AddTemperamentInLocalDb(tm);

                            // The index row stores the chosen value as text in Description, and
                            // the label "Temperament" in Type.
                            LocalDBIndexModel localDBIndexModel = new LocalDBIndexModel()
                            {
                                IndexID = Guid.NewGuid(),
                                Type = "Temperament",
                                Description = val.ToString(),
                                UniqueID = tm.UniqueID,
                            };
                            // Only a return of exactly 1 counts as saved, and only then are the
                            // index row written and the in-memory temperament changed.
                            if (res_local == 1)
                            {
                                await localEnvironmentalHelper.AddLocalDBIndex(localDBIndexModel);
                                HivesData.Temperament = (byte)val;
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.SavedSuccessfullyLocalDatabase));
                            }
                            else
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.SomethingWentWrongDataIsNotSaved), true);
                        }
                    }), true);
                }
                else if (title.ToLower() == AppResources.ColonyLoss.ToLower())
                {
                    // ColonyLoss, Inspection and Treatment pages all receive the same HivesData
                    // object under the "obj" key.
                    await NavigationPage.NavigateAsync("ColonyLossPage", ("obj", HivesData));
                }                
                else if (title.ToLower() == AppResources.Inspection.ToLower())
                {
                    await NavigationPage.NavigateAsync("InspectionPage", ("obj", HivesData));
                }
                else if (title.ToLower() == AppResources.QuickInspection.ToLower())
                {
                    await QuickInspection(false);
                }
                else
                {
                    await NavigationPage.NavigateAsync("TreatmentPage", ("obj", HivesData));
                }
            }), true);
        }
        /// <summary>
        /// Checks camera permission first. If it is refused, a popup offers the settings screen and
        /// the method returns without opening the camera. A null result, or a null Item1, means no
        /// picture was taken, and nothing is saved.
        /// </summary>
        public async Task TakePicture()
        {
            if (await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera()) != PermissionStatus.Granted)
            {
                await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.CameraPermission, () =>
                {
                    AppInfo.Current.ShowSettingsUI();
                }), true);
                return;
            }

            var Result = await CommanHelper.CameraService(false);

            if (Result?.Item1 != null)
            {
                Guid UniqueID = Guid.NewGuid();
                if (Constants.Internet == true)
                {
                    try
                    {
                        TakePictureModel PictureModel = new TakePictureModel();
                        PictureModel.HiveID = HivesData.HiveID;
                        // Online, the raw picture data is sent in HivePictureData. Offline, it is
                        // serialized to JSON and stored in HivePictureStr instead.
                        PictureModel.HivePictureData = Result.Item1;
                        PictureModel.CreatedBy = CommanDetails.UserID;
                        PictureModel.UniqueID = Guid.NewGuid();

                        IsBusy = true;
                        var Data = await ApiCall.PostHiveImageUrl(PictureModel);
                        IsBusy = false;
                        if (Data.IsSuccess)
                        {
                            await Toast.Make(AppResources.Picturehasbeensaved, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, Data.ErrorMessage), true);
                        }
                    }
                    catch (Exception ex)
                    { }
                }
                else
                {
                    TakePictureModel PictureModel = new TakePictureModel();

                    PictureModel.HiveID = HivesData.HiveID;
                    // JSON serialization turns the picture into a string the local database can
                    // hold until it is sent later.
                    PictureModel.HivePictureStr = Newtonsoft.Json.JsonConvert.SerializeObject(Result.Item1);
                    PictureModel.CreatedBy = CommanDetails.UserID;
                    PictureModel.UniqueID = Guid.NewGuid();
                    IsBusy = true;
                    int res_Local = await localEnvironmentalHelper.AddTakePictureInLocalDb(PictureModel);
                    IsBusy = false;
                    LocalDBIndexModel TakePic = new LocalDBIndexModel()
                    {
                        IndexID = Guid.NewGuid(),
                        Type = "Take Pic",
                        Description = AppResources.Picture,
                        UniqueID = PictureModel.UniqueID,
                    };
                    // As with temperament, the index row is added only when the insert returned
                    // exactly 1. This success popup uses the Success title.
                    if (res_Local == 1)
                    {
                        await localEnvironmentalHelper.AddLocalDBIndex(TakePic);
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.SavedSuccessfullyLocalDatabase), true);
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.SomethingWentWrongDataIsNotSaved));
                    }
                }
            }
        }

        /// <summary>
        /// Shared by quick inspection (false) and to-do (true). The flag picks the toast text, the
        /// index Type and the popup's mode. A null or empty day count becomes "0" and so 0; "7"
        /// gives 7. Text that is not a whole number makes Convert.ToInt32 throw inside the
        /// callback.
        /// </summary>
        public async Task QuickInspection(bool IsToDo)
        {
            await MopupService.Instance.PushAsync(new QuickInspectionPopup(async (string Description, string Number) =>
            {
                // Set before the branch because both the online model and the offline prefix logic
                // read Constants.ScanData.
                Constants.ScanData = HivesData.QrCodeData;
                if (Constants.Internet == true)
                {
                    IsBusy = true;
                    QuickWithNotes quickWithNotes = new QuickWithNotes() { QrCodeData = Constants.ScanData, IsToDo = IsToDo, Notes = Description, NumberofDay = Convert.ToInt32(String.IsNullOrEmpty(Number) ? "0" : Number) };
                    var data = await ApiCall.HiveQuickInspectionWithNote(quickWithNotes);
                    IsBusy = false;
                    if (data.IsSuccess)
                    {
                       
                        await Toast.Make((IsToDo ? AppResources.ToDo1 : AppResources.QuickInspection) + " " + AppResources.Savedsuccessfully, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, data.ErrorMessage), true);
                    }
                }
                else
                {
                    QuickWithNotes QuickData = new QuickWithNotes();
                    QuickData.UniqueID = Guid.NewGuid();
                    // Offline records need an owner prefix. QR data "H12" for a user named "owner"
                    // is stored as "owner/H12", while data that already contains a slash is kept
                    // as it is.
                    if (!Constants.ScanData.Contains("/"))
                    {
                        QuickData.QrCodeData = CommanDetails.UserName + "/" + Constants.ScanData;
                    }
                    else
                    {
                        QuickData.QrCodeData = Constants.ScanData;
                    }
                    QuickData.IsToDo = IsToDo;
                    QuickData.Notes = Description;
                    QuickData.NumberofDay = Convert.ToInt32(String.IsNullOrEmpty(Number) ? "0" : Number);
                    // The index row below is written only when this insert returned 1, and the
                    // saved or failed message depends on both.
                    var res_local = await localEnvironmentalHelper.AddToDoInLocalDb(QuickData);
                    LocalDBIndexModel LocalDBIndexModelObject = new LocalDBIndexModel()
                    {
                        IndexID = Guid.NewGuid(),
                        Type = IsToDo ? "ToDo" : "Quick Insp",
                        Description = Description,
                        UniqueID = QuickData.UniqueID
                    };
                    // When the record insert did not return 1, the index insert is skipped and 0
                    // is used, which leads to the failure popup.
                    var QuickInspectionInDB = res_local == 1 ? await localEnvironmentalHelper.AddLocalDBIndex(LocalDBIndexModelObject) : 0;
                    if (QuickInspectionInDB == 1)
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(IsToDo ? AppResources.ToDo1 : AppResources.QuickInspection, AppResources.SavedSuccessfullyLocalDatabase), true);
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.SomethingWentWrongDataIsNotSaved));
                    }
                }
            }, IsToDo), true);
        }
        /// <summary>
        /// Loads all apiaries and drops the hive's current one, matched by trimmed,
        /// case-insensitive name, so it is not offered as a destination. The popup's callback
        /// receives the chosen apiary and moves this single hive there.
        /// </summary>
        public async Task MoveHive()
        {
            IsBusy = true;
            var data = await ApiCall.GetApries();
            IsBusy = false;
            if (data.IsSuccess)
            {
                data.Data.Remove(data.Data.Where(x => x.ApiaryName.Trim().ToLower() == HivesData.ApiaryName.Trim().ToLower()).FirstOrDefault());
                await MopupService.Instance.PushAsync(new MoveHive(HivesData.ApiaryName, HivesData.HivesNumber, data.Data, async x =>
                {
                    IsBusy = true;
                    // The move model takes a list of hives, but here it always holds just this
                    // hive's ID.
                    var MoveHivesData = new MovingHivesModel()
                    {
                        ApiaryID = x.ApiaryID,
                        HiveDetails = new List<HiveDetails>
                        {
                            new HiveDetails
                            {
                                HiveID = HivesData.HiveID
                            }
                        }
                    };
                    var ApiData = await ApiCall.MovingHivesApi(MoveHivesData);
                    IsBusy = false;
                    if (ApiData.IsSuccess)
                    {
                        await Toast.Make(AppResources.Hivemovesuccessfully, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                        /// Checking location Permission before navigating to MapPage.
                        if (await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.LocationWhenInUse()) != PermissionStatus.Granted)
                        {
                            await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () =>
                            {
                                AppInfo.Current.ShowSettingsUI();
                            }), true);
                            return;
                        }
                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/MapPage");
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, ApiData.ErrorMessage), true);
                    }
                }), true);
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, data.ErrorMessage), true);
            }
        }

        /// <summary>
        /// Clears the hive's previous colony history on the server. A failure shows the server's
        /// message but does not throw, so the caller continues either way.
        /// </summary>
        public async Task ReuseQRCode()
        {
            IsBusy = true;
            var data = await ApiCall.ReuseQRCodeApi(HivesData.HiveID);
            IsBusy = false;
            if (data.IsSuccess)
            {
                await Toast.Make(AppResources.HistoryAndRecordsForPreviousColonyRemoved, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, data.ErrorMessage), true);
            }
        }
        /// <summary>
        /// Opens the same popup as quick inspection, with IsToDo set to true, so the entry is saved
        /// and labelled as a to-do.
        /// </summary>
        public DelegateCommand ToDoCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await QuickInspection(true);
                });
            }
        }
        #endregion
    }
}
