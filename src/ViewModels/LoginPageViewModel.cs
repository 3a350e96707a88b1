using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using System.Collections.ObjectModel;
using Mopups.Services;
using rentaLix.Popup;
using Device = Microsoft.Maui.Controls.Device;
using Microsoft.Maui.ApplicationModel;
#if ANDROID
using static Android.App.Assist.AssistStructure;
#endif
using System.Collections.Generic;
using rentaLix.Model;
using rentaLix.Views;
using rentaLix.Helpers;
using fentaTo.AppResource;
using rentaLix.ServiceConfiguration;
using rentaLix.GlobalPopUpAndLoading;
using Microsoft.Maui.Storage;
using rentaLix.LocalDataHelper;
using Microsoft.Maui.Devices;
using static System.Net.WebRequestMethods;

namespace rentaLix.ViewModels
{
    public class LoginPageViewModel : ViewModelBase
    {
        readonly LocalEnvironmentalHelper localEnvironmentalHelper;
        private string _AppVersion;
        private bool isPassword = true;
        private string eyeOnOff = "\uF209";

        public bool IsPassword { get { return isPassword; } set { SetProperty(ref isPassword, value); } }
        public string EyeOnOff { get { return eyeOnOff; } set { SetProperty(ref eyeOnOff, value); } }
        public string? AppVersion { get { return _AppVersion; } set { SetProperty(ref _AppVersion, value); } }

        private string? username;
        private string? password;
        public string Username { get { return username?.Trim(); } set { SetProperty(ref username, value); } }
        public string? Password { get { return password; } set { SetProperty(ref password, value); } }

        public bool remenberMe;

        public bool RemenberMe
        {
            get { return Preferences.Get("remenberMe", true); }
            set { Preferences.Set("remenberMe", value); Preferences.Set("Username", username); SecureStorage.Default.SetAsync("Password", password ?? ""); SetProperty(ref remenberMe, value); }
        }

        private bool _IsUpdate;
        private bool _IsLater;

        public bool IsUpdate
        {
            get => _IsUpdate;
            set => SetProperty(ref _IsUpdate, value);
        }

        public bool IsLater
        {
            get => _IsLater;
            set => SetProperty(ref _IsLater, value);
        }

        public LoginPageViewModel(INavigationService navigationService)
        : base(navigationService)
        {
            localEnvironmentalHelper = new();

            var versionNumber = Device.RuntimePlatform == "Android" ? AppInfo.VersionString : AppInfo.BuildString;

            AppVersion = "V " + versionNumber;

            if (Preferences.Get("IsChangeLanguage", false))
            {
                username = Preferences.Get("UsernameTemp", "");
                password = SecureStorage.Default.GetAsync("PasswordTemp").Result ?? "";
                Preferences.Set("IsChangeLanguage", false);
            }
            else if (RemenberMe)
            {
                username = Preferences.Get("Username", "");
                password = SecureStorage.Default.GetAsync("Password").Result ?? "";
            }

            var changedPassword = SecureStorage.Default.GetAsync("ChangePassword").Result;
            if (!string.IsNullOrEmpty(changedPassword))
            {
                username = Preferences.Get("ChangeUserName", "");
                password = changedPassword;
                SecureStorage.Default.Remove("ChangePassword");
            }
        }

