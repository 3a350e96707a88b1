/*
 * Handles a barcode scan, reading the scanned value from Constants.ScanData. Initialize stores
 * which page opened the scanner and, for the "BeeInspectorInspection" page, a user id. In that
 * mode the scan command looks the hive up through the API. If the hive's UserID equals the stored
 * id, it opens the inspection detail page with the hive data and the QR text. Otherwise it shows
 * an alert whose callback navigates to the help page, or shows an error alert. In any other mode
 * the scan goes to the base-class InspectionPage or GoToHiveHistory, chosen by the current user
 * role.
 */
using CommunityToolkit.Maui.Core;
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class  PelmemexViewViewModel:PeltaviaHiveActionClass
    {
        /// <summary>
        /// Set only when Page is "BeeInspectorInspection"; it is compared with the scanned hive's
        /// UserID to decide whether the inspection may open.
        /// </summary>
        private int uid;
        public string Page { get; set; }
        public PelmemexViewViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

       
        #region function

        /// <summary>
        /// A non-empty parameter set must carry "Page" as a string, because Equals is called on it
        /// directly. In inspection mode it must also carry "uid" as a boxed int, which the cast
        /// requires.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                Page = parameters["Page"] as string;
                if (Page.Equals("BeeInspectorInspection"))
                {
                    uid = (int)parameters["uid"];
                }
            }
        }
        #endregion

        #region Command

        /// <summary>
        /// The getter builds a new DelegateCommand on every read.
        /// </summary>
        public DelegateCommand OnBarcodeScannedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The scan is handled on the main thread without being awaited, so Execute
                    // returns before any API call or navigation completes.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // The null check covers a view model that was initialized with no
                            // parameters, where Page stays null.
                            if (!string.IsNullOrEmpty(Page) && Page.Equals("BeeInspectorInspection"))
                            {

                                IsBusy = true;
                                var response = await ApiCall.GetHiveDetailsFromHiveScanApi(Constants.ScanData);
                                IsBusy = false;
                                if (response.ErrorCode == 0)
                                {
                                    // A hive owned by someone else falls through to the "scan
                                    // again" alert below.
                                    if (response.Data.UserID == uid)
                                    {
                                        IsBusy=true;
                                        var param = new NavigationParameters();
                                        param.Add("obj", response.Data);
                                        param.Add("QrCode", Constants.ScanData);
                                        await NavigationPage.NavigateAsync("BeeInspectorInspectionDetailPage", param);
                                        IsBusy= false;
                                        // Returning here skips the mismatch alert.
                                        return;
                                    }

                                    // The alert callback navigates with an absolute path, so the
                                    // user ends up on the help page under the dashboard rather
                                    // than back at the scanner.
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.Pleasescanagain, async() =>
                                    {
                                        IsBusy=true;
                                        await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HelpPage");
                                        IsBusy= false;

                                    }));
                                }   
                                else
                                {
                                    // A non-zero ErrorCode, as a failed call gives, shows its message;
                                    // scanning resumes when it is closed.
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage, () =>
                                    {
                                        IsBarCodeDetecting = true;
                                    }));
                                }
                                // This return keeps the role-based branches from also running in
                                // inspection mode.
                                return;
                            }
                            else if (CommanDetails.UserRole == UserRole.BeeInspector)
                            {
                                // A bee inspector's scan goes to the base-class inspection flow.
                                await this.InspectionPage(Constants.ScanData);
                            }
                            else if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper)
                            {
                                // A professional beekeeper's scan opens the hive history. Any
                                // exception from these steps is swallowed by the empty catch
                                // below.
                                await this.GoToHiveHistory(Constants.ScanData);
                            }
                        }
                        catch (Exception )
                        {
                        }
                    });
                });
            }
        }

        #endregion
    }
}
