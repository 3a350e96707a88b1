/*
 * Builds the navigation menu shown on the dashboard and handles taps on it. The constructor reads
 * the signed-in user's role and swarm-collector flag from CommanDetails once and fills two bound
 * collections, so the menu is fixed for the life of the instance. NavigateCommand then sends each
 * tapped item to a page, usually by its Title, after checking internet, camera or location
 * permission where the target needs it. A long press on the hive-scan item sets the inherited
 * LongPress flag, which makes NavigateCommand ignore the tap that follows. GetList and
 * SpeciesIDCommand handle the unread-message badge and the species shortcuts.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using fentaTo.AppResource;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    /// <summary>
    /// Members used here but not declared in this class, such as NavigationPage, IsBusy,
    /// LoadingText, LongPress and TakeHiveId, are inherited from PeltaviaHiveActionClass or its
    /// bases.
    /// </summary>
    public class DashBoardPageViewModel : PeltaviaHiveActionClass
    {
        /// <summary>
        /// Set to the newest instance in the constructor, so other code can reach it; when several
        /// instances exist, it holds the last one built.
        /// </summary>
        public static DashBoardPageViewModel Current;

        private string _AppVersion;
        public string UserName
        {
            get { return _UserName; }
            set { SetProperty(ref _UserName, value); }
        }
        public string AppVersion
        {
            get { return _AppVersion; }
            set { SetProperty(ref _AppVersion, value); }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so Preferences and CommanDetails are
        /// read once per instance; later changes to them show only if UserName or Name is assigned
        /// again.
        /// </summary>
        private string _UserName = Preferences.Get("Username", "");
        private string _Name = CommanDetails.Name;
        private string _ArrowIcon = "\uF062";
        /// <summary>
        /// The getter sets ArrowIcon as a side effect and the setter does not, so the arrow changes
        /// only when something reads IsExpanded, as a binding does after SetProperty raises
        /// PropertyChanged; if the value is unchanged, no event is raised and the icon stays as it
        /// is.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                if (_IsExpanded)
                {
                    ArrowIcon = "\uF062";
                }
                else
                {
                    ArrowIcon = "\uF04A";
                }
                return _IsExpanded;
            }
            set
            {
                SetProperty(ref _IsExpanded, value);
            }
        }
        /// <summary>
        /// Holds the entries shown above the main list: always Home, and Reporting for three of the
        /// roles.
        /// </summary>
        private ObservableCollection<PageModel> pageListFirst;
        public ObservableCollection<PageModel> PageListFirst
        {
            get { return pageListFirst; }
            set
            {
                SetProperty(ref pageListFirst, value);
            }
        }
        /// <summary>
        /// Holds the role-dependent entries; the order of the Add calls in the constructor is the
        /// order shown.
        /// </summary>
        private ObservableCollection<PageModel> pageList;
        public ObservableCollection<PageModel> PageList
        {
            get { return pageList; }
            set
            {
                SetProperty(ref pageList, value);
            }
        }
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value); }
        }

        public string ArrowIcon
        {
            get { return _ArrowIcon; }
            set { SetProperty(ref _ArrowIcon, value); }
        }
        public string MessageCount
        {
            get { return _MessageCount; }
            set { SetProperty(ref _MessageCount, value); }
        }

        /// <summary>
        /// Set by GetList to show or hide the unread badge; it stays false until a count above zero
        /// arrives.
        /// </summary>
        public bool IsMessageCount
        {
            get { return _IsMessageCount; }
            set { SetProperty(ref _IsMessageCount, value); }
        }
        private string _MessageCount;
        private bool _IsMessageCount;

        public DashBoardPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Current = this;
            // Android shows the version string and every other platform shows the build string,
            // each prefixed with "V ".
            string version = Device.RuntimePlatform == "Android" ? AppInfo.VersionString : AppInfo.BuildString;
            AppVersion = "V " + version;
            PageList = new ObservableCollection<PageModel>();
            PageListFirst = new ObservableCollection<PageModel>();
            // Home has no condition, so PageListFirst is never empty.
            PageListFirst.Add(new PageModel { Icon = "\uF2DC", Title = AppResources.Home, PageName = "HomePage", IsMessage = false });
            if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.ByStander)
            {
                PageListFirst.Add(new PageModel { Icon = "\uF18B", Title = AppResources.Reporting, PageName = "EnvironmentalPage", IsMessage = false });

            }
            if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper)
            {
                // This entry has no PageName; NavigateCommand matches it by Title and never sends
                // it to the default PageName route.
                PageList.Add(new PageModel { Icon = "\uf072", Title = AppResources.ScanHiveNew, IsMessage = false });
                PageList.Add(new PageModel { Icon = "\udb80\udcf9", Title = AppResources.Apiaries, PageName = "ApiaryMapPage", IsMessage = false });
                PageList.Add(new PageModel { Icon = "\uF39E", Title = AppResources.ToDo, PageName = "TodoPage", IsMessage = false });

                if (CommanDetails.IsSwarmCollector)
                {
                    PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.Swarms, PageName = "SwarmPage", IsMessage = false });
                }
                else
                {
                    PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.SendSwarmAlert, PageName = "SwarmAlert", IsMessage = false });
                }
                // Inside this branch the role test is already true, so only IsSwarmCollector
                // decides; non-collectors get both SendSwarmAlert and SwarmRequest.
                if (!CommanDetails.IsSwarmCollector && CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper)
                {
                    PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.SwarmRequest, PageName = "SwarmRequest", IsMessage = false });
                }
            }
            else if (CommanDetails.UserRole == UserRole.BeeInspector)
            {
                // Like ScanHiveNew, this entry has no PageName and is handled only through its
                // Title in NavigateCommand.
                PageList.Add(new PageModel { Icon = "\udb80\udcf9", Title = AppResources.Inspection, IsMessage = false });
            }
            else if (CommanDetails.UserRole == UserRole.NonBeeKeeper)
            {
                PageList.Add(new PageModel { Icon = "\uF34D", Title = AppResources.RecordTreatment, PageName = "RecordTreatmentMap", IsMessage = false });

                if (CommanDetails.IsSwarmCollector)
                {
                    PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.Swarms, PageName = "SwarmPage", IsMessage = false });
                }
                else
                {
                    PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.SendSwarmAlert, PageName = "SwarmAlert", IsMessage = false });
                }

            }
            else if (CommanDetails.UserRole == UserRole.SwarmWatch)
            {
                PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.Swarms, PageName = "SwarmPage", IsMessage = false });
            }
            else if (CommanDetails.UserRole == UserRole.ByStander)
            {
                if (!CommanDetails.IsSwarmCollector)
                {
                    PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.SendSwarmAlert, PageName = "SwarmAlert", IsMessage = false });
                }
                // IsMessage is true here as well as on the Message entry.
                PageList.Add(new PageModel { Icon = "凞", Title = AppResources.ActivitySummary, PageName = "ActivitySummary", IsMessage = true });
            }
            if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.ByStander)
            {
                PageList.Add(new PageModel { Icon = "\udb80\udf27", Title = AppResources.Map, PageName = "MapPage", IsMessage = false });
            }
            // Every role except BeeInspector gets the Message entry.
            if (CommanDetails.UserRole != UserRole.BeeInspector)
            {
                PageList.Add(new PageModel { Icon = "\uF365", Title = AppResources.Message, IsMessage = true, PageName = "MessagePage" });
            }

            PageList.Add(new PageModel { Icon = "\uF2D7", Title = AppResources.HelpandSupport, PageName = "AdministratorPage", IsMessage = false });
            if (CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.SwarmWatch)
            {
                PageList.Add(new PageModel { Icon = "\udb80\udf21", Title = AppResources.LocalData, PageName = "LocalDataPage", IsMessage = false });
            }
            PageList.Add(new PageModel { Icon = "\uF343", Title = AppResources.Logout, PageName = "LoginPage", IsMessage = false });
        }
        /// <summary>
        /// Asynchronous with no Task returned, so callers cannot await it. An empty or null result
        /// leaves both badge properties at their previous values. For "3" the badge shows with text
        /// "3"; for "0" IsMessageCount becomes false while MessageCount still becomes "0".
        /// Non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        public async void GetList()
        {

            WebServiceResult<string> result = await ApiCall.MessageCount(fentaTo.ServiceConfiguration.UserPrefrence.UserId);
            if (!string.IsNullOrEmpty(result.Data))
            {
                IsMessageCount = Convert.ToInt32(result.Data) > 0;
                MessageCount = result.Data;
            }

        }
        /// <summary>
        /// Each read of this property builds a new command. Only the ScanHiveNew item reacts: it
        /// sets LongPress so that NavigateCommand returns at once for the tap that follows. If the
        /// last page was PelmemexViewViewModel, it goes to HomePage first, then calls TakeHiveId.
        /// </summary>
        public DelegateCommand<rentaLix.Model.PageModel> LongPressedCommand => new DelegateCommand<PageModel>(async x =>
        {

            if (x.Title == AppResources.ScanHiveNew)
            {
                LongPress = true;
                if (rentaLix.ViewModels.ViewModelBase.LastPageName.Equals("PelmemexViewViewModel"))
                {
                    await NavigationPage.NavigateAsync("NavigationPage/HomePage");

                }
                TakeHiveId();
            }
        });
        /// <summary>
        /// Dispatch compares Title with localized resource strings, so two entries whose resources
        /// share a text would take the same branch. Items without a special branch fall through to
        /// navigation by PageName.
        /// </summary>
        public DelegateCommand<rentaLix.Model.PageModel> NavigateCommand => new DelegateCommand<rentaLix.Model.PageModel>(async (SelectedMenuItem) =>
        {
            // While LongPress is set, every menu tap is ignored; this method never clears the
            // flag.
            if (LongPress)
            {
                return;
            }
            if (SelectedMenuItem.Title == AppResources.ScanHiveNew)
            {
                // Camera check: when already granted it opens the scanner at once. Otherwise it
                // asks; a Denied answer shows an alert whose action opens the app settings, and
                // any other answer opens the scanner anyway.
                if (await Permissions.CheckStatusAsync<Permissions.Camera>() == PermissionStatus.Granted)
                    await NavigationPage.NavigateAsync("NavigationPage/PelmemexView", ("Page", AppResources.Hive));
                else if (await Permissions.RequestAsync<Permissions.Camera>() == PermissionStatus.Denied)
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPopUpNew(AppResources.Alert, AppResources.CameraPermission, () => AppInfo.ShowSettingsUI()), true);
                }
                else
                {
                    await NavigationPage.NavigateAsync("NavigationPage/PelmemexView", ("Page", AppResources.Hive));
                }
            }
            else if (SelectedMenuItem.Title == AppResources.Swarms)
            {
                // Swarms, Reporting and Message need Constants.Internet to be true; without it
                // they show the internet alert and stay put.
                if (rentaLix.ServiceConfiguration.Constants.Internet)
                {

                    await NavigationPage.NavigateAsync("NavigationPage/" + SelectedMenuItem.PageName);
                }
                else
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, AppResources.InternetMessage), true);
                }
            }
            else if (SelectedMenuItem.Title == AppResources.Reporting)
            {
                if (rentaLix.ServiceConfiguration.Constants.Internet)
                {
                    await NavigationPage.NavigateAsync("NavigationPage/" + SelectedMenuItem.PageName);
                }
                else
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, AppResources.InternetMessage), true);

                }
            }
            else if (SelectedMenuItem.Title == AppResources.Inspection)
            {
                // When the camera is not granted it asks for permission but does not navigate
                // afterwards, so the user has to tap Inspection again.
                if (await Permissions.CheckStatusAsync<Permissions.Camera>() == PermissionStatus.Granted)
                    await NavigationPage.NavigateAsync("NavigationPage/PelmemexView", ("Page", AppResources.Inspection));
                else
                {
                    await Permissions.RequestAsync<Permissions.Camera>();
                }
            }

            else if (SelectedMenuItem.Title == AppResources.Apiaries)
            {
                // CheckAndRequestPermissionAsync covers both the check and the request; IsBusy is
                // cleared whatever the outcome, and anything but Granted shows the settings alert
                // instead of navigating.
                PermissionStatus status = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.LocationWhenInUse());
                IsBusy = false;
                if (status != PermissionStatus.Granted)
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () => AppInfo.ShowSettingsUI()), true);
                }
                else
                {
                    await NavigationPage.NavigateAsync("NavigationPage/" + SelectedMenuItem.PageName);

                }
            }
            else if (SelectedMenuItem.Title == AppResources.Map)
            {
                PermissionStatus status = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.LocationWhenInUse());
                IsBusy = false;
                if (status != PermissionStatus.Granted)
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () => AppInfo.ShowSettingsUI()), true);
                }
                else
                {
                    // ByStander users get a web map instead of MapPage: the device location is
                    // fetched with the busy indicator on, then user id, stored access token, user
                    // name and the two location values are joined into the portal address that
                    // WebViewPage loads.
                    if (CommanDetails.UserRole == UserRole.ByStander)
                    {
                        IsBusy = true;
                        var locationset = await CommanHelper.GetLocationService(false);
                        IsBusy = false;

                        NavigationParameters navParams = new NavigationParameters();
                        navParams.Add("url", "https://uat.hornetportal.example/beewatch/#/hornetpathapp/" + CommanDetails.UserID + "/" + Preferences.Get("access_token", "") + "/" + CommanDetails.UserName + "/" + locationset.Item1 + "/" + locationset.Item2 + "");
                        navParams.Add("Title", AppResources.Map);
                        await NavigationPage.NavigateAsync("NavigationPage/WebViewPage", navParams);
                    }
                    else
                        await NavigationPage.NavigateAsync("NavigationPage/" + SelectedMenuItem.PageName);
                }
            }

            else if (SelectedMenuItem.Title == AppResources.RecordTreatment)
            {
                PermissionStatus status = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.LocationWhenInUse());
                IsBusy = false;
                if (status != PermissionStatus.Granted)
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () => AppInfo.ShowSettingsUI()), true);
                }
                else
                    await NavigationPage.NavigateAsync("NavigationPage/" + SelectedMenuItem.PageName);
            }
            else if (SelectedMenuItem.Title == AppResources.Message)
            {
                if (rentaLix.ServiceConfiguration.Constants.Internet)
                {

                    await NavigationPage.NavigateAsync("NavigationPage/" + SelectedMenuItem.PageName);
                }
                else
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, AppResources.InternetMessage), true);
                }
            }
            else if (SelectedMenuItem.Title == AppResources.Logout)
            {
                // The callback runs only if the user confirms. Online, it calls the logout API
                // with the stored device index, clears the access token and navigates with a
                // leading slash, which in Prism starts a fresh navigation stack at LoginPage.
                // Offline, it skips the API, clears the token and sets IsOfflineLogout so later
                // code can tell that the server was never told.
                await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.NewConfirmPopup(AppResources.Confirmation, AppResources.DoYouWantToLogout + "\n" + AppResources.AfterLogoutYouWillBeUnableToLoginAgain, async () =>
                   {
                       if (rentaLix.ServiceConfiguration.Constants.Internet)
                       {
                           LoadingText = AppResources.Hangon;
                           IsBusy = true;
                           await ApiCall.LogOutActiveDeviceApi(Int32.Parse(Preferences.Get("DeviceIdx", "")));
                           IsBusy = false;
                           Preferences.Set("access_token", "");
                           await NavigationPage.NavigateAsync("/NavigationPage/LoginPage");
                       }
                       else
                       {
                           Preferences.Set("access_token", "");
                           Preferences.Set("IsOfflineLogout", true);
                           await NavigationPage.NavigateAsync("/NavigationPage/LoginPage");
                       }
                   }, "Yes", "No"), true);
            }
            else
            {
                await NavigationPage.NavigateAsync("NavigationPage/" + SelectedMenuItem.PageName);
            }



        });
        private bool _IsExpanded;
        /// <summary>
        /// Built on first read and reused afterwards; its can-execute test allows the command only
        /// while IsBusy is false.
        /// </summary>
        private DelegateCommand<string> _SpeciesIDCommand;
        public DelegateCommand<string> SpeciesIDCommand =>
            _SpeciesIDCommand ?? (_SpeciesIDCommand = new DelegateCommand<string>(async (string name) => await ExecuteSpeciesIDCommand(name), (string name) =>
             {
                 return !IsBusy;
             }));

        /// <summary>
        /// Chooses the action by exact name: Asian_hornet opens an image popup, European_Hornet
        /// opens the species video page in WebViewPage if Constants.Internet is true and the
        /// internet alert otherwise, Home goes to HomePage, and any other name does nothing.
        /// Exceptions from popups or navigation are caught and written to the console, so the
        /// command never throws.
        /// </summary>
        public async Task ExecuteSpeciesIDCommand(string name)
        {
            try
            {
                switch (name)
                {
                    case "Asian_hornet":
                        await MopupService.Instance.PushAsync(new GlobalPopUpAndLoading.ImagePopup(null), true);
                        break;

                    case "European_Hornet":
                        if (rentaLix.ServiceConfiguration.Constants.Internet)
                        {
                            NavigationParameters navParams = new NavigationParameters();

                            navParams.Add("url", "https://uat.hornetportal.example/beewatch/#/home/speciciesvideo");
                            navParams.Add("Title", AppResources.Asian_European_Hornet);
                            await NavigationPage.NavigateAsync("NavigationPage/WebViewPage", navParams);
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, AppResources.InternetMessage), true);
                        }
                        break;


                    case "Home":
                        await NavigationPage.NavigateAsync("NavigationPage/HomePage");
                        break;

                    default:
                        break;
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
