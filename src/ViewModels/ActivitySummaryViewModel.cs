/*
 * Loads the current user's activity summary one page at a time into DeviceList, and lets the user
 * open an entry's image or map. The constructor creates an empty collection and starts the first
 * load. ApiData builds its request from PageIndex, TotalCount and CommanDetails.UserID and appends
 * what comes back. Raising PageIndex or TotalCount and calling ApiData again therefore extends the
 * same list.
 */
using System;
using Prism.Navigation;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using rentaLix.Helpers;
using fentaTo.AppResource;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Prism.Commands;
using rentaLix.GlobalPopUpAndLoading;
using CommunityToolkit.Maui.Core;

namespace rentaLix.ViewModels
{
    public class ActivitySummaryViewModel : ViewModelBase
    {
        private int _PageIndex;
        /// <summary>
        /// Sent as RecordPerPage, so the first request asks for page 0 with 20 records.
        /// </summary>
        private int _TotalCount = 20;
        public ObservableCollection<ActivitySummaryModel> deviceList;

        public int PageIndex
        {
            get
            {
                return _PageIndex;
            }
            set
            {
                SetProperty(ref _PageIndex, value);
            }
        }
        public int TotalCount
        {
            get
            {
                return _TotalCount;
            }
            set
            {
                SetProperty(ref _TotalCount, value);
            }
        }

        public ObservableCollection<ActivitySummaryModel> DeviceList
        {
            get { return deviceList; }
            set { SetProperty(ref deviceList, value); }
        }
        public ActivitySummaryViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Created before ApiData starts, because ApiData adds to this collection and never
            // creates it.
            DeviceList = new ObservableCollection<ActivitySummaryModel>();
            ApiData();
        }

        public async void ApiData()
        {
            try
            {
                IsBusy = true;
                DeviceNotificationRequest1 deviceListRequest = new DeviceNotificationRequest1()
                {
                    PageIndex = PageIndex,
                    RecordPerPage = TotalCount,
                    User_Idx = CommanDetails.UserID
                };
                var response = await ApiCall.GetActivitySummaryAsync(deviceListRequest);
                IsBusy = false;
                if (response.IsSuccess)
                {
                    // Items are added one by one to the existing collection, so each addition is
                    // raised to the bound list and earlier pages stay.
                    foreach(var item in response.Data) 
                    {
                        DeviceList.Add(item);
                    }
                }
                else
                    await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));
            }
            catch (Exception e)
            { return; }
            finally
            {
                // Clears the busy flag on every exit, including the alert path and a swallowed
                // exception.
                IsBusy = false;
            }
        }

        public DelegateCommand<ActivitySummaryModel> ImageCommand
        {
            get
            {
                return new DelegateCommand<ActivitySummaryModel>(async (x) =>
                {
                    NavigationParameters nav = new NavigationParameters();
                    // WebViewPageViewModel.Initialize reads "url" into UrlSource and "Title" into
                    // the page title.
                    nav.Add("url", x.ImageUrl);
                    nav.Add("Title", "Image");
                    await NavigationPage.NavigateAsync("WebViewPage",nav);
                });
            }
        }

        public DelegateCommand<ActivitySummaryModel> MapCommand
        {
            get
            {
                return new DelegateCommand<ActivitySummaryModel>(async (x) =>
                {
                    IsBusy = true;
                    // MapPage gets the whole entry under the key "activitySummaryModel"; IsBusy
                    // covers only the time the navigation takes.
                    await NavigationPage.NavigateAsync("MapPage", ("activitySummaryModel", x));
                    IsBusy = false;
                });
            }
        }
    }
}
