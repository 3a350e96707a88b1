/*
 * Keeps a phone-side copy of server data for offline use and sends queued offline records back to
 * the server; every page view model inherits this shared state and behaviour. The download pulls
 * each server table and replaces its local copy only when that download succeeds. Offline work is
 * tracked in a local index, and the upload walks that index in order, sending each pending row and
 * deleting it and its index entry only after the server accepts it. A background task sends stored
 * videos and audio to the server in chunks. There are also a once-per-process two-step
 * verification prompt and an update check. Static members (LastPageName, IsFisrtTime) are shared
 * by every instance.
 */
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using fentaTo.AppResource;
using rentaLix.AppDatabase;

using Prism.Mvvm;
using Prism.Ioc;
using Prism.Commands;
using Prism.Navigation;
using System.Collections.ObjectModel;
using rentaLix.Views;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using rentaLix.GlobalPopUpAndLoading;
using Mopups.Services;
using fentaTo.ViewModels;

namespace rentaLix.ViewModels
{

    public class ViewModelBase : BindableBase, IInitialize, INavigationAware, INavigatedAware, IDestructible
    {
        #region INavigation (Prism)

        /// <summary>
        /// Injected Prism navigation service, assigned once in the constructor; derived view models
        /// navigate through it.
        /// </summary>
        protected INavigationService NavigationPage { get; private set; }

        #endregion

        #region ApiCall

        /// <summary>
        /// Each view model builds its own WebServiceManager, local helper and database wrapper in
        /// the constructor, so instances share none of these objects.
        /// </summary>
        public WebServiceManager ApiCall { get; private set; }
        private readonly LocalEnvironmentalHelper localEnvironmentalHelper;
        readonly AppDatabase.AppDatabase appDatabase;
        #endregion

        #region Fields       

