/*
 * Lets the user record a pesticide treatment. Treatment types load from the server into ItemList,
 * and the page binds the chosen type, time, day and area. ContinueCommand checks these values
 * before asking for a location on a map. The map popup calls back with latitude and longitude, and
 * only then is the TreatmentModel built from the bound values and sent with AddUpdateTreatment. A
 * successful save navigates to the treatment map and shows a toast; a failed one shows the
 * server's error message.
 */
using System;
using System.Collections.ObjectModel;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;
using fentaTo.AppResource;
using Application = Microsoft.Maui.Controls.Application;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;
using DeviceInfo = Microsoft.Maui.Devices.DeviceInfo;

namespace rentaLix.ViewModels
{
    public class AddRecordTreatmentViewModel : ViewModelBase
    {
        ObservableCollection<PesticideModel> _ItemList = new ObservableCollection<PesticideModel>();
        public ObservableCollection<PesticideModel> ItemList
        {
            get { return _ItemList; }
            set { SetProperty(ref _ItemList, value); }
        }
        PesticideModel _SelectedItem;
        public PesticideModel SelectedItem
        {
            get => _SelectedItem;
            set => SetProperty(ref _SelectedItem, value);
        }
        string _Hector;
        public string Hector
        {
            get { return _Hector; }
            set { SetProperty(ref _Hector, value); }
        }
        /// <summary>
        /// Null means no day has been picked yet, and ContinueCommand will not go on until it is
        /// set.
        /// </summary>
        public DateTime? SelectedDay { get; set; } = null;
        /// <summary>
        /// Zero stands for no time chosen; ContinueCommand treats it as missing and shows an alert.
        /// </summary>
        public int SelectedTime { get; set; } = 0;

        public AddRecordTreatmentViewModel(INavigationService navigationService) : base(navigationService)
        {
            // This call is not awaited, so the constructor returns while the list is still loading
            // and ItemList can be empty when the page first appears.
            GetTreatment();
        }
        public async Task GetTreatment()
        {
            IsBusy = true;
            WebServiceResult<ObservableCollection<PesticideModel>> getPesticide = await ApiCall.GetTreatmentTypeList();
            // On failure ItemList keeps its current contents and no message is shown; IsBusy is
            // cleared either way.
            if (getPesticide.IsSuccess)
            {
                ItemList = getPesticide.Data;
            }
            IsBusy = false;
        }
        #region COMMAND
        public DelegateCommand ContinueCommand
        {
            get
            {
                // A new command object is built each time the property is read. The checks run in
                // order (type, then time, then day, then the area), so the user sees one alert at a
                // time.
                return new DelegateCommand(async () =>
                {
                    if (SelectedItem == null)
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.PleaseSelectTreatmentType));
                        return;
                    }
                    if (SelectedTime == 0)
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.PleaseSelectTreatmentTime));
                        return;
                    }
                    if (SelectedDay == null)
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.PleaseSelectTreatmentDate));
                        return;
                    }
                    // An unset area (null) is allowed through, while text such as "abc" stops here
                    // with the numeric-only alert.
                    if (Hector != null && !decimal.TryParse(Hector, out _))
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.Pleaseenternumericonly));
                        return;
                    }

                    /// Popup For Set Location
                    await MopupService.Instance.PushAsync(new TreatmentMapPopup(async (lat, lng) =>
                    {
                        // The callback first pops the map popup, then builds the record from the
                        // view model's current values and the coordinates it received.
                        await MopupService.Instance.PopAsync();

                        TreatmentModel treatment = new TreatmentModel
                        {
                            CreatedBy = CommanDetails.UserID,
                            ModifyBy = CommanDetails.UserID,
                            TreatmentDate = this.SelectedDay
                        };
                        // TreatmentDate was copied from SelectedDay, which the checks above
                        // require to be set. The text form has a two-digit day, the abbreviated
                        // month name and a four-digit year.
                        treatment.strTreatmentDate = treatment.TreatmentDate.Value.ToString("dd/MMM/yyyy");
                        treatment.PesticideId = SelectedItem.SourceID;
                        // Convert.ToDecimal(string) returns 0 for null; other text that is not a
                        // number was refused before the map was shown.
                        treatment.Hectares = Convert.ToDecimal(this.Hector);
                        treatment.Lat = Convert.ToDecimal(lat);
                        treatment.Lng = Convert.ToDecimal(lng);
                        treatment.TreatmentTime = this.SelectedTime;

                        IsBusy = true;
                        WebServiceResult<bool> res = await ApiCall.AddUpdateTreatment(treatment);
                        IsBusy = false;
                        if (res.IsSuccess)
                        {
                            IsBusy = true;

                            // The leading slash makes this an absolute Prism navigation, so the
                            // stack is rebuilt as dashboard, navigation page and treatment map,
                            // and the add page is not kept underneath.
                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/RecordTreatmentMap");
                            IsBusy = false;

                            var cts = new CancellationTokenSource();

                            await Toast.Make(AppResources.Treatmentsavedsuccessfully, ToastDuration.Short).Show(cts.Token);
                        }
                        else
                        {
                            // Nothing is reset on failure, so the entered values stay and Continue
                            // can be pressed again.
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage));
                        }
                    }));

                });
            }
        }
        #endregion
    }
}
