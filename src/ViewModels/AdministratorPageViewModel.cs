/*
 * Handles the administrator menu. NextCommand takes the tapped item's key and navigates to the
 * matching page, and Initialize runs the two-step verification check when the device is online.
 * MyAccount, Help and ActiveDevice need Constants.Internet and show the internet alert otherwise.
 * Support navigates without that check, and any other key opens HelpPage with the settings text as
 * its "obj" parameter.
 */
using System;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using fentaTo.AppResource;
using Mopups.Services;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
	public class AdministratorPageViewModel: ViewModelBase
    {
		public AdministratorPageViewModel(INavigationService navigationService) : base(navigationService)
		{
		}

        public DelegateCommand<string> NextCommand
        {
            get
            {
                // IsBusy is raised for the whole branch and reset in the finally block, whether
                // navigation succeeds, the alert is shown or an exception is thrown and ignored.
                return new DelegateCommand<string>(async (x) =>
                {
                    try
                    {

                        IsBusy = true;
                        if (x == "MyAccount")
                        {
                                // Connectivity is read from Constants.Internet at the moment of
                                // the tap, so each tap checks it again.
                                if (Constants.Internet)
                                {
                                    //Navigation
                                    await NavigationPage.NavigateAsync("MyProfilePage");
                                }
                                else
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage));
                                }
                           
                        }
                        else if (x == "Help")
                        {
                                if (Constants.Internet)
                                {
                                    // Navigation
                                    await NavigationPage.NavigateAsync("HelpNew");
                                }
                                else
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage));
                                }
                                
                        }
                        else if (x == "Support")
                        {
                             
                                // Navigation
                                await NavigationPage.NavigateAsync("MessageSupportPage");
                        }
                        else if (x == "ActiveDevice")
                        {
                            if (Constants.Internet)
                            {
                                // Navigation
                                await NavigationPage.NavigateAsync("ActiveDevice");
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage));
                            }

                        }
                        else
                        {
                            // Any key not matched above, including null, ends up here.
                            await NavigationPage.NavigateAsync("HelpPage", ("obj", AppResources.Setting));
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }
        }

        /// <summary>
        /// Without a connection the verification check is skipped entirely, and the page still
        /// opens with no message.
        /// </summary>
        public async override void Initialize(INavigationParameters parameters)
        {
            if (Constants.Internet)
            {
                await Check2StepVerification_Enablity();
            }

        }
    }
}
