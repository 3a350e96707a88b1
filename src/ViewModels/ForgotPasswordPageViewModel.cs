/*
 * Handles the forgot-password screen with one command keyed by the string the view passes. That
 * string either goes back, jumps straight to the token page, or asks the service to send a code
 * for the entered user name before going there. The token page receives the user name and a
 * Message flag: "1" when the user already has a code and "0" after a code was just sent.
 * Initialize can pre-fill the user name from the calling page.
 */
using Microsoft.AppCenter.Crashes;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using System;
using rentaLix.GlobalPopUpAndLoading;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels
{
    public class ForgotPasswordPageViewModel : ViewModelBase
    {
        string username;
        public string Username
        {
            get { return username; }
            set { SetProperty(ref username, value); }
        }

        public ForgotPasswordPageViewModel(INavigationService navigationService) : base(navigationService)
        {

        }

        /// <summary>
        /// The getter builds a new command on each read, so the view keeps whichever instance it
        /// read when binding. Parameter values other than the three cases do nothing.
        /// </summary>
        public DelegateCommand<string> AccessNextCommand
        {
            get
            {
                return new DelegateCommand<string>(async x =>
                {
                    try
                    {
                        switch (x)
                        {
                            case "Cancel":
                                await NavigationPage.GoBackAsync();
                                break;
                            case "Already":
                                var haveCodeParams = new NavigationParameters();
                                haveCodeParams.Add("Username", Username);
                                haveCodeParams.Add("Message", "1");
                                await NavigationPage.NavigateAsync("TokenPage", haveCodeParams);
                                break;
                            case "Username":
                                // A blank or whitespace-only name shows an alert, and no request
                                // is made.
                                if (string.IsNullOrEmpty(Username?.Trim()))
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, AppResource.AppResources.Usrenamecantbe));
                                }
                                else
                                {
                                    IsBusy = true;
                                    var response = await ApiCall.Forgotpassword(Username);
                                    IsBusy = false;
                                    // On failure the user stays on this page and sees the
                                    // service's error text.
                                    if (response.IsSuccess)
                                    {
                                        var codeSentParams = new NavigationParameters();
                                        codeSentParams.Add("Username", Username);
                                        codeSentParams.Add("Message", "0");
                                        await NavigationPage.NavigateAsync("TokenPage", codeSentParams);

                                    }
                                    else
                                    {
                                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Failed, response.ErrorMessage));
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception exp)
                    {
                        // Any exception from navigation or the request is only written to the
                        // console, so the command never throws to the view.
                        Console.WriteLine(exp.Message);
                    }
                });
            }

        }

        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                Username = parameters["Username"] as string;

            }
        }
    }
}
