/*
 * Runs the automatic sign-in and then routes the user to a start page. The constructor starts
 * ExecuteLoginCommand without awaiting it. When online, that method checks the device with the
 * server and then, outside test mode, checks the app version. LoginCheck then signs in again with
 * the saved username and the secure-storage password. A successful login registers the device
 * token and hands over to NavigationPageTask, which may load data and offer an offline upload
 * before navigationSecondStep picks a page by role. Offline, the saved user ID and name come back
 * from preferences, and navigation goes on straight to the role page; later steps read this shared
 * state from CommanDetails and Preferences.
 */
using rentaLix.ServiceConfiguration;using Mopups.Services;using rentaLix.LocalDataHelper;using Microsoft.Maui.Graphics;using Microsoft.Maui.Devices;using rentaLix.Helpers;

using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using AppResource = fentaTo.AppResource;
namespace rentaLix.ViewModels;

/// <summary>
/// Runs the automatic sign-in as soon as it is created. It restores the session from saved
/// preferences and the password in secure storage, checks the device with the server, offers an app
/// update, then picks the start page.
/// </summary>
public class OneTimeLoginViewModel : ViewModelBase
{
    private readonly LocalEnvironmentalHelper localEnvironmentalHelper;
	public OneTimeLoginViewModel(INavigationService navigationService) : base(navigationService)
    {
     
        localEnvironmentalHelper = new LocalEnvironmentalHelper();
        // This call is not awaited, so the constructor returns while sign-in continues;
        // ExecuteLoginCommand catches its own exceptions.
        ExecuteLoginCommand();
	}

    #region Get/Set Methods

    /// <summary>
    /// Set only when the version check reports an available update; in that case LoginCheck is held
    /// back until UpdateCommand handles the user's choice.
    /// </summary>
    private bool _IsUpdate;
    public bool IsUpdate
    {
        get { return _IsUpdate; }
        set { SetProperty(ref _IsUpdate, value); }
    }


