/*
 * Supplies the map screen with its pins and opens the treatment detail screen from it. Initialize
 * stores the navigation input in activityModel or Treatment, and GetMapPoints later reads
 * activityModel, so a passed activity only takes effect once Initialize has run. GetMapPoints
 * picks its data source from the user's role: one web call for non-beekeepers, a local single
 * point or a web call for bystanders, and a pin or treatment-pin call for every other role. Being
 * offline, an unsuccessful result and an exception all end in null, so callers must treat null as
 * nothing to draw.
 */
using Acr.UserDialogs;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using fentaTo.AppResource;
using fentaTo.ServiceConfiguration;
using fentaTo.Views;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using rentaLix.ViewModels;

namespace rentaLix.ViewModels
{
    public class MapPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by Initialize from the "activitySummaryModel" parameter; while it is non-null,
        /// the bystander branch sends no request.
        /// </summary>
        public ActivitySummaryModel activityModel;
        /// <summary>
        /// Copied from activityModel when that single point is built; left unchanged on every other
        /// path.
        /// </summary>
        public string compassDegree;
        /// <summary>
        /// Starts at 0 and goes back to 0 whenever an activity model arrives; a TreatmentID
        /// parameter that is not an int becomes null through the as-cast.
        /// </summary>
        public int? Treatment = 0;
        public MapPageViewModel(INavigationService navigationService)
          : base(navigationService)
        {
        }

        /// <summary>
        /// A TreatmentID of 0 asks for all pins and any other value for that treatment's pins; the
        /// argument matters only in the final role branch.
        /// </summary>
        public async Task<List<MapPointModel>> GetMapPoints(int TreatmentID = 0)
        {

            try
            {
                // When offline, the method shows the internet alert and returns null without
                // touching IsBusy.
                if (Constants.Internet)
                {
                    if (CommanDetails.UserRole == UserRole.NonBeeKeeper)
                    {
                        IsBusy = true;
                        WebServiceResult<List<MapPointModel>> result =  await ApiCall.GetTreatmentMapPin();
                        IsBusy = false;
                        if (result.IsSuccess)
                        {
                            return result.Data;
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                            return null;
                        }
                    }
                    else if (CommanDetails.UserRole == UserRole.ByStander)
                    {
                        // A passed activity wins over the server: its coordinates become the only
                        // pin.
                        if (activityModel is not null)
                        {
                            compassDegree = activityModel.CompassDegree;
                            return new List<MapPointModel>()
                            {
                                new()
                                {
                                    // The API gives the coordinates with a dot whatever the phone's
                                    // culture. decimal.Parse throws on a null or malformed latitude;
                                    // the exception lands in the catch and the method returns null.
                                    Lat = decimal.Parse(activityModel.Latitude, CultureInfo.InvariantCulture),
                                    Lng = decimal.Parse(activityModel.Longitude, CultureInfo.InvariantCulture),
                                    CalculateLatitude = activityModel.CalculateLatitude,
                                    CalculateLongitude = activityModel.CalculateLongitude
                                }
                            };
                        }
                        IsBusy = true;
                        WebServiceResult<List<MapPointModel>> result = await ApiCall.GetByStanderMapPoint();
                        IsBusy = false;
                        if (result.IsSuccess)
                        {
                            return result.Data;
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                            return null;
                        }
                    }
                    else
                    {
                        IsBusy = true;
                        // Example: GetMapPoints(0) calls GetMapPin, and GetMapPoints(42) calls
                        // GetMapTreatmentPin(42).
                        WebServiceResult<List<MapPointModel>> result = TreatmentID == 0 ?
                            await ApiCall.GetMapPin() : await ApiCall.GetMapTreatmentPin(TreatmentID);
                        IsBusy=false;
                        if (result.IsSuccess)
                        {
                            return result.Data;
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                            return null;
                        }
                    }
                }
                else
                {
                    await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, AppResources.InternetMessage));
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those from the coordinate parses, are only logged, and the
                // caller receives null as on any other failure.
                Console.WriteLine(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Because this is async void, the caller cannot await the navigation or observe its
        /// exceptions. IsMap is true here, while MessageDetailViewModel.DetailsCommand sends the
        /// same three keys with false.
        /// </summary>
        public async void TrafficLightPage(string TreatmentId, string Title)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("TreatmentId", TreatmentId);
            parameters.Add("Title", Title);
            parameters.Add("IsMap", true);
            await NavigationPage.NavigateAsync("TrafficLightPage", parameters);
        }
        public override async void Initialize(INavigationParameters parameters)
        {
            // With no parameters, activityModel and Treatment keep the values from an earlier
            // call.
            if (parameters.Count != 0)
            {
                // Cleared first so that a stale activity cannot suppress the bystander web call
                // when this navigation carries only a TreatmentID.
                activityModel = null;

                if (parameters["activitySummaryModel"] is not null)
                {
                    activityModel = parameters["activitySummaryModel"] as ActivitySummaryModel;
                    Treatment = 0;
                }
                else if (parameters["TreatmentID"] is not null)
                {
                    // MessageDetailViewModel.LocationCommand sends this key with the message's
                    // PrimaryID.
                    Treatment = parameters.Count != 0 ? parameters["TreatmentID"] as int? : 0;
                }                
            }
            // The two-step verification check runs after the parameters are handled, and only when
            // Constants.Internet is set.
            if (Constants.Internet)
            {
                await Check2StepVerification_Enablity();
            }
        } 
    }
}
