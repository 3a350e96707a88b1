/*
 * Lists the devices signed in to the account and lets the user log any of them out. The
 * constructor starts ApiData, which fetches the devices for the stored SerialNumber, fills blank
 * phone models with the localized Unknown text and replaces DeviceList. DeactivateCommand handles
 * two cases. For a device marked IsActive, it wipes the stored login data and CommanDetails, logs
 * that device out on the server and goes to LoginPage. For other devices it only calls the server
 * logout.
 */
using System;
using System.Collections.Generic;
using Prism.Navigation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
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
    public class ActiveDeviceViewModel : ViewModelBase
    {
        /// <summary>
        /// Public backing field; assigning it directly skips SetProperty, so bound views are not
        /// told of the change.
        /// </summary>
        public ObservableCollection<AppTokenModel> deviceList;

        public ObservableCollection<AppTokenModel> DeviceList
        {
            get { return deviceList; }
            set { SetProperty(ref deviceList, value); }
        }
        public ActiveDeviceViewModel(INavigationService navigationService) : base(navigationService)
        {
           // ApiData is async void, so the constructor returns before the data arrives and
           // DeviceList stays null until the call finishes.
           ApiData();
        }

        public async void ApiData()
        {
            try
            {
                IsBusy = true;
                // With no SerialNumber saved, Preferences.Get yields the empty string given here.
                var response = await ApiCall.MyActiveDeviceApi(Preferences.Get("SerialNumber", ""));
                IsBusy = false;
                if (response.IsSuccess)
                {
                    foreach(var item in response.Data)
                    {
                        if(string.IsNullOrEmpty(item.PhoneModel))
                        {
                            item.PhoneModel= AppResources.Unknown;
                        }
                    }    
                    // The whole collection is replaced rather than merged, so each ApiData call
                    // shows only the latest server list.
                    DeviceList = response.Data;
                }
                else
                    await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));
            }
            catch (Exception e)
            { return; }
            finally
            {
                // Runs on every path, including the error alert and a swallowed exception, so the
                // busy indicator never stays on.
                IsBusy = false;
            }
        }



        /// <summary>
        /// The getter builds a new command on every read.
        /// </summary>
        public DelegateCommand<AppTokenModel> DeactivateCommand
        {
            get
            {
                return new DelegateCommand<AppTokenModel>(async device => {
                try{
                    // An active device has its local credentials cleared before the server logout
                    // is awaited, so the app is already signed out locally by the time LoginPage
                    // opens.
                    if (device.IsActive)
                    {
                        Preferences.Set("access_token", "");
                        CommanDetails.UserID = 0;
                        CommanDetails.UserName = string.Empty;
                        CommanDetails.Password = string.Empty;
                        CommanDetails.Name = string.Empty;
                        Preferences.Set("Username", "");
                        Preferences.Set("UserID", 0);
                        // The password lives in SecureStorage, not Preferences, so it is removed
                        // there.
                        SecureStorage.Default.Remove("Password");
                        Preferences.Set("Name", "");
                        await ApiCall.LogOutActiveDeviceApi(device.DeviceToken_idx);
                        await NavigationPage.NavigateAsync("LoginPage");
                    }
                    else
                    {
                        // For another device only the server logout runs, and that row is removed
                        // once the server has logged it out; a failed logout is shown in an alert.
                        IsBusy = true;
                        var response = await ApiCall.LogOutActiveDeviceApi(device.DeviceToken_idx);
                        IsBusy = false;
                        if (response.IsSuccess)
                            DeviceList.Remove(device);
                        else
                            await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));
                    }

                  
                }
                catch (Exception e)
                {
                    
                }});
            }
        }
    }
}
