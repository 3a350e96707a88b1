/*
 * Builds the home screen's menu tiles for the signed-in user's role and sends each tapped tile to
 * its page, after checking what that page needs. The constructor reads
 * Helpers.CommanDetails.UserRole and fills PageList. NavigateCommand then picks a branch by
 * comparing the tapped tile's Title with AppResources strings, so each tile's Title must exactly
 * match the resource string its branch tests. Depending on the branch, it requires the Internet
 * flag, camera permission or location-when-in-use permission, and shows an alert popup instead of
 * navigating when that is missing. LongPressedCommand sets the inherited LongPress flag, which
 * makes NavigateCommand ignore taps. Initialize runs the two-step verification check and warns
 * about notification permission.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Prism.Navigation;
using rentaLix.Model;
using rentaLix.Helpers;
using fentaTo.AppResource;
using static rentaLix.ServiceConfiguration.Constants;
using rentaLix.GlobalPopUpAndLoading;
using Mopups.Services;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Microsoft.Maui.ApplicationModel;


namespace rentaLix.ViewModels
{
    public class HomePageViewModel : PeltaviaHiveActionClass
    {

        /// <summary>
        /// Backing field for PageList; it is filled only in the constructor, so the menu reflects
        /// the role held when this view model was created.
        /// </summary>
        private ObservableCollection<PageModel> _PageList;

        public ObservableCollection<PageModel> PageList { get => _PageList; set => SetProperty(ref _PageList, value); }

        #region Constructor

        /// <summary>
        /// The role chain adds at most one group of tiles, and the shared tiles follow it. For
        /// example, ProfessionalBeeKeeper gets 6 role tiles, then Help and Support, then Local
        /// Data, for 8 in all. BeeInspector gets Inspection plus Help and Support, for 2. A role
        /// matching no branch gets only Help and Support.
        /// </summary>
        public HomePageViewModel( INavigationService navigationService)
            : base(navigationService)
        {

            PageList = new ObservableCollection<PageModel>();

            if (Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.ProfessionalBeeKeeper)
            {
                // This entry has no PageName; the NavigateCommand branch for ScanHiveNew navigates
                // to "PelmemexView" itself instead of using PageName.
                PageList.Add(new PageModel { Icon = "\uF072", Title = AppResources.ScanHiveNew, IsMessage = false});
                // NavigateCommand's Apiaries branch navigates to the literal "ApiaryMapPage"
                // rather than reading this PageName.
                PageList.Add(new PageModel { Icon = "\uDB80\uDCF9", Title = AppResources.Apiaries, PageName = "ApiaryMapPage",IsMessage=false });
                PageList.Add(new PageModel { Icon="\uF39E"  ,Title = AppResources.ToDo, PageName = "TodoPage", IsMessage = false});
                // The Map branch also ignores PageName: it opens either a web view or the literal
                // "MapPage".
                PageList.Add(new PageModel { Icon = "\uDB80\uDF27", Title = AppResources.Map, PageName = "MapPage", IsMessage = false});
                PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.Swarms, PageName = "SwarmPage", IsMessage = false});
                PageList.Add(new PageModel { Icon = "\uF18B", Title = AppResources.Reporting, PageName = "EnvironmentalPage", IsMessage = false });

            }
            else if (Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.BeeInspector)
            {
                // No PageName here either; the Inspection branch opens "PelmemexView" with the
                // Inspection page parameter.
                PageList.Add(new PageModel { Icon = "\uDB80\uDCF9", Title = AppResources.Inspection, IsMessage = false});


            }
            else if (Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.NonBeeKeeper)
            {
                PageList.Add(new PageModel { Icon = "\uF34D", Title = AppResources.RecordTreatment, PageName = "RecordTreatmentMap", IsMessage = false});
                PageList.Add(new PageModel { Icon = "\uDB80\uDF27", Title = AppResources.Map, PageName = "MapPage" ,IsMessage = false});
                PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.Swarms, PageName = "SwarmPage", IsMessage = false });
                PageList.Add(new PageModel { Icon = "\uF18B", Title = AppResources.Reporting, PageName = "EnvironmentalPage", IsMessage = false });
            }
            else if (Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.ByStander)
            {
                PageList.Add(new PageModel { Icon = "\uDB80\uDF27", Title = AppResources.Map, PageName = "MapPage", IsMessage = false});
                PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.SendSwarmAlert, PageName = "SwarmAlert", IsMessage = false});
                // This is the only tile created with IsMessage set to true.
                PageList.Add(new PageModel { Icon = "凞", Title = AppResources.ActivitySummary, PageName = "ActivitySummary", IsMessage = true});
                PageList.Add(new PageModel { Icon = "\uF18B", Title = AppResources.Reporting, PageName = "EnvironmentalPage", IsMessage = false});
            }
            else if (Helpers.CommanDetails.UserRole==ServiceConfiguration.UserRole.SwarmWatch)
            {
                PageList.Add(new PageModel { Icon = "\uFFC1", Title = AppResources.Swarms, PageName = "SwarmPage", IsMessage = false });
            }

            // Added for every role, and always after the role's own tiles.
            PageList.Add(new PageModel { Icon = "\uF2D7", Title = AppResources.HelpandSupport, PageName = "AdministratorPage", IsMessage = false });
            // Local Data is appended last, and only for these three roles.
            if (Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.NonBeeKeeper || Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.ProfessionalBeeKeeper || Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.SwarmWatch)
            {
                PageList.Add(new PageModel { Icon = "\uDB80\uDF21", Title = AppResources.LocalData, PageName = "LocalDataPage", IsMessage = false });
            }

        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }
        #endregion

        #region Private Variable

        /// <summary>
        /// The property body creates a new DelegateCommand each time it is read. The handler
        /// dispatches on SelectedMenuItem.Title. Any title without its own branch falls through to
        /// plain navigation by PageName.
        /// </summary>
        public Prism.Commands.DelegateCommand<PageModel> NavigateCommand => new Prism.Commands.DelegateCommand<PageModel>(async (SelectedMenuItem) =>
        {
            // While a long press on the scan tile has set LongPress, taps do nothing.
            if (LongPress == true)
            {
                return;
            }
            // Logout shows a busy indicator while the device logout call runs. The device id
            // passed to it is read from the "DeviceIdx" preference. Only an ErrorCode of 0 clears
            // the stored token and navigates; any other code shows the server's error message and
            // stays on this page.
            if (SelectedMenuItem.Title == AppResources.Logout)
            {

                LoadingText = AppResources.Hangon;
                IsBusy = true;
                var result = await ApiCall.LogOutActiveDeviceApi(int.Parse(Preferences.Get("DeviceIdx", "")));
                IsBusy = false;
                if (result.ErrorCode == 0)
                {
                    // Clears the token that other calls read from the "access_token" preference,
                    // such as the ByStander map URL below.
                    Preferences.Set("access_token", "");
                    await NavigationPage.NavigateAsync(SelectedMenuItem.PageName);
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                }

            }

            else if (SelectedMenuItem.Title == AppResources.Swarms)
            {
                // Swarms and Reporting both need the Internet flag to be true; otherwise an alert
                // is shown and no navigation happens.
                if (ServiceConfiguration.Constants.Internet == true)
                {
                    await NavigationPage.NavigateAsync(SelectedMenuItem.PageName);

                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage));

                }
            
            }
            else if (SelectedMenuItem.Title == AppResources.Reporting)
            {
                if (ServiceConfiguration.Constants.Internet == true)
                {
                    await NavigationPage.NavigateAsync(SelectedMenuItem.PageName);

                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage));

                }
            }
            else if (SelectedMenuItem.Title == AppResources.ScanHiveNew)
            {
                // The permission is checked first and requested only if it is not already granted.
                // Only an explicit Denied result shows the alert, whose action opens the app's
                // settings; every other result, not just Granted, opens PelmemexView with Page set
                // to the Hive resource string.
                var status = await Permissions.CheckStatusAsync<Camera>();
                if (status == PermissionStatus.Granted)
                {
                    await NavigationPage.NavigateAsync("PelmemexView", ("Page", AppResources.Hive));
                }
                else
                {
                    var result = await Permissions.RequestAsync<Camera>();
                    if (result == PermissionStatus.Denied)
                    {
                        await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.CameraPermission, action: () => { AppInfo.ShowSettingsUI(); }));
                    }
                    else
                    {
                        await NavigationPage.NavigateAsync("PelmemexView", ("Page", AppResources.Hive));
                    }
                }
            }
            else if (SelectedMenuItem.Title == AppResources.Inspection)
            {
                var status = await Permissions.CheckStatusAsync<Camera>();
                if (status == PermissionStatus.Granted)
                {
                    await NavigationPage.NavigateAsync("PelmemexView", ("Page", AppResources.Inspection));
                }
                else
                {
                    // As for ScanHiveNew, only an explicit Denied shows the alert; any other result
                    // opens the scan page.
                    var result = await Permissions.RequestAsync<Camera>();
                    if (result == PermissionStatus.Denied)
                    {
                        await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.CameraPermission, action: () => { AppInfo.ShowSettingsUI(); }));
                    }
                    else
                    {
                        await NavigationPage.NavigateAsync("PelmemexView", ("Page", AppResources.Inspection));
                    }
                }
            }

            else if (SelectedMenuItem.Title == AppResources.Apiaries)
            {
                // CheckAndRequestPermissionAsync returns the final location status. Any status
                // other than Granted shows the location alert with a settings action. IsBusy is
                // reset here whatever the outcome.
                var LocationStatus = await CommanHelper.CheckAndRequestPermissionAsync(new LocationWhenInUse());
                IsBusy = false;
                if (LocationStatus != PermissionStatus.Granted)
                {
                    await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, action: () => { AppInfo.ShowSettingsUI(); }));

                }
                else
                {
                    await NavigationPage.NavigateAsync("ApiaryMapPage");

                }
            }
            else if (SelectedMenuItem.Title == AppResources.Map)
            {
                var LocationStatus = await CommanHelper.CheckAndRequestPermissionAsync(new LocationWhenInUse());
                IsBusy = false;
                if (LocationStatus != PermissionStatus.Granted)
                {
                    await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, action: () => { AppInfo.ShowSettingsUI(); }));

                }
                else
                {
                    // ByStander users get a web view instead of the native map. The URL embeds the
                    // user id, the stored access token, the user name and the two values returned
                    // by GetLocationService. The page title is also passed to WebViewPage. All
                    // other roles go to "MapPage".
                    if (Helpers.CommanDetails.UserRole == ServiceConfiguration.UserRole.ByStander)
                    {
                        IsBusy = true;
                        var location = await CommanHelper.GetLocationService(false);
                        IsBusy = false;
                        NavigationParameters navParams = new NavigationParameters();
                        navParams.Add("url", $"https://uat.hornetportal.example/beewatch/#/hornetpathapp/{Helpers.CommanDetails.UserID}/{Preferences.Get("access_token", "")}/{Helpers.CommanDetails.UserName}/{location.Item1}/{location.Item2}");
                        navParams.Add("Title", AppResources.Map);
                        await NavigationPage.NavigateAsync("WebViewPage", navParams);

                    }
                    else
                    {
                        await NavigationPage.NavigateAsync("MapPage");
                    }
                }
            }

            else if (SelectedMenuItem.Title == AppResources.RecordTreatment)
            {
                // Same location gate as Apiaries and Map, but on success this branch navigates by
                // the tile's PageName, "RecordTreatmentMap".
                var LocationStatus = await CommanHelper.CheckAndRequestPermissionAsync(new LocationWhenInUse());
                IsBusy = false;
                if (LocationStatus != PermissionStatus.Granted)
                {
                    await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, action: () => { AppInfo.ShowSettingsUI(); }));

                }
                else
                {
                    await NavigationPage.NavigateAsync(SelectedMenuItem.PageName);

                }
            }
            else
            {
               await NavigationPage.NavigateAsync(SelectedMenuItem.PageName);

            }

        });


        /// <summary>
        /// Reacts only to the ScanHiveNew tile. It sets LongPress before calling TakeHiveId, so a
        /// tap event raised by the same gesture is ignored by NavigateCommand for as long as the
        /// flag stays true.
        /// </summary>
        public Prism.Commands.DelegateCommand<PageModel> LongPressedCommand => new Prism.Commands.DelegateCommand<PageModel>(async (x) =>
        {
         
                if (x.Title == AppResources.ScanHiveNew)
            {
                LongPress = true;
                TakeHiveId();
            }
        });
        #endregion
        /// <summary>
        /// Runs as async void, so the navigation that called it does not wait for these steps. The
        /// two-step check runs only when online and when the "DoNotTwoStep" preference is false;
        /// the preference defaults to false when unset.
        /// </summary>
        public async override void Initialize(INavigationParameters parameters)
        {
            if (ServiceConfiguration.Constants.Internet == true && !Preferences.Get("DoNotTwoStep", false))
            {
                await Check2StepVerification_Enablity();
            }

            // Notification permission is only checked here, never requested; when it is not
            // granted, the user just sees an alert asking for it.
            if(await new PostNotifications().CheckStatusAsync() != PermissionStatus.Granted)
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert,"Please provide notification permission to get alerts"));
            }

        }

    }
}
