/*
 * Shows the signed-in user's profile and offers edit and delete actions. When Constants.Internet
 * is true, Initialize calls getUserData, which fetches details for the stored "UserID", copies
 * them into bindable strings and keeps the whole model in userDetails. EdiAccountCommand hands
 * that model to the "EditAccount" page. Delete_Account takes the user through a yes/no popup and a
 * second delete popup before it calls ApiCall.DeleteAccount and returns to the login page.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using rentaLix.ViewModels;

namespace rentaLix.ViewModels
{
    public class MyProfilePageViewModel : ViewModelBase
    {
        #region Variables

        private string name;
        private string address1;
        private string address2;
        private string country;
        private string zipcode;
        private string email;
        private string username;
        private string gender;
        private string mobileno1;
        private string mobileno2;
        private string emergencyno1;
        private string emergencyno2;

        /// <summary>
        /// Holds the model received from the server, which EdiAccountCommand passes on. Initialize
        /// sets it to an empty model before loading, so a failed load passes that empty model
        /// rather than null.
        /// </summary>
        private UserDetailsModel userDetails;
        #endregion

        #region Properties
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public string Address1
        {
            get => address1;
            set => SetProperty(ref address1, value);
        }

        public string Address2
        {
            get => address2;
            set => SetProperty(ref address2, value);
        }

        public string Country
        {
            get => country;
            set => SetProperty(ref country, value);
        }

        public string ZipCode
        {
            get => zipcode;
            set => SetProperty(ref zipcode, value);
        }

        public string Email
        {
            get => email;
            set => SetProperty(ref email, value);
        }

        public string UserName
        {
            get => username;
            set => SetProperty(ref username, value);
        }

        public string Gender
        {
            get => gender;
            set => SetProperty(ref gender, value);
        }

        public string MobileNo1
        {
            get => mobileno1;
            set => SetProperty(ref mobileno1, value);
        }

        public string MobileNo2
        {
            get => mobileno2;
            set => SetProperty(ref mobileno2, value);
        }

        public string EmergencyNo1
        {
            get => emergencyno1;
            set => SetProperty(ref emergencyno1, value);
        }

        public string EmergencyNo2
        {
            get => emergencyno2;
            set => SetProperty(ref emergencyno2, value);
        }

        #endregion

        #region Constructor
        public MyProfilePageViewModel(INavigationService navigationService)
           : base(navigationService)
        {

        }

        #endregion
        /// <summary>
        /// Details are loaded only when Constants.Internet is true; otherwise every field stays
        /// empty and userDetails stays null, so Edit then passes null.
        /// </summary>
        public async override void Initialize(INavigationParameters parameters)
        {
            if (Constants.Internet == true)
            {
                userDetails = new UserDetailsModel();
                await getUserData();
            }

        }

        #region Methods

        /// <summary>
        /// The fetch runs inside Task.Run, so IsBusy and the bound properties are set from a worker
        /// thread. Awaiting that single task keeps the page busy until fetching and mapping finish.
        /// A non-zero ErrorCode shows the server message in a popup, and exceptions are caught and
        /// dropped.
        /// </summary>
        public async Task getUserData()
        {
            try
            {
                var loadTask = Task.Run(async () =>
                {
                    IsBusy = true;
                    var result = await ApiCall.GetUserDetails(Preferences.Get("UserID", 0));

                    if (result.ErrorCode == 0)
                    {
                        userDetails = result.Data;
                        // First and last name are joined with one space, so "Ann" and "Lee" become
                        // "Ann Lee".
                        Name = result.Data.FName + " " + result.Data.LName;
                        Address1 = result.Data.AddressLine1;
                        ZipCode = result.Data.ZipCode;
                        Country = result.Data.Country;
                        Email = result.Data.Email;
                        UserName = result.Data.UserName;
                        Gender = result.Data.Sex;

                        // An empty or null number is copied as it is, so no lone country prefix
                        // appears. Otherwise the prefix is put in front with no separator, so
                        // "+91" and "98765" give "+9198765".
                        if (string.IsNullOrEmpty(result.Data.Mobile1))
                        {
                            MobileNo1 = result.Data.Mobile1;
                        }
                        else
                        {
                            MobileNo1 = result.Data.CountryCodePreFix + result.Data.Mobile1;
                        }


                        if (string.IsNullOrEmpty(result.Data.Mobile2))
                        {
                            MobileNo2 = result.Data.Mobile2;
                        }
                        else
                        {
                            MobileNo2 = result.Data.CountryCodePreFix + result.Data.Mobile2;
                        }
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage));
                    }
                });

                await Task.WhenAll(loadTask);
                IsBusy = false;
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Delete user account
        /// </summary>
        public DelegateCommand Delete_Account
        {
            // Choosing yes closes the confirmation popup and opens DeleteAccPopup, whose callback
            // makes the delete call; choosing no does nothing. The finally block runs when the
            // first PushAsync returns, so the delete callback sets and clears IsBusy around its
            // own call.
            get
            {
                return new DelegateCommand(async () =>
                {
                    
                    try
                    {
                        await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResources.Alert, AppResources.Do_you_want_delete_your_account, async () =>
                        {
                            await MopupService.Instance.PopAsync();
                            await MopupService.Instance.PushAsync(new DeleteAccPopup(async () =>
                            {
                                IsBusy = true;
                                var result = await ApiCall.DeleteAccount(Preferences.Get("UserID", 0));
                                IsBusy = false;
                                // On success the stored user name is cleared and the saved
                                // password removed. The absolute route then resets the stack to
                                // the login page, and the confirmation alert is pushed after that
                                // navigation. A failure shows a Failed alert whose message is the
                                // OK text.
                                if (result.ErrorCode == 0)
                                {
                                    Preferences.Set("Username", "");
                                    SecureStorage.Default.Remove("Password");
                                    await NavigationPage.NavigateAsync("/NavigationPage/LoginPage");
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.Your_account_deleted));
                                }
                                else
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed,AppResources.OK));
                                }
                            }));
                        },
                        async () =>
                        {
                            return;
                        },

                        "", ""));
                        return;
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
        /// Navigates relative to the current page, passing userDetails as "EditModel". That is null
        /// when offline, an empty model after a failed load, and the loaded data otherwise.
        /// </summary>
        public DelegateCommand EdiAccountCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await NavigationPage.NavigateAsync("EditAccount", ("EditModel", userDetails));
                    return;
                });
            }
        }

        #endregion
    }
}
