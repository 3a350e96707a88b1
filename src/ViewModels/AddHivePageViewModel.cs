/*
 * Backs a page that records a new hive for a scanned code. It loads apiary and hive-type choices,
 * lets the user pick both from list popups, take an optional photo and enter colony and super
 * counts, then saves. Constants.Internet decides each data path. Online, the lists come from
 * ApiCall and the hive is sent with GetQRCodeExistUrl. Offline, the lists are read from the local
 * database through LocalEnvironmentalHelper, and the hive is stored there with an index row. The
 * constructor sets the title and starts loading, Initialize supplies the hive model whose HiveID
 * every save reads, and Save checks its inputs before sending anything.
 */
using CommunityToolkit.Maui.Alerts;
using Microsoft.Maui.ApplicationModel;
using Mopups.Services;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using fentaTo;
using rentaLix;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;
using Media = Plugin.Media.CrossMedia;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels
{
    public class AddHivePageViewModel : ViewModelBase
    {

        /// <summary>
        /// Created in the constructor and used for every offline read (apiaries, hive types) and
        /// every offline write (hive row, index row).
        /// </summary>
        readonly LocalEnvironmentalHelper localEnvironmentalHelper;

        /// <summary>
        /// Property Binding
        /// </summary>

        private string _ApiaryNumber;
        private string _Apiary;
        private bool _IsDOB;
        /// <summary>
        /// Starts as the localized prompt to select a DOB; no code here changes it.
        /// </summary>
        private string _DOBMessage = AppResource.AppResources.PleaseselectyourDOB;
        private string _Hive;
        private string _DOB;
        private string _Colonies;
        private string _Supers;
        /// <summary>
        /// Stays null until GetApries finishes. Online it takes response.Data even when the call
        /// failed.
        /// </summary>
        public ObservableCollection<ApriesModel> ApriesList { get; private set; }
        /// <summary>
        /// Filled by GetHives and handed unchanged to the hive-type popup, so each item's Value
        /// must parse as an int when the hive is saved.
        /// </summary>
        public List<ItemModelNew> HiveList { get; private set; }
        /// <summary>
        /// Null means no picture yet. Save uses this to decide whether to ask the user to take one
        /// first.
        /// </summary>
        public byte[] ImageBytes { get; private set; }

        public string ApiaryNumber
        {
            get => _ApiaryNumber;
            set => SetProperty(ref _ApiaryNumber, value);
        }
        public string Apiary
        {
            get => _Apiary;
            set => SetProperty(ref _Apiary, value);
        }
        public bool IsDOB
        {
            get => _IsDOB;
            set => SetProperty(ref _IsDOB, value);
        }
        public string DOBMessage
        {
            get => _DOBMessage;
            set => SetProperty(ref _DOBMessage, value);
        }
        /// <summary>
        /// Set only by the apiary popup callback, which parses the chosen item's string Value back
        /// into an int.
        /// </summary>
        public int ApiaryId { get; private set; }
        public string Hive
        {
            get => _Hive;
            set => SetProperty(ref _Hive, value);
        }

        /// <summary>
        /// Kept as the popup item's string Value. It is converted with Convert.ToInt32 only when
        /// the hive is saved.
        /// </summary>
        public string HiveId { get; private set; }
        public string DOB
        {
            get => _DOB;
            set => SetProperty(ref _DOB, value);
        }
        public string Colonies
        {
            get => _Colonies;
            set => SetProperty(ref _Colonies, value);
        }

        public string Supers
        {
            get => _Supers;
            set => SetProperty(ref _Supers, value);
        }

        /// <summary>
        /// Comes from the "Hive" navigation parameter. Every save reads its HiveID, so the page
        /// relies on being opened with that parameter.
        /// </summary>
        public HivesQrCodeModel HivesQrCodeModel { get; private set; }


        public AddHivePageViewModel(INavigationService navigationService) : base(navigationService)
        {
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
            // With a slash in the scanned text, only the part between the first and second slash
            // is shown. For example, "abc/123" gives the AddHive text followed by " (123)", and
            // "a/b/c" gives " (b)".
            if (Constants.ScanData.Contains("/"))
            {
                Title = AppResource.AppResources.AddHive + " (" + Constants.ScanData.Split('/')[1] + ")";
            }
            else
            {
                Title = AppResource.AppResources.AddHive + " (" + Constants.ScanData + ")";
            }
            // The returned task is not awaited, so the constructor returns while IsBusy is still
            // true and both lists are still loading.
            CallApi();
        }
        public override void Initialize(INavigationParameters parameters)
        {
            // With no parameters at all, HivesQrCodeModel stays null and both counts keep their
            // previous values. A missing "Hive" key or an object of another type also leaves
            // HivesQrCodeModel null, because of the as cast.
            if (parameters.Count != 0)
            {
                HivesQrCodeModel = parameters["Hive"] as HivesQrCodeModel;
                // Both counts start at "1", which passes the numeric check in SaveCommand without
                // any edit.
                Supers = "1";
                Colonies = "1";
            }
        }

        public async Task CallApi()
        {
            try
            {
                IsBusy = true;
                // Apiaries and hive types load in parallel. The finally block clears IsBusy only
                // after both finish, whether they succeed or throw; a throw is shown to the user.
                await Task.WhenAll(GetApries(), GetHives());

            }
            catch (Exception ex)
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, ex.Message));
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task GetApries()
        {
            if (Constants.Internet)
            {
                // The list is assigned before the success check, so on failure the user sees the
                // error and the list holds whatever Data the response carried.
                var response = await ApiCall.GetApries();
                ApriesList = response.Data;
                if (!response.IsSuccess)
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, response.ErrorMessage));
            }
            else
            {
                // The local rows are wrapped in a new ObservableCollection, so the offline path
                // gives the same type the online path returns.
                var apiaries = await localEnvironmentalHelper.Get_DownloadedApiary_FromLocalDB();
                ApriesList = new ObservableCollection<ApriesModel>(apiaries);
            }



        }

        public async Task GetHives()
        {
            if (Constants.Internet)
            {
                // As with apiaries, HiveList takes Data before IsSuccess is checked.
                var response = await ApiCall.GetHives();
                HiveList = response.Data;
                if (!response.IsSuccess)
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, response.ErrorMessage));
            }
            else
            {
                HiveList = await localEnvironmentalHelper.Get_DownloadedHiveList_FromLocalDB();
            }
        }

        public DelegateCommand CameraCommand => new DelegateCommand(async () =>
        {
            // A null result leaves any earlier picture in place. Otherwise the first tuple item
            // holds the image bytes.
            var result = await CommanHelper.CameraService();
            if (result == null)
            {
                return;
            }
            ImageBytes = result.Item1;
        });

        public DelegateCommand ApiaryCommand => new DelegateCommand(async () =>
        {
            // Each apiary becomes a popup item with its ID as a string. If ApriesList is still
            // null, the popup gets a null list.
            await MopupService.Instance.PushAsync(new HiveListPopup(ApriesList?.Select(a => new ItemModelNew { Text = a.ApiaryName, Value = a.ApiaryID.ToString() }).ToList(), x =>
            {
                Apiary = x.Text;
                // int.Parse reverses the ToString above; for example, ApiaryID 7 becomes Value "7"
                // and then ApiaryId 7 again.
                ApiaryId = int.Parse(x.Value);
            }));
        });

        public DelegateCommand HiveCommand => new DelegateCommand(async () =>
        {
            // The popup callback copies the chosen item's display text into Hive and its Value
            // into HiveId.
            await MopupService.Instance.PushAsync(new HiveListPopup(HiveList, x =>
            {
                Hive = x.Text;
                HiveId = x.Value;
            }));
        });

        public DelegateCommand SaveCommand => new DelegateCommand(async () =>
        {
            try
            {
                // The checks run in a fixed order: apiary and hive selected, DOB flag clear,
                // numeric counts, then a picture. Each failure shows one alert and stops; the
                // finally block still clears IsBusy.
                if (string.IsNullOrEmpty(Hive) || string.IsNullOrEmpty(Apiary))
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, AppResource.AppResources.ApiaryHiverequird));
                    return;
                }
               
                
                // IsDOB is never set in this class. While it is true, every save is refused.
                if (IsDOB)
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, AppResource.AppResources.PleaseentervalidDOB));
                    return;
                }
                // Empty or non-numeric counts are rejected here, before Convert.ToInt32 reads them
                // below.
                if (!int.TryParse(Colonies, out _) || !int.TryParse(Supers, out _))
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, AppResource.AppResources.SupersAndColoniesequired));
                    return;
                }
                // Without a picture, the save waits for the user's answer in a yes/no popup. Both
                // local functions are its callbacks, and they run after this command has already
                // left its try block.
                if (ImageBytes == null)
                {
                    // Asks for camera permission and captures a photo, closing the topmost popup
                    // if one is open. It only stores the bytes, so the user presses Save again,
                    // and this time the picture prompt is skipped.
                    async void TakePicture()
                    {
                        await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
                        var result = await CommanHelper.CameraService();
                        if (MopupService.Instance.PopupStack.Any())
                        {
                            await MopupService.Instance.PopAsync();
                        }
                        if (result == null)
                        {
                            return;
                        }
                        ImageBytes = result.Item1;
                    }
                    // Runs on Skip, normally with ImageBytes still null. It repeats the online and
                    // offline save below.
                    async void SaveHive()
                    {
                        if (rentaLix.ServiceConfiguration.Constants.Internet)
                        {
                            IsBusy = true;
                            // A new UniqueID is generated on each attempt, so two saves of the
                            // same form send two distinct records.
                            var response = await ApiCall.GetQRCodeExistUrl(new HiveQrCode()
                            {
                                UniqueID = Guid.NewGuid(),
                                ApiaryID = ApiaryId,
                                HiveID = HivesQrCodeModel.HiveID,
                                Colonies = Convert.ToInt32(Colonies),
                                HiveTypeID = Convert.ToInt32(HiveId),
                                HivePictureData = ImageBytes,
                                QueenDOB = DOB,
                                Sup = Convert.ToInt32(Supers),
                                CreatedBy = CommanDetails.UserID,
                                ModifyBy = CommanDetails.UserID
                            });

                            IsBusy = false;
                            if (response.IsSuccess)
                            {
                                IsBusy = true;
                                // The leading slash makes Prism navigate to an absolute path,
                                // replacing the navigation stack with the dashboard and home page.
                                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");

                                IsBusy = false;
                                var toast = Toast.Make(AppResource.AppResources.Hivedetailshasbeensavedsuccessfully);
                                var cancellationTokenSource = new CancellationTokenSource();

                                await toast.Show(cancellationTokenSource.Token);

                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, response.ErrorMessage));
                            }
                        }
                        else
                        {
                            HiveQrCode HiveQrCodeData = new HiveQrCode()
                            {
                                UniqueID = Guid.NewGuid(),
                                ApiaryID = ApiaryId,
                                HiveID = HivesQrCodeModel.HiveID,
                                Colonies = Convert.ToInt32(Colonies),
                                HiveTypeID = Convert.ToInt32(HiveId),
                                HivePictureData = ImageBytes,
                                QueenDOB = DOB,
                                Sup = Convert.ToInt32(Supers),
                                CreatedBy = CommanDetails.UserID,
                                ModifyBy = CommanDetails.UserID,
                            };


                            // Newtonsoft serializes a byte array as a base64 JSON string, which is
                            // kept alongside the raw bytes for local storage.
                            if (ImageBytes != null)
                            {
                                HiveQrCodeData.HivePictureDataStr = JsonConvert.SerializeObject(ImageBytes);
                            }
                            var res_local = await localEnvironmentalHelper.Add_OfflineAddHive_InLocalDb(HiveQrCodeData);
                            // The index row carries the hive's UniqueID, which links it to the
                            // hive record written just above.
                            var LocalDBIndex = new LocalDBIndexModel()
                            {


                                IndexID = Guid.NewGuid(),
                                Type = "AddHive",
                                Description = "Add Hive",
                                UniqueID = HiveQrCodeData.UniqueID



                            };

                            // The index row is written only after the hive was, and a result of 1
                            // for both confirms the local save; the page goes back when the alert
                            // is dismissed.
                            if (res_local == 1 && await localEnvironmentalHelper.AddLocalDBIndex(LocalDBIndex) == 1)
                            {

                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Success, AppResource.AppResources.SavedSuccessfullyLocalDatabase, async () =>
                                {
                                    await NavigationPage.GoBackAsync();
                                }));



                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, AppResource.AppResources.SomethingWentWrongDataIsNotSaved));
                            }

                        }
                    }
                    // Take_Picture is wired to TakePicture and Skip to SaveHive, in the same
                    // argument order as the two callbacks.
                    await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResource.AppResources.Alert, AppResource.AppResources.DoYouWantTakePicture,
                        TakePicture, SaveHive, AppResource.AppResources.Take_Picture, AppResource.AppResources.Skip));
                    return;
                }
                // From here on ImageBytes is set, so the hive is always sent or stored with its
                // picture.
                if (Constants.Internet)
                {
                    IsBusy = true;
                    // The counts and HiveId were checked or chosen earlier. An empty HiveId would
                    // still make Convert.ToInt32 throw, and the catch below shows that message.
                    var response = await ApiCall.GetQRCodeExistUrl(new HiveQrCode()
                    {
                        UniqueID = Guid.NewGuid(),
                        ApiaryID = ApiaryId,
                        HiveID = HivesQrCodeModel.HiveID,
                        Colonies = Convert.ToInt32(Colonies),
                        HiveTypeID = Convert.ToInt32(HiveId),
                        HivePictureData = ImageBytes,
                        QueenDOB = DOB,
                        Sup = Convert.ToInt32(Supers),
                        CreatedBy = CommanDetails.UserID,
                        ModifyBy = CommanDetails.UserID
                    });

                    IsBusy = false;
                    if (response.IsSuccess)
                    {
                        IsBusy = true;
                        // After the stack is reset, the success toast is shown over the home page.
                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");
                        IsBusy = false;
                        var toast = Toast.Make(AppResource.AppResources.Hivedetailshasbeensavedsuccessfully);
                        // The token source is never cancelled, so the toast runs for its normal
                        // duration.
                        var cancellationTokenSource = new CancellationTokenSource();

                        await toast.Show(cancellationTokenSource.Token);
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, response.ErrorMessage));
                    }
                }
                else
                {
                    

                    // The offline record has the same fields as the online request, plus the
                    // serialized picture below.
                    HiveQrCode HiveQrCodeData = new HiveQrCode()
                    {
                        UniqueID = Guid.NewGuid(),
                        ApiaryID = ApiaryId,
                        HiveID = HivesQrCodeModel.HiveID,
                        Colonies = Convert.ToInt32(Colonies),
                        HiveTypeID = Convert.ToInt32(HiveId),
                        HivePictureData = ImageBytes,
                        QueenDOB = DOB,
                        Sup = Convert.ToInt32(Supers),
                        CreatedBy = CommanDetails.UserID,
                        ModifyBy = CommanDetails.UserID

                    };
                    if (ImageBytes != null)
                    {
                        HiveQrCodeData.HivePictureDataStr = JsonConvert.SerializeObject(ImageBytes);
                    }
                    var res_local = await localEnvironmentalHelper.Add_OfflineAddHive_InLocalDb(HiveQrCodeData);
                    var LocalDBIndex = new LocalDBIndexModel()
                    {


                        IndexID = Guid.NewGuid(),
                        Type = "AddHive",
                        Description = "Add Hive",
                        UniqueID = HiveQrCodeData.UniqueID



                    };

                    // Both local writes must report exactly 1; any other value shows the not-saved
                    // alert and the page stays open.
                    if (res_local == 1 && await localEnvironmentalHelper.AddLocalDBIndex(LocalDBIndex) == 1)
                    {

                        // The page goes back only when this success alert runs its callback, so
                        // the form stays visible until then.
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Success, AppResource.AppResources.SavedSuccessfullyLocalDatabase, async () =>
                        {
                            await NavigationPage.GoBackAsync();
                        }));



                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, AppResource.AppResources.SomethingWentWrongDataIsNotSaved));
                    }


                }
            }
            catch (Exception ex)
            {
                // Any exception thrown in this command's own body, including a failed int
                // conversion or a failed service call, is shown as an alert with its message.
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, ex.Message));
            }
            finally
            {
                // This runs on every exit, including the early returns and the return after the
                // picture prompt, so the spinner never stays on from this command.
                IsBusy = false;
            }



        });

        public DelegateCommand CancelCommand => new DelegateCommand(async () =>
        {
            // Leaves the page without saving; values already entered are not stored anywhere.
            await NavigationPage.GoBackAsync();

        });
    }
}
