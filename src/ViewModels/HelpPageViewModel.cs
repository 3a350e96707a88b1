/*
 * Backs a menu page that serves as either the help list or the settings list, depending on the
 * text passed as navigation parameter "obj". Initialize fills HelpList with items whose numeric Id
 * is their only link to behaviour. NextCommand switches on that Id to navigate, show a popup, or
 * call the platform location and notification helpers. Which settings items appear depends on the
 * platform and on a stored preference. SendFeedBackAsync, Glossary and TroubleShooting are
 * separate entry points that call the service or open a web page.
 */
using fentaTo.AppResource;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using rentaLix.DependencyServices;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class HelpPageViewModel : ViewModelBase
    {
        private ObservableCollection<HelpModel> _HelpList;
        public ObservableCollection<HelpModel> HelpList
        {
            get { return _HelpList; }
            set
            {
                SetProperty(ref _HelpList, value, "HelpList");
            }
        }


        /// <summary>
        /// Supplies the language list when the device is offline.
        /// </summary>
        private LocalEnvironmentalHelper localEnvironmentalHelper;
        /// <summary>
        /// Platform helper used by items 8 to 11 to check and change location accuracy and push
        /// notification status.
        /// </summary>
        ILocationPopUp _locationPopUp;
        public HelpPageViewModel(INavigationService navigationService, ILocationPopUp locationPopUp) : base(navigationService)
        {
            _locationPopUp = locationPopUp;
            HelpList = new ObservableCollection<HelpModel>();
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
        }

        /// <summary>
        /// Runs only when parameters are present, appending items to the list created in the
        /// constructor. The localized Help text yields items 1 and 2, and any other value builds
        /// the settings menu. For example, on Android with IsDisplayMode "No" that is items 6
        /// through 12; on other platforms with the preference unset, only items 6 and 7.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                string menu = parameters["obj"] as string;
                Title = menu == AppResources.Help ? AppResources.Help : AppResources.Setting;
                if (menu == AppResources.Help)
                {
                    HelpList.Add(new HelpModel()
                    {
                        Icon = "\uffd0",
                        Name = AppResources.ActiveDevice,
                        Id = 1
                    });
                    HelpList.Add(new HelpModel()
                    {
                        Icon = "\uf2d7",
                        Name = AppResources.Help,
                        Id = 2
                    });
                }
                else
                {
                    HelpList.Add(new HelpModel()
                    {
                        Id = 6,
                        Icon = "\uf5ca",
                        Name = AppResources.ChangeLanguage
                    });
                    HelpList.Add(new HelpModel()
                    {
                        Icon = "\uf208",
                        Name = AppResources.ChangePassword,
                        Id = 7
                    });
                    // Location and notification items are added only when the platform name
                    // reported by DeviceInfo is Android.
                    if (DeviceInfo.Platform.ToString() == "Android")
                    {
                        HelpList.Add(new HelpModel()
                        {
                            Icon = "\uf34f",
                            Name = AppResources.CheckLocationAccuarcy,
                            Id = 8
                        });
                        HelpList.Add(new HelpModel()
                        {
                            Icon = "\udb80\udf07",
                            Name = AppResources.ChangeLocationAccuarcy,
                            Id = 9
                        });

                        HelpList.Add(new HelpModel()
                        {
                            Icon = "\uf39f",
                            Name = AppResources.CheckNotification,
                            Id = 10
                        });
                        HelpList.Add(new HelpModel()
                        {
                            Icon = "\uf39f",
                            Name = AppResources.ChangeNotification,
                            Id = 11
                        });
                    }
                    // The display-mode item appears only when the stored value is exactly "No"; a
                    // missing key reads as empty and hides it.
                    if (Preferences.Get("IsDisplayMode", "") == "No")
                    {
                        HelpList.Add(new HelpModel()
                        {
                            Id = 12,
                            Icon = "\uf301",
                            Name = AppResources.DisplayMode
                        });
                    }
                }
            }
        }

        /// <summary>
        /// A new command is built on each read. Each Id handled here must match one added in
        /// Initialize, and an Id with no case does nothing.
        /// </summary>
        public DelegateCommand<HelpModel> NextCommand
        {
            get
            {
                return new DelegateCommand<HelpModel>(async (HelpModel helpItem) =>
                {
                    try
                    {

                        // The finally block clears IsBusy whichever case runs, including when the
                        // catch swallows an exception such as one from a null item.
                        IsBusy = true;
                        switch (helpItem.Id)
                        {
                            case 1:
                                await NavigationPage.NavigateAsync("ActiveDevice");
                                break;
                            case 2:
                                await NavigationPage.NavigateAsync("HelpNew");
                                break;
                            case 5:
                                // The popup receives SendFeedBackAsync as its callback, so the
                                // request is made with whatever text the popup passes back.
                                await MopupService.Instance.PushAsync(new FeedBackPopup(async (x) => await SendFeedBackAsync(x)));
                                break;
                            case 6:
                                WebServiceResult<List<CSelectItem>> result;
                                IsBusy = true;
                                // Online, the list comes from the service. Offline, the locally
                                // stored list is wrapped in the same result type with ErrorCode 0,
                                // so both paths reach the same IsSuccess check.
                                if (Constants.Internet)
                                {
                                    result = await ApiCall.GetAppLanguageList((int)AppNames.BeeWatch);
                                }
                                else
                                {
                                    result = new WebServiceResult<List<CSelectItem>>()
                                    {
                                        Data = await localEnvironmentalHelper.GetLangugaeList(),
                                        ErrorCode = 0
                                    };
                                }
                                IsBusy = false;
                                // If the result is not a success, nothing is shown and the menu
                                // stays open.
                                if (result.IsSuccess)
                                {
                                    // After a language is chosen, the callback restarts navigation
                                    // at an absolute route picked by role. Roles not listed leave
                                    // the current page in place.
                                    await MopupService.Instance.PushAsync(new ChangeLanguage(result.Data, async () =>
                                    {
                                        if (CommanDetails.UserRole == UserRole.BeeInspector)
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/AdministratorPage");
                                        }
                                        else if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.ByStander)
                                        {
                                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");
                                        }
                                    }));
                                }
                                break;
                            case 7:
                                await NavigationPage.NavigateAsync("ChangePasswordd");
                                break;
                            case 8:
                                // Only a status of 1 gets the already-selected message; every
                                // other value gets the other prompt.
                                var locationStatus = _locationPopUp.ChackLocationStatus();
                                if (locationStatus != 1)
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Information, AppResources.beGPSonly));
                                else
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Information, AppResources.alreadyselectedGPS));
                                break;
                            case 9:
                                // Cases 9 and 11 hand off to the platform helper and return at
                                // once, showing nothing here.
                                _locationPopUp.ChangeLocationAccuarcy();
                                break;
                            case 10:
                                // The helper's boolean picks between the enabled and disabled
                                // notices.
                                if (_locationPopUp.CheckPushStatus())
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Information, AppResources.Notificationisenabled));
                                else
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Information, AppResources.Notificationisdisabled));
                                break;
                            case 11:
                                _locationPopUp.ChangePushStatus();
                                break;
                            case 12:
                                await MopupService.Instance.PushAsync(new DisplayMode());
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }
        }

        /// <summary>
        /// Sends the feedback text with the current user's id. ErrorCode 0 counts as success, and
        /// anything else shows the returned message; IsBusy is cleared before either popup.
        /// </summary>
        public async Task SendFeedBackAsync(string FeedBack)
        {
            IsBusy = true;
            var response = await ApiCall.SendFeedBack(FeedBack, CommanDetails.UserID);
            IsBusy = false;
            if (response.ErrorCode == 0)
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.ThanksFeedback));
                
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, response.ErrorMessage));
            }

        }

        /// <summary>
        /// Opens the glossary in the in-app web view page. The language falls back to "en" when no
        /// country code is stored, so a stored "de" gives Constants.WebUrl followed by
        /// admin/glossary?Lang=de.
        /// </summary>
        public async void Glossary()
        {
            var param = new NavigationParameters();
            string countryCode = Preferences.Get("CountryCode", "");
            string lang = string.IsNullOrEmpty(countryCode) ? "en" : countryCode;
            param.Add("url", Constants.WebUrl + "admin/glossary?Lang=" + lang);
            param.Add("Title", AppResources.Glossary);
            await NavigationPage.NavigateAsync("WebViewPage", param);
        }

        /// <summary>
        /// Works like Glossary but opens the troubleshooting page, whose query key is the lowercase
        /// lang.
        /// </summary>
        public async void TroubleShooting()
        {
            var param = new NavigationParameters();
            string countryCode = Preferences.Get("CountryCode", "");
            string lang = string.IsNullOrEmpty(countryCode) ? "en" : countryCode;
            param.Add("url", Constants.WebUrl + "admin/TroubleShooting?lang=" + lang);
            param.Add("Title", AppResources.TroubleShooting);
            await NavigationPage.NavigateAsync("WebViewPage", param);
        }
    }
}
