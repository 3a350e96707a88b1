/*
 * Decides what happens after a hive code is entered, based on the user's role. An inspector's code
 * is looked up and opens the inspection page. A professional beekeeper's code goes through
 * GoToHiveHistory. When online, that method asks the server about the code and then may offer to
 * add the hive, take a picture, or show pending to-dos (via LoadTodo) before opening the hive task
 * page; when offline it uses the local database instead. IsBusy is raised around each server call,
 * Constants.ScanData holds the last code, and after failures IsBarCodeDetecting, _isProcessing and
 * IsScanning are restored so scanning can continue.
 */
using static rentaLix.ServiceConfiguration.Constants;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using Newtonsoft.Json;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;
using Maui.GoogleMaps;
using Mopups.Interfaces;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels
{
    /// <summary>
    /// Class for Peltavia hive Functionality
    /// </summary>
    public class PeltaviaHiveActionClass : ViewModelBase
    {
        /// <summary>
        /// Both callbacks of the popup opened in TakeHiveId clear this flag, so it is reset however
        /// that popup ends.
        /// </summary>
        public bool LongPress { get; set; }
        public bool IsbkIsScanQR { get; set; }

        /// <summary>
        /// Starts true. This class only ever sets it back to true, which it does after failed
        /// lookups.
        /// </summary>
        bool isBarCodeDetecting = true;

        private readonly LocalEnvironmentalHelper localEnvironmentalHelper;

        public PeltaviaHiveActionClass(INavigationService navigationService) : base(navigationService)
        {
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
        }

        #region Property
        private bool _isScanning;
        public bool IsScanning
        {
            get { return _isScanning; }
            set { SetProperty(ref _isScanning, value); }
        }

        /// <summary>
        /// This is a public field rather than a property, so changing it raises no change
        /// notification. The error alerts in GoToHiveHistory reset it to false together with
        /// IsScanning.
        /// </summary>
        public bool _isProcessing = false;
        #endregion

        #region Methods

        /// <summary>
        /// Declared async void, so callers cannot await it. The real work runs later, in the
        /// popup's callbacks, after a hive number has been supplied.
        /// </summary>
        public async void TakeHiveId()
        {
            await MopupService.Instance.PushAsync(new GetHivePopUp( async (hiveNumber) =>
            {
                // The typed code is stored before the role check, so ScanData holds it for every
                // role. GoToHiveHistory may later overwrite it with the server's QrCodeData.
                ServiceConfiguration.Constants.ScanData = hiveNumber;
                // For roles other than these two, nothing happens beyond clearing LongPress.
                if (CommanDetails.UserRole == ServiceConfiguration.UserRole.BeeInspector)
                    await InspectionPage(hiveNumber);
                else if (CommanDetails.UserRole == ServiceConfiguration.UserRole.ProfessionalBeeKeeper)
                    await GoToHiveHistory(hiveNumber);
             
                 LongPress = false;
            }, async () =>
            {
                LongPress = false;
            }));
        }
        /// <summary>
        /// Plays the sound/vibration feedback and then fetches the hive's details. On success it
        /// navigates with an absolute route and passes result.Data under the key "obj". On failure,
        /// closing the alert leads to PelmemexView with "Page" set to the Hive text.
        /// </summary>
        public async Task InspectionPage(string HiveNumber)
        {
            new SoundVibrateSevice().PlaySoundVibrate();
            IsBusy = true;
            var result = await ApiCall.GetHiveDetailsFromHiveScanApi(HiveNumber);
            IsBusy = false;
            if (result.IsSuccess)
                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/BeeInspectorInspectionPage", ("obj", result.Data));
            else
            {
                // Detection is re-enabled before the alert is pushed. In GoToHiveHistory's error
                // branches the reset happens inside the alert's callback instead.
                IsBarCodeDetecting = true;
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage, async () =>
                {
                    await NavigationPage.NavigateAsync("NavigationPage/PelmemexView",
                    ("Page", AppResources.Hive));
                }));
        }
          }
        /// <summary>
        /// The setter goes through SetProperty, which raises a change notification only when the
        /// value actually differs.
        /// </summary>
        public bool IsBarCodeDetecting
        {
            get { return isBarCodeDetecting; }
            set { SetProperty(ref isBarCodeDetecting, value); }
        }
        /// <summary>
        /// Static, so one value is shared by every instance. It is set only in the offline branch
        /// of GoToHiveHistory.
        /// </summary>
        public static string ScanHive { get; set; }
        /// <summary>
        /// The offline path first checks that any local scan data exists and then looks up this
        /// code. A hive with zero colonies goes to AddHivePage; otherwise any locally saved to-do
        /// is offered before the hive information popup.
        /// </summary>
        public async Task GoToHiveHistory(string HiveNumber)
        {
            // Online, the server decides the route by error code: 0 means the hive exists, 1 means
            // a new code, and any other code, as a failed call gives, means an alert followed by
            // resumed scanning.
            if (ServiceConfiguration.Constants.Internet)
            {
                IsBusy = true;
                var data = await ApiCall.QrCodeExistUrl(HiveNumber);
                IsBusy = false;
                // The checks run in a fixed order: zero colonies, then no picture (HivesPictureID
                // 0), then straight to LoadTodo. A hive with zero colonies and no picture
                // therefore gets the colonies prompt, never the picture prompt.
                if (data.ErrorCode == 0)
                {
                    // Replaces the typed code with the code data the server returned for this
                    // hive.
                    ServiceConfiguration.Constants.ScanData = data.Data.QrCodeData;
                    if (data.Data.Colonies == 0)
                    {
                        // Choosing the first action opens AddHivePage for this hive; choosing the
                        // second continues to the to-do check as if the hive had colonies.
                        await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResources.Alert, AppResources.ThishivehasZeroColonies, async () =>
                        {
                            await NavigationPage.NavigateAsync("AddHivePage",
                    ("Hive", data.Data));
                        }, async () =>
                        {
                            await LoadTodo(data.Data);
                        }));
                    }
                    else if (data.Data.HivesPictureID == 0)
                    {
                        await MopupService.Instance.PushAsync(new HiveePicPopup( async (x) =>
                        {
                            // The choice is compared with the localized TakePicture text. Any
                            // other choice goes to the else branch, which posts a record with no
                            // picture data.
                            if (x == AppResources.TakePicture)
                            {
                                // If camera permission is refused, the alert's action opens the
                                // app's settings. The return skips the PopAsync and the upload
                                // below, so nothing is posted.
                                if (await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera()) != PermissionStatus.Granted)
                                {
                                    await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert,AppResources.CameraPermission, () => {
                                        Microsoft.Maui.ApplicationModel.AppInfo.ShowSettingsUI();
                                    }));
                                    return;
                                }

                                // Item1 of the returned tuple is used as the picture bytes for the
                                // upload.
                                var photo = await CommanHelper.CameraService(false);
                                // Closes the topmost popup whether or not a photo was returned.
                                await MopupService.Instance.PopAsync();
                                if (photo != null)
                                {
                                    TakePictureModel takePicture = new TakePictureModel
                                    {
                                        HiveID = data.Data.HiveID,
                                        HivePictureData = photo.Item1,
                                        CreatedBy = CommanDetails.UserID,
                                        UniqueID = Guid.NewGuid()
                                    };
                                    IsBusy = true;
                                    var value = await ApiCall.PostHiveImageUrl(takePicture);
                                    IsBusy = false;
                                    if (value.IsSuccess)
                                    {
                                        // The new history id is copied onto data.Data, so the
                                        // information popup and HiveTaskPage both receive it.
                                        data.Data.HivesPictureHistoryID = value.Data.HivesPictureHistoryID;
                                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.Picturehasbeensaved, async () =>
                                        {
                                            // Closing the success alert opens the hive information
                                            // popup, and that popup's callback navigates to
                                            // HiveTaskPage with an absolute route.
                                            await MopupService.Instance.PushAsync(new HiveInformationPopup(data.Data, async (z) =>
                                            {
                                                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                                 ("Hive", data.Data));
                                            }));
                                        }));
                                    }
                                    else
                                    {
                                        // Only detection is re-enabled here; _isProcessing and
                                        // IsScanning are left as they were.
                                        IsBarCodeDetecting = true;
                                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, value.ErrorMessage));
                                    }
                                }
                                photo = null;
                            }
                            else
                            {
                                // Even without a picture a record is posted, so the hive still
                                // gets a picture history id before the information popup is shown.
                                byte[] file = null;
                                TakePictureModel takePicture = new TakePictureModel
                                {
                                    HiveID = data.Data.HiveID,
                                    HivePictureData = file,
                                    CreatedBy = CommanDetails.UserID,
                                    UniqueID = Guid.NewGuid()
                                };
                                IsBusy = true;
                                var value = await ApiCall.PostHiveImageUrl(takePicture);
                                IsBusy = false;
                                if (value.IsSuccess)
                                {
                                    data.Data.HivesPictureHistoryID = value.Data.HivesPictureHistoryID;
                                    await MopupService.Instance.PushAsync(new HiveInformationPopup(data.Data, async (z) =>
                                    {
                                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                         ("Hive", data.Data));
                                    }));
                                }
                            }
                        }));
                    }
                    else
                    {
                        await LoadTodo(data.Data);

                    }
                }
                else if (data.ErrorCode == 1)
                {
                    // Error code 1 sends the returned data to AddHivePage so the new code can be
                    // registered as a hive.
                    await NavigationPage.NavigateAsync("AddHivePage",
                     ("Hive", data.Data));
                }
                else if (data.ErrorCode == 2)
                {
                    // For error code 2 and any other failure the barcode detector is re-enabled
                    // after the alert is closed, and scanning resumes.
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, data.ErrorMessage, async () =>
                    {
                        IsBarCodeDetecting = true;
                        _isProcessing = false;
                        IsScanning = true;
                    }));
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, data.ErrorMessage, () =>
                    {
                        IsBarCodeDetecting = true;
                        _isProcessing = false;
                        IsScanning = true;
                    }));
                }
            }
            else
            {
                // The local scan list is used only for its count; the actual lookup happens in
                // Check_offline_ScanInDB.
                var offLineHiveData = await localEnvironmentalHelper.Get_Offline_ScanData_FromLocalDB();
                if (offLineHiveData.Count > 0)
                {
                    HivesQrCodeModel? offlineHive = await localEnvironmentalHelper.Check_offline_ScanInDB(HiveNumber);

                    if (offlineHive != null)
                    {
                        if (offlineHive.Colonies == 0)
                        {
                            await NavigationPage.NavigateAsync("AddHivePage",
                     ("Hive", offlineHive));
                        }
                        else
                        {
                            // ScanHive is stored only for offline hives that have colonies.
                            ScanHive = HiveNumber;

                            // The saved to-do is searched for by the hive's stored QrCodeData, not
                            // by the HiveNumber that was typed.
                            DotoListModel? savedTodo = await localEnvironmentalHelper.Search_offline_ToDoInDB(offlineHive.QrCodeData);
                            if (savedTodo != null)
                            {
                                ObservableCollection<DotoListModel> todos = new ObservableCollection<DotoListModel>();
                                todos.Add(savedTodo);
                                await MopupService.Instance.PushAsync(new ToDoPopUp(todos, async (z) =>
                                {
                                    // On "Delete", the local to-do is removed and awaited before
                                    // the popup is shown. Any other answer is treated as ignore.
                                    // Both paths end at the same hive information popup.
                                    if (z == "Delete")
                                    {
                                        await Task.Run(async () =>
                                        {
                                            await localEnvironmentalHelper.DeleteSavedListToDo(savedTodo);
                                        });
                                        await MopupService.Instance.PushAsync(new HiveInformationPopup(offlineHive, async (y) =>
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                             ("Hive", offlineHive)); ;
                                        }));
                                    }
                                    else  // "Ignore"
                                    {
                                        await MopupService.Instance.PushAsync(new HiveInformationPopup(offlineHive, async (x) =>
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                             ("Hive", offlineHive)); ;
                                        }));
                                    }
                                }));
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new HiveInformationPopup(offlineHive, async (x) =>
                                {
                                    await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                     ("Hive", offlineHive)); ;
                                }));
                            }
                        }
                    }
                    else
                    {
                        // Reached when local data exists but this code is not in it.
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Failed, AppResource.AppResources.InvalidQrCodeIfNewThenPleaselogin));
                    }
                }
            }
        }
        /// <summary>
        /// Does work only when online. For example, UserID 42 and QrCodeData "H1" give GetTodo the
        /// single argument "42&amp;HiveData=H1", which carries both values in one string.
        /// </summary>
        public async Task LoadTodo(HivesQrCodeModel data)
        {
            try
            {
                if (ServiceConfiguration.Constants.Internet)
                {
                    IsBusy = true;
                    LoadingText = AppResource.AppResources.Pleasewait;
                    var response = await ApiCall.GetTodo(CommanDetails.UserID + "&HiveData=" + data.QrCodeData);
                    IsBusy = false;
                    if (response.ErrorCode == 0)
                    {
                        // A non-empty list is shown for a choice first. An empty list goes
                        // straight to the hive information popup.
                        if (response.Data.Count>0)
                        {
                            await MopupService.Instance.PushAsync(new ToDoPopUp(response.Data, async (z) =>
                            { 
                                if (z == "Delete")
                                {
                                    await Task.Run(async () =>
                                    {
                                      // The delete is made by HiveID and its result is not
                                      // checked. The popup opens once the call has been awaited.
                                      await  ApiCall.DeleteToDoReInspectionApi(data.HiveID);
                                    });

                                        await MopupService.Instance.PushAsync(new HiveInformationPopup(data, async (y) =>
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                             ("Hive", data)); ;
                                        }));
                                }
                                else  // "Ignore"
                                {
                                    await MopupService.Instance.PushAsync(new HiveInformationPopup(data, async (x) =>
                                    {
                                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                         ("Hive", data)); ;
                                    }));
                                }
                            }));
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new HiveInformationPopup(data, async (x) =>
                            {
                                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage",
                                 ("Hive", data)); ;
                            }));
                        }
                    }
                    else
                    {
                        // Any non-zero error code shows the server's message under the Failed
                        // title, and the flow stops there.
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Failed, response.ErrorMessage));
                    }
                }


            }
            catch (Exception e)
            {
                // Exceptions raised while this method runs are written to the console and not
                // rethrown, so callers see the method complete normally.
                Console.WriteLine(e.Message);
            }
        }
        #endregion
    }
}
