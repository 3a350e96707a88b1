/*
 * Drives the swarm menu page and its follow-up flow for swarm collection requests. The constructor
 * reads the user role and collector flag from CommanDetails and turns on the menu entries that
 * role may see. NextCommand maps a tapped entry's string to a page, and checks location permission
 * before either collection-result entry. When the page is reached with parameters, Initialize
 * walks through pending requests in the user's area one at a time. It does this through
 * getAreaUserAndNumber, which calls itself with the next index whenever the user asks for another.
 * IsBusy is set and cleared by these steps to show the loading state.
 */
using Prism.Navigation;
using rentaLix.Helpers;
using rentaLix.ServiceConfiguration;
using Prism.Commands;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Views;
using AppResource = fentaTo.AppResource.AppResources;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;
namespace rentaLix.ViewModels
{
    public class SwarmPageViewModel : ViewModelBase
    {

        /// <summary>
        /// Each flag below is bound to one menu entry's visibility; all start false, and the
        /// constructor turns some on according to the role.
        /// </summary>
        private bool _IsSendSwarmAlert;
        public bool IsSendSwarmAlert
        {
            get { return _IsSendSwarmAlert; }
            set { SetProperty(ref _IsSendSwarmAlert , value); }
        }


        private bool _IsAlertsReceived;
        public bool IsAlertsReceived
        {
            get { return _IsAlertsReceived; }
            set { SetProperty(ref _IsAlertsReceived, value); }
        }

        private bool _IsCurrentCollection;
        public bool IsCurrentCollection
        {
            get { return _IsCurrentCollection; }
            set { SetProperty(ref _IsCurrentCollection, value); }
        }

        private bool _IsCollectionResult;
        public bool IsCollectionResult
        {
            get { return _IsCollectionResult; }
            set { SetProperty(ref _IsCollectionResult, value); }
        }

        private bool _IsOtherSwarmsCollected;
        public bool IsOtherSwarmsCollected    
        {
            get { return _IsOtherSwarmsCollected; }
            set { SetProperty(ref _IsOtherSwarmsCollected, value); }
        }