    /// <summary>
    /// Starts true and is set to false only when the server marks the available update as required;
    /// nothing in this class reads it back.
    /// </summary>
    private bool _Isrequired = true;
    public bool Isrequired
    {
        get { return _Isrequired; }   
        set { SetProperty(ref _Isrequired, value); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns before sign-in ends, because LoginCheck and NavigationPageTask are async void and
    /// are called without awaiting.
    /// </summary>
    public async Task ExecuteLoginCommand()
    {
        try
        {
            IsBusy = true;
            // Role and swarm-collector flag are read from preferences first, so the offline path
            // and navigationSecondStep have a role even without a server login; a missing role
            // reads as 0.
            CommanDetails.UserRole = (UserRole)Preferences.Get("UserRole", 0);
            CommanDetails.IsSwarmCollector = Preferences.Get("IsSwarmCollector",false);
            LoadingText = AppResource.AppResources.logininprocessing;
            // Constants.Internet chooses between the server round trip and the offline restore in
            // the else branch.
            if (Constants.Internet)
            {
               // Identifies this device to the server by app, notification token, hardware details
               // and saved serial number; missing preferences are sent as empty strings.
               DeviceDetailsModel model=new DeviceDetailsModel()
               {
                   AppID=AppNames.BeeWatch,
                   DeviceToken=Preferences.Get("NotificationToken", ""),
                   Manufacturer=DeviceInfo.Manufacturer,
                   PhoneModel=DeviceInfo.Model,
                   SerialNo=Preferences.Get("SerialNumber", "")
               };
                var result = await ApiCall.CheckUserTokenAsync(model);
                // An empty device token from the server means this device has no session, and a
                // failed check gives none; either way the user goes back to the full login page.
                if (string.IsNullOrEmpty(result.Data?.DeviceToken))
                {
                    await NavigationPage.NavigateAsync("/LoginPage");
                }
                else
                {
                    // In test mode the version check is skipped and login goes on directly.
                    if (!Constants.ForTest)
                    {
                        AppDetails details = new AppDetails()
                        {
                            CreatedBy = Preferences.Get("UserID", 0),
                            AppName = AppNames.BeeWatch,
                            Platform = Device.RuntimePlatform,
                            CurrentVersion = Device.RuntimePlatform == "Android" ? AppInfo.VersionString : AppInfo.BuildString
                        };
                        var versionResult = await ApiCall.CheckLatestAppVersionAsync(details);

                        if (versionResult.Data != null)
                        {
                            // When an update exists, sign-in stops here until UpdateCommand runs:
                            // "Later" resumes with LoginCheck, and any other choice opens the
                            // store.
                            if (versionResult.Data.UpdateAvailable)
                            {
                                IsUpdate = true;

                                if (versionResult.Data.UpdateRequired)
                                {
                                    Isrequired = false;
                                }
                            }
                            else
                            {
                                LoginCheck();
                            }
                        }
                        else
                        {
                            // A failed version check offers no update, so login goes on.
                            LoginCheck();
                        }
                    }
                    else
                    {
                        LoginCheck();
                    }
                }
                
            }
            else
            {
                await Task.Delay(1000);
                // A saved UserID of 0 means no earlier login: only the role read above is set, and
                // navigation still goes ahead.
                if(Preferences.Get("UserID",0)!=0)
                {
                    CommanDetails.UserName =Preferences.Get("Username","");
                    CommanDetails.UserID =Preferences.Get("UserID",0);
                }
                NavigationPageTask();
            }
        }
        catch (Exception ex)
        {
            // Errors are only written to the console, and the sign-in flow stops where it failed.
            Console.WriteLine(ex.Message);
        }
        
    }

   /// <summary>
   /// Every branch ends in navigation: to the start pages through NavigationPageTask, to the
   /// password change page, or to the login page. ErrorCode 0 means success and 6 means a
   /// first-time password change; every other code returns to the login page.
   /// </summary>
   public async void LoginCheck()
    {
        try
        {

            LoadingText = AppResource.AppResources.logininprocessing;
            var model = new AccountModelReq()
            {
                Username = Preferences.Get("Username", ""),
                Password = await SecureStorage.Default.GetAsync("Password") ?? "",
                Platform = Device.RuntimePlatform,
                AppName = AppNames.BeeWatch,
            };
            var result = await ApiCall.UserLoginAsync(model);
            if (result.ErrorCode == 0)
            {
                // Server values replace the role read from preferences and fill the shared
                // CommanDetails used by later pages; UserID and access_token are also saved to
                // preferences for the next start.
                CommanDetails.UserRole = (UserRole)result.Data.Roleid;
                CommanDetails.PhoneNumber = result.Data.ContactNo;
                CommanDetails.UserName = Preferences.Get("Username", "");
                CommanDetails.Password = model.Password;
                Preferences.Set("UserID", result.Data.User_Idx);
                Preferences.Set("access_token", result.Data.access_token);
                CommanDetails.Name = result.Data.FullName;
                CommanDetails.UserID = result.Data.User_Idx;
                // The swarm flag is only raised here, never cleared, so a true value restored from
                // preferences survives a false value from the server.
                if (result.Data.Approvedswarmcollector)
                {
                    CommanDetails.IsSwarmCollector = result.Data.Approvedswarmcollector;
                }
                // Coordinates are kept only when both convert to non-zero. For example, Lat 0 with
                // Lang 12.5 leaves the earlier Latitude and Longitude untouched.
                if (Convert.ToDouble(result.Data.Lat) != 0 && Convert.ToDouble(result.Data.Lang) != 0)
                {
                    CommanDetails.Latitude = Convert.ToDouble(result.Data!.Lat);
                    CommanDetails.Longitude = Convert.ToDouble(result.Data!.Lang);
                }
                // A null CanTestNotification keeps the current value.
                if (result.Data.CanTestNotification != null)
                {
                    CommanDetails.CanTestNotification = (bool)result.Data.CanTestNotification;
                }
                // After each sign-in, this device and its notification token are registered with
                // the server, and the returned device index is saved as DeviceIdx.
                var tokenModel = new LogOutModel()
                {
                    IsCommonPassword = result.Data.IsCommonPassword,
                    DeviceToken=Preferences.Get("NotificationToken",""),
                    DeviceOS =DeviceInfo.Platform.ToString(),
                    UserID = CommanDetails.UserID,
                    SerialNo = Preferences.Get("SerialNumber", ""),
                    IsOnProduction = false,
                    AppVersion = DeviceInfo.Platform == DevicePlatform.Android ? AppInfo.VersionString : AppInfo.BuildString,
                    PhoneModel = DeviceInfo.Model,
                    PhoneName = DeviceInfo.Name,
                    Manufacturer = DeviceInfo.Manufacturer,
                    VersionString = DeviceInfo.VersionString,
                    Idiom = DeviceInfo.Idiom.ToString(),
                    strCreatedDate = DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss"),
                    AppName = AppNames.BeeWatch
                };
                var tokenResult = await ApiCall.SavaAppToken(tokenModel);
                if (tokenResult.ErrorCode == 0)
                {
                    Preferences.Set("DeviceIdx", tokenResult.Data);
                    NavigationPageTask();
                }
                else
                {
                    // If registration fails, the server message is shown and the user must sign in
                    // by hand.
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Failed, tokenResult.ErrorMessage));
                    await NavigationPage.NavigateAsync("/LoginPage");
                }
            }
            else if(result.ErrorCode==6) {
                // Code 6 shows the server message; closing the alert opens FirstTimeChangePassword
                // on the main thread, passing the saved username and password as parameters.
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, result.ErrorMessage, () =>
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        
                        await NavigationPage.NavigateAsync("FirstTimeChangePassword", ("UserName",model.Username), ("Password", model.Password)); 
                    });
                }));
            }
            else
            {
                await NavigationPage.NavigateAsync("/LoginPage");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
        finally
        {
            // Clears the busy flag set by ExecuteLoginCommand or UpdateCommand; NavigationPageTask
            // is not awaited, so it may still be running.
            IsBusy = false;
        }
    }
    /// <summary>
    /// A pending notification (NotificationClass.Id set) skips the data loading and opens a message
    /// page. Otherwise, when online, server data is loaded before the role-based start page.
    /// </summary>
    public async void NavigationPageTask()
    {
        try
        {
            if (string.IsNullOrEmpty(NotificationClass.Id))
            {
                if (Constants.Internet)
                {
                    IsBusy = true;
                    await getDatafromServer();
                        IsBusy = true;
                        await ApicallMethod();
                        IsBusy = false;
                    // IsUploadBtn is read only after both loads have finished.
                    if (IsUploadBtn)
                     {
                        // Both answers end at navigationSecondStep; "yes" uploads the offline data
                        // first.
                        await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResource.AppResources.Alert, AppResource.AppResources.OfflineDataWantUploadServer, async () =>
                        {
                            await uploadDartaAtServer();
                            await navigationSecondStep();
                        },async () =>
                        {
                             await navigationSecondStep();
             
                        }));
                    }
                    else
                    {
                         await navigationSecondStep();
                  
                    }
                }
                else
                {
                    await navigationSecondStep();
                  
                }
            }
            else
            {
                IsBusy = false;
                // The id is cleared so that a later pass does not open the message page again.
                NotificationClass.Id = null;
                // The IsSwarm preference chooses between the swarm and the administrator message
                // pages.
                if (Preferences.Get("IsSwarm", false))
                {
                    await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/SwarmPage/SwarmMessage");
                }else
                {
                    await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/AdministratorPage/MessagePage");
                }
               
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Any role not listed here leaves the user on the current page.
    /// </summary>
    async Task navigationSecondStep()
    {
        try
        {
            if (CommanDetails.UserRole == UserRole.BeeInspector)
            {
                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/AdministratorPage");
            }
            else if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.ByStander)
            {
                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");
            }
            else if (CommanDetails.UserRole == UserRole.SwarmWatch)
            {
                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/SwarmPage");
            }
        }
        catch (Exception ex)
        {
        }
    }
    #endregion

    #region Command Methods

    /// <summary>
    /// A new command is built on each read of the property, and its argument is the chosen button
    /// text. CanExecute blocks repeat taps while the handler runs; because LoginCheck is not
    /// awaited, it is enabled again before login ends.
    /// </summary>
    public DelegateCommand<string> UpdateCommand => new DelegateCommand<string>(async(x) =>
    {
       
        try
        {
            CanExecute = false;
            if (x == AppResource.AppResources.Later)
            {
                IsBusy = true;
                LoginCheck();
            }
            else
            {
               // iOS opens the App Store listing and every other platform the Play Store listing;
               // sign-in does not continue after this.
               await Launcher.OpenAsync(new Uri(Device.RuntimePlatform == "iOS"? "https://apps.apple.com/us/app/honeybee-watch/id1431677596" : "https://play.google.com/store/apps/details?id=com.beewatch.dornetor&hl=en_IN&gl=US"));
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
        finally
        {
            CanExecute = true;
        }
    },x=>CanExecute);

    #endregion
}