        private string _LanguageType = "English";
        /// <summary>
        /// The getter returns only the first three characters, so the default "English" reads back
        /// as "Eng". Any stored value needs at least three characters, and null passes through as
        /// null.
        /// </summary>
        public string LanguageType
        {
            get
            {
                if (_LanguageType == null)
                    return null;
                else
                    return _LanguageType.Substring(0, 3);
            }
            set
            {
                SetProperty(ref _LanguageType, value);
            }
        }
        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                SetProperty(ref title, value);
            }
        }

        /// <summary>
        /// Text shown by the busy overlay; the download and upload methods swap it for their own
        /// messages and never set it back.
        /// </summary>
        private string _LoadingText = fentaTo.AppResource.AppResources.Pleasewait;
        public string LoadingText
        {
            get
            {
                return _LoadingText;
            }
            set
            {
                SetProperty(ref _LoadingText, value);
            }
        }

        /// <summary>
        /// The end year comes from the device clock when the view model is built, so the range is
        /// "2017-" plus the current year.
        /// </summary>
        private string _CopyRight = fentaTo.AppResource.AppResources.CopyrightuWatch + " 2017-" + System.DateTime.Now.Year.ToString();
        public string CopyRight
        {
            get
            {
                return _CopyRight;
            }
            set
            {
                SetProperty(ref _CopyRight, value);
            }
        }

        private string _Logo;
        /// <summary>
        /// The getter ignores the backing field and recomputes the file name on every read from the
        /// test flag and the current user theme. A value assigned through the setter is therefore
        /// replaced on the next read.
        /// </summary>
        public string Logo
        {
            get
            {
                if(Constants.ForTest)
                {
                    if(Microsoft.Maui.Controls.Application.Current.UserAppTheme==Microsoft.Maui.ApplicationModel.AppTheme.Dark)
                    {
                        _Logo = "bee_logo_test_night.png";
                    }
                    else
                    {
                        _Logo = "bee_logo_test.png";
                    }
                }
                else if (Microsoft.Maui.Controls.Application.Current.UserAppTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
                {
                    _Logo = "bee_logo_night.png";
                }
                else
                {
                    _Logo = "bee_logo.png";
                }
                return _Logo;
            }
            set
            {
                SetProperty(ref _Logo, value);
            }
        }       

        private bool _CanExecute = true;
        /// <summary>
        /// Starts true; this file never changes it, so derived classes own its meaning.
        /// </summary>
        public bool CanExecute
        {
            get
            {
                return _CanExecute;
            }
            set
            {
                SetProperty(ref _CanExecute, value);
            }
        }

        /// <summary>
        /// Static, so it holds the runtime type name of whichever view model was navigated to last
        /// across the whole app, not per instance.
        /// </summary>
        public static string LastPageName { get; private set; }

        private bool isBusy;
        /// <summary>
        /// Drives the loading overlay. The long-running methods below set it to true before their
        /// awaited calls and clear it when they finish.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                SetProperty(ref isBusy, value);
            }
        }

        #endregion
        #region CTOR
        /// <summary>
        /// The stored "Country" preference defaults to "English", which LanguageType then shortens
        /// to three letters.
        /// </summary>
        public ViewModelBase(INavigationService navigationService)
        {
            LanguageType = Microsoft.Maui.Storage.Preferences.Get("Country", "English");
            NavigationPage = navigationService;
            appDatabase = new AppDatabase.AppDatabase();
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
            ApiCall = new WebServiceManager();
            // Every view model registers on the default messenger. Sending any MyMessage therefore
            // makes each live registered instance navigate to the login page with an absolute URI,
            // which resets the navigation stack. The registration is weak, so it does not keep the
            // view model alive.
            WeakReferenceMessenger.Default.Register<MyMessage>(this, async (x, y) =>
            {
                await navigationService.NavigateAsync("/OneTimeLoginPage");
            });    
        }
        #endregion

        /// <summary>
        /// Refreshes the local tables in a fixed order: apiaries, hives, the QR code list for the
        /// current user, to-dos, and apiary queens. Each table is deleted and refilled only when
        /// its own call reports success.
        /// </summary>
        public async Task getDatafromServer()
        {
            IsBusy = true;
            LoadingText = fentaTo.AppResource.AppResources.DownloadingLocalData;
            // Each table is replaced only by a download that came back; a failed one keeps what
            // the phone holds.
            var apiRes = await ApiCall.GetApries();
            // The delete runs only after the download succeeded, so a failed request never leaves
            // the table empty.
            if (apiRes.IsSuccess)
            {
                await localEnvironmentalHelper.DeleteAll_DownloadedApiary_FromLocalDB();
                await localEnvironmentalHelper.Add_DownloadedApiary_InLocalDb(apiRes.Data);
            }

            IsBusy = true;
            var HvRes = await ApiCall.GetHives();
            if (HvRes.IsSuccess)
            {
                await localEnvironmentalHelper.DeleteAll_DownloadedHiveList_FromLocalDB();
                await localEnvironmentalHelper.Add_DownloadedHiveList_InLocalDb(HvRes.Data);
            }

            IsBusy = true;
            // Keyed by the logged-in user id held in CommanDetails, unlike the apiary and hive
            // calls above.
            var ListAllHives = await ApiCall.HivesQRCodeList(CommanDetails.UserID);
            if (ListAllHives.IsSuccess)
            {
                await localEnvironmentalHelper.DeleteAll_OfflineScanData();
                foreach (var item in ListAllHives.Data)
                {
                    // Each downloaded QR record gets a fresh Guid before it is stored, so every
                    // refresh gives the same hive a new local UniqueID.
                    item.UniqueID = Guid.NewGuid();
                    await localEnvironmentalHelper.Add_Data_For_OfflineScan_InLocalDb(item);
                }
            }

            IsBusy = true;
            var todoRes = await ApiCall.GetTodo(CommanDetails.UserID.ToString());
            if (todoRes.IsSuccess)
            {
                await localEnvironmentalHelper.DeleteAll_SavedToDoListData();
                await localEnvironmentalHelper.AddAllToDo_SavedListInLocalDb(todoRes.Data);
            }
            IsBusy = true;
            IsBusy = true;
            var queen = await ApiCall.ApiaryQueensAsync();
            if (queen.IsSuccess)
            {
                await localEnvironmentalHelper.DeleteAll_ApiartQueenData();
                await localEnvironmentalHelper.AddAllApiaryQueenInLocalDb(queen.Data);
            }
            IsBusy = true;

            // Treatments are downloaded only when the local table is empty. Once filled, they are
            // never refreshed by this method.
            if ((await localEnvironmentalHelper.GetTreatmentFromLocalDB()).Count <= 0)
            {
                IsBusy = true;
                var trRes = await ApiCall.GetProductTypeApi();
                await localEnvironmentalHelper.AddAllTreatmentInLocalDb(trRes.Data);
            }
            // The only place this method clears the busy flag. An exception from any awaited call
            // above would leave the overlay showing.
            IsBusy = false;
        }

        #region IInitialize
        /// <summary>
        /// Prism calls this before the page appears; derived view models override it to read
        /// navigation parameters.
        /// </summary>
        public virtual void Initialize(INavigationParameters parameters)
        {
            
        }
        #endregion

        #region INavigationAware

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
            
        }

        /// <summary>
        /// Derived classes that override this must call the base method, or LastPageName stops
        /// tracking them.
        /// </summary>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
            LastPageName = this.GetType().Name;
        }

        #endregion

        #region IDestructible
        public virtual void Destroy()
        {
        }
        #endregion

        #region Commands
        /// <summary>
        /// True while there is nothing waiting to upload; ApicallMethod sets this and IsUploadBtn
        /// together, always to opposite values.
        /// </summary>
        private bool _IsEmptyView = true;
        public bool IsEmptyView
        {
            get
            {
                return _IsEmptyView;
            }
            set
            {
                SetProperty(ref _IsEmptyView, value);
            }
        }
        private bool _IsUploadBtn;
        public bool IsUploadBtn
        {
            get
            {
                return _IsUploadBtn;
            }
            set
            {
                SetProperty(ref _IsUploadBtn, value);
            }
        }

        /// <summary>
        /// The backing field is public, so code that assigns it directly changes the list without
        /// raising PropertyChanged; the property setter does raise it.
        /// </summary>
        public ObservableCollection<LocalDBIndexModel> _IndexItemList;
        public ObservableCollection<LocalDBIndexModel> IndexItemList
        {
            get
            {
                return _IndexItemList;
            }
            set
            {
                SetProperty(ref _IndexItemList, value);
            }
        }

        /// <summary>
        /// Reads all eight offline tables to decide whether anything is pending. For example, one
        /// saved inspection and nothing else is enough to show the upload button and load the
        /// index.
        /// </summary>
        public async Task ApicallMethod()
        {
            var Ap_list = await localEnvironmentalHelper.GetApiaryFromLocalDB();
            var Ins_list = await localEnvironmentalHelper.GetInspectionFromLocalDb();
            var ColoniesLoss_list = await localEnvironmentalHelper.GetColonyLossFromLocalDB();
            var Quick_list = await localEnvironmentalHelper.GetToDoFromLocalDb();
            var Treat_list = await localEnvironmentalHelper.GetTreatmentFromLocalDb();
            var Temp_list = await localEnvironmentalHelper.GetTemperamentFromLocalDB();
            List<TakePictureModel> TakePic_list = await localEnvironmentalHelper.GetTakePictureList();
            var OnLineScnHives = await localEnvironmentalHelper.Get_OfflineAddHive_FromLocalDB();

            // Any non-empty table counts as pending work. The index itself is not part of this
            // test.
            if (OnLineScnHives.Count > 0 || TakePic_list.Count > 0 || Temp_list.Count > 0 || Treat_list.Count > 0 || Quick_list.Count > 0 || ColoniesLoss_list.Count > 0 || Ins_list.Count > 0 ||  Ap_list.Count > 0)
            {
                IsUploadBtn = true;
                IsEmptyView = false;
            }
            else
            {
                IsUploadBtn = false;
                IsEmptyView = true;
            }
            if (IsUploadBtn)
            {
                // The index drives the upload loop. When data is pending but the index is empty,
                // IndexItemList becomes null and the upload sends nothing.
                var res = await localEnvironmentalHelper.GetLocalIndexList();
                if (res.Count > 0)
                {
                    IndexItemList = new ObservableCollection<LocalDBIndexModel>();
                    foreach (var item in res)
                    {               
                        IndexItemList.Add(item);
                    }
                }
                else
                    IndexItemList = null;
            }
            else
            {
                // With no pending rows anywhere, leftover index entries are purged so they cannot
                // point at rows that no longer exist.
                await localEnvironmentalHelper.DeleteLocalIndex();
                IndexItemList = null;
            }

        }


        /// <summary>
        /// The getter builds a new DelegateCommand on every read, so the command carries no state
        /// between bindings.
        /// </summary>
        public DelegateCommand UploadAllCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await uploadDartaAtServer();
                });
            }
        }

        /// <summary>
        /// Uploads pending offline records in index order. A record and its index entry are deleted
        /// only when the server returns error code 0, so any failed item stays queued for the next
        /// attempt.
        /// </summary>
        public async Task uploadDartaAtServer()
        {
            // Offline, nothing is sent; the user only sees a no-internet popup.
            if (Constants.Internet)
            {
                try
                {
                    IsBusy = true;
                    LoadingText = fentaTo.AppResource.AppResources.Uploading;
                    // The token request uses the user id and username from preferences and the
                    // password from secure storage, which falls back to an empty string when none
                    // is stored.
                    AccountModelReq mod = new AccountModelReq()
                    {
                        CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0),
                        Username = Microsoft.Maui.Storage.Preferences.Get("Username", ""),
                        Password = await Microsoft.Maui.Storage.SecureStorage.Default.GetAsync("Password") ?? "",
                        Platform = Device.RuntimePlatform,
                        AppName = (AppNames)Constants.AppName,
                    };
                    WebServiceResult<string> accesRes = await ApiCall.NewAccessToken(mod);
                    // The new token is saved before any record is sent. On any other error code
                    // the method shows the server's message and returns; the finally block still
                    // clears IsBusy.
                    if (accesRes.ErrorCode == 0)
                    {
                        Microsoft.Maui.Storage.Preferences.Set("access_token", accesRes.Data);
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(fentaTo.AppResource.AppResources.Failed, accesRes.ErrorMessage));
                        return;
                    }
                    if (IndexItemList != null)
                    {
                        foreach (var item in IndexItemList)
                        {
                            // The index Type strings must match these labels exactly; entries with
                            // any other label are skipped and stay in the index.
                            switch (item.Type)
                            {
                                case "New Apiary":
                                    var resAp_local = await localEnvironmentalHelper.Search_NewApiary(item.UniqueID);
                                    // A null lookup means the row is already gone; the index entry
                                    // is then left in place, and ApicallMethod purges it once all
                                    // tables are empty.
                                    if (resAp_local != null)
                                    {
                                        var apiRsp = await ApiCall.AddOrUpdateApiary(resAp_local);
                                        if (apiRsp.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteApiaryFromLocalDB(resAp_local);
                                            await localEnvironmentalHelper.DeleteIndexRow(resAp_local.UniqueID);
                                        }
                                    }
                                    break;
                                case "ToDo":
                                    QuickWithNotes resToDo = await localEnvironmentalHelper.Search_ToDo(item.UniqueID);
                                    if (resToDo != null)
                                    {
                                        var ToDoRsp = await ApiCall.HiveQuickInspectionWithNote(resToDo);
                                        if (ToDoRsp.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteToDoFromLocalDb(resToDo);
                                            await localEnvironmentalHelper.DeleteIndexRow(resToDo.UniqueID);
                                        }

                                    }
                                    break;
                                case "Quick Insp":
                                    QuickWithNotes res_Quick = await localEnvironmentalHelper.Search_ToDo(item.UniqueID);
                                    if (res_Quick != null)
                                    {
                                        var QuickRsp = await ApiCall.HiveQuickInspectionWithNote(res_Quick);
                                        if (QuickRsp.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteToDoFromLocalDb(res_Quick);
                                            await localEnvironmentalHelper.DeleteIndexRow(res_Quick.UniqueID);
                                        }
                                    }
                                    break;
                                case "Inspection":
                                    var resInsp_local = await localEnvironmentalHelper.Search_Inspection(item.UniqueID);
                                    if (resInsp_local != null)
                                    {
                                        // Queen data and images are stored locally as JSON
                                        // strings. They are turned back into objects and byte
                                        // arrays here because the API call sends those properties.
                                        resInsp_local.ApiaryQueen = resInsp_local.ApiaryQueenData != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<ApiaryQueenModel>>(resInsp_local.ApiaryQueenData) : null;
                                        resInsp_local.CaptureImageFirst = resInsp_local.CaptureImageFirstData != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(resInsp_local.CaptureImageFirstData) : null;
                                        resInsp_local.CaptureImageSecond = resInsp_local.CaptureImageSecondData != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(resInsp_local.CaptureImageSecondData) : null;
                                        var inspRsp = await ApiCall.AddApiaryInspectionProAPI(resInsp_local);
                                        if (inspRsp.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteInspectionFromLocalDB(resInsp_local);
                                            await localEnvironmentalHelper.DeleteIndexRow(resInsp_local.UniqueID);
                                        }
                                    }
                                    break;
                                case "Colony Loss":
                                    var resLossClony_local = await localEnvironmentalHelper.Search_ColonyLoss(item.UniqueID);
                                    if (resLossClony_local != null)
                                    {
                                        resLossClony_local.CaptureImageFirst = resLossClony_local.CaptureImageFirstData != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(resLossClony_local.CaptureImageFirstData) : null;
                                        resLossClony_local.CaptureImageSecond = resLossClony_local.CaptureImageSecondData != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(resLossClony_local.CaptureImageSecondData) : null;
                                        var inspRsp = await ApiCall.AddApiaryLostColony(resLossClony_local);
                                        if (inspRsp.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteColonyLossFromLocalDB(resLossClony_local);
                                            await localEnvironmentalHelper.DeleteIndexRow(resLossClony_local.UniqueID);
                                        }
                                    }
                                    break;
                                case "Treatment":
                                    var resTreat_local = await localEnvironmentalHelper.Search_Treatment(item.UniqueID);
                                    if (resTreat_local != null)
                                    {
                                        var addTreat = await ApiCall.AddApiaryTreatmentAsync(resTreat_local);
                                        if (addTreat.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteTreatmentFromLocalDb(resTreat_local);
                                            await localEnvironmentalHelper.DeleteIndexRow(resTreat_local.UniqueID);
                                        }
                                    }
                                    break;
                                case "Temperament":
                                    var resTemper_local = await localEnvironmentalHelper.Search_Temperament(item.UniqueID);
                                    if (resTemper_local != null)
                                    {
                                        var addTemp = await ApiCall.SaveTemperament(resTemper_local);
                                        if (addTemp.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteTemperamentFromLocalDB(resTemper_local);
                                            await localEnvironmentalHelper.DeleteIndexRow(resTemper_local.UniqueID);
                                        }
                                    }
                                    break;
                                case "Take Pic":
                                    var resTakeP_local = await localEnvironmentalHelper.Search_TakePicture(item.UniqueID);
                                    if (resTakeP_local != null)
                                    {
                                        // The picture bytes are rebuilt from their JSON string
                                        // before sending; a null string sends no image.
                                        resTakeP_local.HivePictureData = resTakeP_local.HivePictureStr != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(resTakeP_local.HivePictureStr) : null;
                                        var T_Pic = await ApiCall.PostHiveImageUrl(resTakeP_local);
                                        if (T_Pic.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteTakePictureFromLocalDB(resTakeP_local);
                                            await localEnvironmentalHelper.DeleteIndexRow(resTakeP_local.UniqueID);
                                        }
                                    }
                                    break;
                                case "AddHive":
                                    var reslocalHv = await localEnvironmentalHelper.Search_OfflineAddHive(item.UniqueID);
                                    if (reslocalHv != null)
                                    {
                                        reslocalHv.HivePictureData = reslocalHv.HivePictureDataStr != null ? Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(reslocalHv.HivePictureDataStr) : null;
                                        // Offline-added hives are sent through the QR code call,
                                        // and the matching local row is removed with
                                        // DeleteAll_OfflineAddHive_FromLocalDB.
                                        var addHiveRsp = await ApiCall.GetQRCodeExistUrl(reslocalHv);
                                        if (addHiveRsp.ErrorCode == 0)
                                        {
                                            await localEnvironmentalHelper.DeleteAll_OfflineAddHive_FromLocalDB(reslocalHv);
                                            await localEnvironmentalHelper.DeleteIndexRow(reslocalHv.UniqueID);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // Recomputes the button, the empty view and the index, so only items that
                    // failed stay listed.
                    await ApicallMethod();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    IsBusy = false;
                }
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(fentaTo.AppResource.AppResources.No_Internet, fentaTo.AppResource.AppResources.Checkyourinternetconnection));
            }

        }
        #endregion

        #region 2StetpVerification
        /// <summary>
        /// Shows a confirm popup with a checkbox. Only the confirm callback calls the server,
        /// asking it to enable both verification types for the stored user id. The finally block
        /// runs once the popup has been pushed, not when the user answers, and the decline callback
        /// does nothing.
        /// </summary>
        private async Task TwoStepVerificationMethod(AccountModelReq model)
        {
            try
            {
                await MopupService.Instance.PushAsync(new ConfirmPopupWithCheckBox(fentaTo.AppResource.AppResources.step_verification, fentaTo.AppResource.AppResources.step_verification_is_not_enable + "\n" + fentaTo.AppResource.AppResources.To_increase_security_we_suggest,
                  async () =>
                  {
                      // The popup is closed before the server call, so the result popup that
                      // follows is not stacked on top of it.
                      await MopupService.Instance.PopAsync();
                      IsBusy = true;
                      var res = await ApiCall.Enable2StepVerificationCode(Microsoft.Maui.Storage.Preferences.Get("UserID", 0), (int)VerificationType.Both);
                      IsBusy = false;
                      if (res.IsSuccess)
                      {
                          await MopupService.Instance.PushAsync(new AlertPop_Up(fentaTo.AppResource.AppResources.Success, fentaTo.AppResource.AppResources.step_verification_enabled_successfully));
                      }
                      else
                      {
                          await MopupService.Instance.PushAsync(new AlertPop_Up(fentaTo.AppResource.AppResources.Failed, res.ErrorMessage));
                      }
                  },
                  () =>
                  {

                  }, fentaTo.AppResource.AppResources.Enable_it,
                  fentaTo.AppResource.AppResources.Do_it_later));
            }
            catch (Exception ex)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        /// <summary>
        /// Static, so the prompt below is attempted at most once per process across every view
        /// model.
        /// </summary>
        public static bool IsFisrtTime { get; set; } = false;
        /// <summary>
        /// Checks the server's two-step status once per run unless the "DoNotTwoStep" preference is
        /// true. The flag is set before the request, so a failed request is not retried in this
        /// session.
        /// </summary>
        public async Task Check2StepVerification_Enablity()
        {
            if (IsFisrtTime == false && Microsoft.Maui.Storage.Preferences.Get("DoNotTwoStep", false) == false)
            {
                IsFisrtTime = true;
                IsBusy = true;
                var rest_2StepVerifi = await ApiCall.Check2StepVerification(Microsoft.Maui.Storage.Preferences.Get("Username", ""));
                IsBusy = false;
                // A successful check leads to the enable prompt. The model built here carries the
                // stored credentials.
                if (rest_2StepVerifi.IsSuccess)
                {
                    AccountModelReq model = new AccountModelReq()
                    {
                        Username = Microsoft.Maui.Storage.Preferences.Get("Username", ""),
                        Password = await Microsoft.Maui.Storage.SecureStorage.Default.GetAsync("Password") ?? "",
                        Platform = Device.RuntimePlatform,
                        AppName = AppNames.BeeWatch,
                    };
                    await TwoStepVerificationMethod(model);
                }
            }
        }

        #region For Hornet Uploading
        /// <summary>
        /// Starts a fire-and-forget task that sends stored videos and then audio in fixed-size
        /// chunks, deleting each recording from the database only when all its chunks were
        /// accepted.
        /// </summary>
        protected void UploadInBg()
        {
            Task.Run(async () =>
            {
                var trackingVideo = await appDatabase.GetTrackingVideo();
                foreach (var item in trackingVideo)
                {
                    int chunk = 1048570;
                    var allbyte = item.CaptureMedia;
                    // Decimal division and Ceiling give the chunk count. For example, 2,500,000
                    // bytes / 1048570 = 2.38, which rounds up to 3 chunks: two full chunks and a
                    // last chunk of 402,860 bytes.
                    decimal iterations = Math.Ceiling((decimal)allbyte.Length / chunk);
                    for (int i = 0; i < iterations; i++)
                    {
                        // Each chunk sends a progress message with 1 and true; completion sends
                        // 100 and false.
                        WeakReferenceMessenger.Default.Send(new MyVideoUpload(1, true));
                        Console.WriteLine("allbyte = " + allbyte + "i = " + i + "chunk = " + chunk);
                        // Only the last chunk goes out with IsDataFinished true. In the example
                        // above, chunks 0 and 1 are sent false and chunk 2 true.
                        if (i == iterations - 1)
                        {
                            item.IsDataFinished = true;
                        }
                        else
                        {
                            item.IsDataFinished = false;
                        }
                        item.ChunkNumber = i;
                        // Slices come from allbyte, which still refers to the full array, because
                        // item.CaptureMedia is replaced with each slice just below.
                        var subSet = allbyte.Skip(i * chunk).Take(chunk).ToArray();
                        item.CaptureMedia = subSet;
                        item.CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0);
                        var rspResult_Vid = await ApiCall.SaveHornetVideo(item);
                        // The first rejected chunk stops this video. Clearing IsDataFinished keeps
                        // the row in the database, and the next run resends it from chunk 0.
                        if (rspResult_Vid.ErrorCode != 0)
                        {
                            item.IsDataFinished = false;
                            break;
                        }
                    }
                    // With zero-length media the loop never runs, so whether the row is deleted
                    // depends on the IsDataFinished value it was loaded with.
                    if (item.IsDataFinished) {
                        WeakReferenceMessenger.Default.Send(new MyVideoUpload(100, false));
                        await appDatabase.DeleteTrackingVideo(item);
                    }
                }
                var trackingAudio = await appDatabase.GetTrackingAudio();
                foreach (var item in trackingAudio)
                {
                    // Audio tracks success in its own flag, which starts true, so zero-length
                    // audio is deleted without being sent.
                    bool IsAudioDelete = true;
                    int chunk = 1048570;
                    var allbyte = item.CaptureMedia;
                    decimal iterations = Math.Ceiling((decimal)allbyte.Length / chunk);
                    for (int i = 0; i < iterations; i++)
                    {
                        Console.WriteLine("allbyte = " + allbyte + "i = " + i + "chunk = " + chunk);
                        if (i == iterations - 1)
                        {
                            item.IsDataFinished = true;
                        }
                        else
                        {
                            item.IsDataFinished = false;
                        }
                        item.ChunkNumber = i;
                        var subSet = allbyte.Skip(i * chunk).Take(chunk).ToArray();
                        item.CaptureMedia = subSet;
                        item.CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0);
                        var rspResult_Aud =  await ApiCall.SaveHornetSound(item);                       
                        if (rspResult_Aud.ErrorCode != 0)
                        {
                            IsAudioDelete = false;
                            break;
                        }          
                    }
                    if (IsAudioDelete)
                    {
                        await appDatabase.DeleteTrackingAudio(item);
                    }
                }
            }).ConfigureAwait(false);
        }
        #endregion

        #region CheckForAppUpdate

        /// <summary>
        /// Item1 is true when the server reports an update; Item2 is true only when that update is
        /// not required. For example, available and required gives (true, false), available and
        /// optional gives (true, true). Offline runs, test builds and empty responses all give
        /// (false, false).
        /// </summary>
        public async Task<Tuple<bool, bool>> CheckForAppUpdate()
        {
            if (Constants.Internet && !Constants.ForTest)
            {
                AppDetails mods = new AppDetails()
                {
                    CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0),
                    AppName = AppNames.BeeWatch,
                    Platform = Device.RuntimePlatform,
                    CurrentVersion = Device.RuntimePlatform == Device.Android ? Microsoft.Maui.ApplicationModel.AppInfo.VersionString : Microsoft.Maui.ApplicationModel.AppInfo.BuildString,
                };
                WebServiceResult<AppDetails> AppResponce = await ApiCall.CheckLatestAppVersionAsync(mods);
                if (AppResponce.Data != null)
                {
                     if (AppResponce.Data.UpdateAvailable)
                    {
                        bool isFirstTime = AppResponce.Data.UpdateRequired ? false : !AppResponce.Data.UpdateRequired;
                        return new Tuple<bool, bool>(true, isFirstTime);
                    }
                    else
                    {
                        return new Tuple<bool, bool>(false, false);
                    }
                }
                else
                {
                    return new Tuple<bool, bool>(false, false);
                }
            }
            else
            {
                return new Tuple<bool, bool>(false, false);
            }
        }
        #endregion

    }
    /// <summary>
    /// A message carrying a string; the handler registered in the constructor ignores the value and
    /// sends every registered view model to the login page.
    /// </summary>
    public class MyMessage : ValueChangedMessage<string>
    {
        public MyMessage(string value) : base(value)
        {

        }
    }
}
