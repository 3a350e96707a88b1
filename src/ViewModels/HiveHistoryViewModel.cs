/*
 * Shows the inspection history for one hive, loaded once when the page is opened with parameters.
 * The HivesNumber parameter only labels the title; for example, "12" gives the localized title
 * followed by " [12]". The request itself uses Constants.ScanData and the current user id.
 */
using Microsoft.AppCenter.Crashes;
using Mopups.Services;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class HiveHistoryViewModel : ViewModelBase
    {
        public ObservableCollection<InspectionDataModel> _ItemList;
        public ObservableCollection<InspectionDataModel> ItemList
        {
            get { return _ItemList; }
            set
            {
                SetProperty(ref _ItemList, value, "ItemList");
            }
        }

     
        public HiveHistoryViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        /// <summary>
        /// This is async void because it overrides a void method. On success the whole list is
        /// replaced with the response's inspections; on failure the server message is shown and the
        /// list stays as it was.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                string hivesNumber = parameters["HivesNumber"] as string;
                Title = AppResources.HiveHistory + " [" + hivesNumber + "]";
                IsBusy = true;
                var response = await ApiCall.GetInspectionDetailsApiList(Constants.ScanData, CommanDetails.UserID);
                IsBusy = false;
                if (response.IsSuccess)
                {
                    ItemList = response.Data.objInspection;
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));
                }
            }
        }
    }
}