        public SwarmPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Worked cases: a ProfessionalBeeKeeper or ByStander who is a swarm collector gets all
            // five entries. One who is not gets only IsAlertsReceived and IsSendSwarmAlert.
            // NonBeeKeeper and SwarmWatch get only IsSendSwarmAlert. Any other role leaves every
            // entry hidden.
            if(CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper || CommanDetails.UserRole == UserRole.ByStander)
            {
                
                if(CommanDetails.IsSwarmCollector)
                {
                    IsCollectionResult = IsCurrentCollection = IsOtherSwarmsCollected = true;
                    IsAlertsReceived = IsSendSwarmAlert = true;
                }
                else
                {
                    IsAlertsReceived = IsSendSwarmAlert = true;
                }
            }
            else if(CommanDetails.UserRole == UserRole.NonBeeKeeper || CommanDetails.UserRole == UserRole.SwarmWatch)
            {
                IsSendSwarmAlert = true;
            }

        }
        /// <summary>
        /// Being an expression-bodied property, this builds a new command on each read. The
        /// parameter is the entry number as a string: "1" opens SwarmAlert, "2" SwarmMessage, "3"
        /// and "4" CollectionResultPage, and "5" OtherSwarm. Any other value navigates nowhere and
        /// only clears IsBusy.
        /// </summary>
        public DelegateCommand<string> NextCommand => new DelegateCommand<string>(async (x) =>
        {
            IsBusy = true;
            switch (x)
            {
                case "1":
                    await NavigationPage.NavigateAsync(nameof(SwarmAlert));
                    break;
                case "2":
                    await NavigationPage.NavigateAsync(nameof(SwarmMessage));
                    break;
                case "3":
                    var status = await CommanHelper.CheckAndRequestPermissionAsync(new LocationWhenInUse());
                    // IsBusy is cleared as soon as the permission answer arrives, so the busy
                    // state is not held while the user reads the alert.
                    IsBusy = false;
                    if (status != PermissionStatus.Granted)
                    {
                        // When permission is not granted, the alert's action opens the app's
                        // system settings page, and the break skips navigation.
                        await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResource.Alert, AppResource.LocationPermission, () =>
                        {
                            AppInfo.Current.ShowSettingsUI();
                        }));
                        break;
                    }
                    // The boolean passed as CollectionResultViewModel.obj is the only difference
                    // between entries "3" (false) and "4" (true).
                    await NavigationPage.NavigateAsync(nameof(CollectionResultPage), (nameof(CollectionResultViewModel.obj), false));
                    break;
                case "4":
                    // Same permission gate as entry "3", differing only in the flag passed on.
                    var status1 = await CommanHelper.CheckAndRequestPermissionAsync(new LocationWhenInUse());
                    IsBusy= false;
                    if (status1 != PermissionStatus.Granted)
                    {
                        await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResource.Alert, AppResource.LocationPermission, () =>
                        {
                            AppInfo.Current.ShowSettingsUI();
                        }));
                        break;
                    }
                    await NavigationPage.NavigateAsync(nameof(CollectionResultPage), (nameof(CollectionResultViewModel.obj), true));
                    break;
                case "5":
                    await NavigationPage.NavigateAsync(nameof(OtherSwarm));
                    break;
            }
            // Reached after each case that completes, including a break out of a refused
            // permission, so those paths end with IsBusy false.
            IsBusy = false;
        });


        /// <summary>
        /// Declared async void, so the navigation that calls it does not wait for the lookup.
        /// Nothing runs when Constants.Internet is false. With parameters, "SwarmID" is cast to int
        /// and "x" to string, and the walk through area requests starts at index 0. Without
        /// parameters it awaits Check2StepVerification_Enablity instead.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (Constants.Internet)
            {
                if (parameters.Count != 0)
                {
                    int SwarmID = (int)parameters["SwarmID"];
                    string responseType = (string)parameters["x"]; //this is for response type
                    await getAreaUserAndNumber(SwarmID, 0, responseType);
                }
                else
                {
                    await Check2StepVerification_Enablity();
                }
            }
        }




        /// <summary>
        /// Fetches the request at position no for this swarm and user. Worked trace: no = 0 with no
        /// data means there were no requests at all, so the stack is reset to the swarm page and a
        /// toast reports the collection. no = 2 with no data means the list ran out after two, so a
        /// no-requests alert shows. Otherwise the requester's first name and mobile number are
        /// shown in a popup.
        /// </summary>
        private async Task getAreaUserAndNumber(int SwarmID, int no, string responseType)
        {
            try
            {
                var resArea = await ApiCall.GetSwarmRequestInArea(SwarmID, CommanDetails.UserID, no);
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                // A nonzero ErrorCode ends the method without any popup or toast.
                if (resArea.ErrorCode == 0)
                {
                    if (resArea.Data == null && no == 0)
                    {

                        // A responseType of "0" picks the unsuccessfully wording; any other value,
                        // null included, picks successfully.
                        var message = responseType == "0"  ? AppResource.unsuccessfully : AppResource.successfully;
                        // The leading slash makes this an absolute route, replacing the navigation
                        // stack with DashBoardPage, a NavigationPage and SwarmPage before the
                        // toast shows.
                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/SwarmPage");
                        // The time is formatted as hour, minutes and AM/PM marker, for example
                        // 3:05 PM; the last Make argument sets the toast text size to 14.
                        await CommunityToolkit.Maui.Alerts.Toast.Make($"{AppResource.Swarmcollected} {message} {AppResource.at} {DateTime.Now.ToString("h:mm tt")}!", CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                    }
                    else
                    {
                        // areaInfo stays empty on the path that shows a requester, so that popup
                        // receives an empty info string.
                        string areaInfo = "";
                        string userName = "";
                        string number = "";

                        if (resArea.Data == null && no > 0)
                        {
                            areaInfo = AppResource.no_iWas_requests;
                            await MopupService.Instance.PushAsync(new AlertPop_Up("iWas", areaInfo, null));
                        }
                        else
                        {
                            userName = resArea.Data.FName;
                            number = resArea.Data.Mobile1;
                            // The first callback closes this popup and recurses with the next
                            // index, so each use fetches one more request. The second reports this
                            // request as satisfied by its SwarmCollectionRequestID.
                            await MopupService.Instance.PushAsync(new SwarmRequestInAreaPopup("iWas", userName, number, areaInfo, async () =>
                            {
                                await MopupService.Instance.PopAsync();
                                // no is a captured parameter, so the increment only changes the
                                // index passed to the recursive call made from this popup.
                                no++;
                                await getAreaUserAndNumber(SwarmID, no, responseType);
                            }, async () =>
                            {
                                var response = await ApiCall.SwarmRequestSatisfied(SwarmID, resArea.Data.SwarmCollectionRequestID);
                                // On failure the request popup is not popped, so it stays open
                                // beneath the error alert.
                                if (response.ErrorCode == 0)
                                {
                                    await MopupService.Instance.PopAsync();
                                    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                                    await CommunityToolkit.Maui.Alerts.Toast.Make(AppResource.DataSavedSucessfully, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);

                                }
                                else
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, response.ErrorMessage, null));
                                }
                            }, AppResource.ShowNext, AppResource.Satisfied));
                        }

                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
    }
}