        public DelegateCommand EyeCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (EyeOnOff == "\uF209")
                    {
                        EyeOnOff = "\uF208";
                        IsPassword = false;
                    }
                    else
                    {
                        EyeOnOff = "\uF209";
                        IsPassword = true;
                    }
                });
            }
        }

        public DelegateCommand<string> LoginCommand
        {
            get
            {
                return new DelegateCommand<string>(async x =>
                {
                    try
                    {
                        switch (x)
                        {
                            case "Login":
                                var notificationPermission = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.PostNotifications());
                                if (notificationPermission != PermissionStatus.Granted)
                                {
                                    await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert,
                                        AppResources.Please_provide_notification_permission, () =>
                                        {
                                            AppInfo.ShowSettingsUI();
                                        }));
                                }
                                if (Constants.Internet)
                                    ContinueToLogin();
                                else
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.No_Internet, AppResources.Checkyourinternetconnection));
                                break;
                            case "Forgot":
                                await NavigationPage.NavigateAsync("ForgotPasswordPage", ("Username", Username));
                                break;
                            case "Signup":
                                await NavigationPage.NavigateAsync("AccessKeyPage");
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                });
            }
        }

        private async void ContinueToLogin()
        {
            try
            {
                LoadingText = AppResources.logininprocessing;

                if (!string.IsNullOrEmpty(Username?.Trim()))
                {
                    if (!string.IsNullOrEmpty(Password?.Trim()))
                    {
                        AccountModelReq model = new()
                        {
                            Username = Username,
                            Password = Password,
                            Platform = Device.RuntimePlatform,
                            AppName = AppNames.BeeWatch,
                            CurrentVersion = DeviceInfo.VersionString
                        };
                        WebServiceResult<TwoStepAuthModel> res = await ApiCall.UserAuthentication(model);
                        switch (res.ErrorCode)
                        {
                            case 0:
                                if (res.Data.IsVerificationCodeSent)
                                {

                                    await OtpMethod(res.Data, model);
                                }
                                else
                                {
                                    await LoginMethod(model);
                                }
                                break;
                            case 4:
                                await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.Alert,
                                    AppResources.Your_subscription_has_been_expired, async () =>
                                    {
                                        await renewMethod("");
                                    }, AppResources.Renew, AppResources.Doitlater));
                                break;
                            case 6:
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage, () =>
                                {
                                    MainThread.BeginInvokeOnMainThread(async () =>
                                    {
                                        await NavigationPage.NavigateAsync("FirstTimeChangePassword", ("UserName", Username), ("Password", Password));
                                    });
                                }));
                                break;

                            default:
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, res.ErrorMessage));
                                break;

                        }

                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.UsernameandPasswordshould));
                    }
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.UsernameandPasswordshould));
                }

            }
            catch (Exception)
            {
            }
        }

        async Task renewMethod(string err)
        {
            try
            {
                await MopupService.Instance.PushAsync(new RenewPopup(err, async (y) =>
                {
                    y.UserName = Username;
                    IsBusy = true;
                    LoadingText = AppResources.Pleasewait;
                    WebServiceResult<bool> res = await ApiCall.Renewsub_Scription(y);
                    IsBusy = false;

                    if (res.ErrorCode == 0)
                    { ContinueToLogin(); }
                    else
                    {
                        await renewMethod(res.ErrorMessage);
                    }
                }));
            }
            catch (Exception)
            {
            }
        }

        private async Task OtpMethod(TwoStepAuthModel data, AccountModelReq model)
        {
            try
            {
                string mobilemail;
                if ((VerificationType)data.CodeSentOn == VerificationType.Mobile)
                {
                    mobilemail = AppResources.A6digitCodeMobileNumber + " " + data.MobileNo;
                }
                else if ((VerificationType)data.CodeSentOn == VerificationType.Email)
                {
                    mobilemail = AppResources.A6digitCodeMobileEmail + " " + data.email;
                }
                else
                {
                    mobilemail = AppResources.A6digitCodeMobileEmail + " " + data.email + " " + AppResources.andmobilenumber + " " + data.MobileNo;
                }

                await MopupService.Instance.PushAsync(new otpPopup(AppResources.Alert, mobilemail, Username, async x =>
                {
                    await LoginMethod(model);
                }));

            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task LoginMethod(AccountModelReq model)
        {
            try
            {
                IsBusy = true;
                var res = await ApiCall.UserLoginAsync(model);
                var result = res;

                IsBusy = false;

                if (result.ErrorCode == 0)
                {
                    CommanDetails.UserRole = (UserRole)result.Data.Roleid;
                    CommanDetails.PhoneNumber = result.Data.ContactNo;
                    Preferences.Set("Username", Username);
                    await SecureStorage.Default.SetAsync("Password", Password);
                    Preferences.Set("UserRole", result.Data.Roleid);
                    CommanDetails.UserName = Username;
                    CommanDetails.Password = Password;

                    Preferences.Set("UserID", result.Data.User_Idx);
                    Preferences.Set("access_token", result.Data.access_token);
                    Preferences.Set("IsSwarmCollector", result.Data.Approvedswarmcollector);
                    CommanDetails.Name=result.Data.FullName;
                    CommanDetails.UserID = result.Data.User_Idx;
                    CommanDetails.IsSwarmCollector = result.Data.Approvedswarmcollector;
                    if (Convert.ToDouble(result.Data.Lat) != 0.0 && Convert.ToDouble(result.Data.Lang) != 0.0)
                    {
                        CommanDetails.Latitude = Convert.ToDouble(result.Data.Lat);
                        CommanDetails.Longitude = Convert.ToDouble(result.Data.Lang);
                    }
                    if (result.Data.CanTestNotification is not null)
                    {
                        CommanDetails.CanTestNotification = (bool)result.Data.CanTestNotification;
                    }

                    if (result.Data.IsPasswordChanged == false)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                           await NavigationPage.NavigateAsync("FirstTimeChangePassword", ("UserName", result.Data.UserName), ("Password", Password));
                        });
                        return;
                    }

                    var tokenModel = new LogOutModel()
                    {
                        IsCommonPassword = result.Data.IsCommonPassword,
                        DeviceToken = Preferences.Get("NotificationToken", ""),
                        DeviceOS = DeviceInfo.Platform.ToString(),
                        UserID = CommanDetails.UserID,
                        SerialNo = Preferences.Get("SerialNumber", ""),
                        IsOnProduction = false,
                        AppVersion = Device.RuntimePlatform == "Android" ? AppInfo.VersionString : AppInfo.BuildString,
                        PhoneModel = DeviceInfo.Model,
                        PhoneName = DeviceInfo.Name,
                        Manufacturer = DeviceInfo.Manufacturer,
                        VersionString = DeviceInfo.VersionString,
                        Idiom = DeviceInfo.Idiom.ToString(),
                        strCreatedDate = DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss"),
                        AppName = AppNames.BeeWatch

                    };
                    WebServiceResult<string> tokenResult = await ApiCall.SavaAppToken(tokenModel);
                    if (tokenResult.ErrorCode == 0)
                    {
                        if (result.Data.IsSignUpCompleted == false)
                        {
                            IsBusy = true;
                            WebServiceResult<UsersDetailModel> userInfo =await ApiCall.FetchUserData(result.Data.User_Idx); ;
                            WebServiceResult<ObservableCollection<ItemModel>> countryResult = await ApiCall.GetCountry();
                            IsBusy = false;
                            ObservableCollection<ItemModel> countryItems =  countryResult.Data;

                            await MopupService.Instance.PushAsync(new CompleteSignUpPopup(userInfo.Data, countryItems, async x =>
                            {
                                IsBusy = true;
                                WebServiceResult<object> res = await ApiCall.Update_UserData(x);
                                IsBusy = false;
                                if (res.IsSuccess)
                                {
                                    await MopupService.Instance.PopAsync();
                                    Preferences.Set("DeviceIdx", tokenResult.Data);
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.AccountUpdatedSuccessfuly, async () =>
                                    {
                                        if (CommanDetails.UserRole == UserRole.BeeInspector)
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/AdministratorPage");
                                        }
                                        else if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.ByStander)
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");
                                        }
                                        else if(CommanDetails.UserRole == UserRole.SwarmWatch)
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/SwarmPage");
                                        }

                                    }));
                                }
                                else
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage));
                            }));
                            return;
                        }

                        IsBusy = true;
                        Preferences.Set("DeviceIdx", tokenResult.Data);
                        IsBusy = true;
                        await ApicallMethod();
                        IsBusy = true;

                        await uploadDartaAtServer();

                        IsBusy = true;

                        await getDatafromServer();



                        if (CommanDetails.UserRole == UserRole.BeeInspector)
                        {
                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/AdministratorPage");
                        }
                        else if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.ByStander)
                        {
                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");
                        }
                        else if(CommanDetails.UserRole == UserRole.SwarmWatch)
                        {
                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/SwarmPage");
                        }

                        (Application.Current.MainPage as FlyoutPage).IsPresented = true;
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, tokenResult.ErrorMessage));
                    }

                }
                else if (res.ErrorCode == 4)
                {
                    await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.Alert,
                                   AppResources.Your_subscription_has_been_expired, async () =>
                                   {
                                       await renewMethod("");
                                   }, AppResources.Renew, AppResources.Doitlater));
                }
                else if (result.ErrorCode == 6)
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage, () =>
                    {
                        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await NavigationPage.NavigateAsync("FirstTimeChangePassword", ("UserName", Username), ("Password", Password));
                        });
                    }));

                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage));
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        public DelegateCommand LanguageOptionsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        LoadingText = AppResources.Pleasewait;
                        IsBusy = true;
                        WebServiceResult<List<CSelectItem>> res =  Constants.Internet? await ApiCall.GetAppLanguageList((int)AppNames.BeeWatch) : new() {Data = await localEnvironmentalHelper.GetLangugaeList(), ErrorCode = 0};
                        IsBusy = false;
                        if (res.IsSuccess)
                        {
                            await MopupService.Instance.PushAsync(new ChangeLanguage(res.Data, async () =>
                            {
                                Preferences.Set("UsernameTemp", username);
                                await SecureStorage.Default.SetAsync("PasswordTemp", password ?? "");
                                Preferences.Set("IsChangeLanguage", true);
                                await NavigationPage.NavigateAsync("/LoginPage");
                            }));
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                });
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            if(Constants.Internet && Preferences.Get("IsOfflineLogout", false))
            {
                 await ApiCall.LogOutActiveDeviceApi(int.Parse(Preferences.Get("DeviceIdx","")));
            }
            if((await localEnvironmentalHelper.GetLangugaeList()).Count == 0)
            {
                if (Constants.Internet)
                {
                    IsBusy = true;
                    WebServiceResult<List<CSelectItem>> res = await ApiCall.GetAppLanguageList((int)AppNames.BeeWatch);
                    IsBusy = false;
                    if (res.IsSuccess)
                    {
                        await localEnvironmentalHelper.AddLangugaeList(res.Data);
                    }
                }
            }
        }

        private DelegateCommand _UpdateNowCommand;

        public DelegateCommand UpdateNowCommand =>
            _UpdateNowCommand ?? (_UpdateNowCommand = new DelegateCommand(async () =>
            {
                try
                {
                    var uri = new Uri(Device.RuntimePlatform == "iOS" ? "https://apps.apple.com/us/app/honeybee-watch/id1431677596" : "https://play.google.com/store/apps/details?id=com.beewatch.dornetor&hl=en_IN&gl=US");
                    await Launcher.OpenAsync(uri);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                finally
                {
                    IsBusy = false;
                }
            }));

        private DelegateCommand _LaterCommand;

        public DelegateCommand LaterCommand =>
            _LaterCommand ?? (_LaterCommand = new DelegateCommand(async () =>
            {

                try
                {
                    IsUpdate = false;
                    IsLater = false;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                finally
                {
                    IsBusy = false;
                }
            }));
    }

}
