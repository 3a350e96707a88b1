/*
 * Backs the page where a user enters a verification code to reset a password. Initialize takes the
 * username and a Message flag from navigation. AccessNextCommand checks both fields and sends them
 * to ForgotpasswordToken. On success it passes them on to ConfirmPasswordPage.
 */
using System;
using System.Security.Cryptography;
using Mopups.Services;
using Prism.Navigation;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Views;
using AppResource = fentaTo.AppResource.AppResources;
namespace rentaLix.ViewModels
{
	public class TokenPageViewModel : ViewModelBase
	{

		private string token;
		public string Token
		{
			get { return token; }
			set { SetProperty(ref token, value); }
		}

		private bool isValidationVisible;
		public bool IsValidationVisible
		{
			get { return isValidationVisible; }
			set { SetProperty(ref isValidationVisible, value); }
		}
		private string errorText;
		public string ErrorText
		{
			get { return errorText; }
			set { SetProperty(ref errorText, value); }
		}

		public string Username { get => username; set { SetProperty(ref username, value); } }

		private string username;
		public TokenPageViewModel(INavigationService navigationService) : base(navigationService)
		{
		}

		public Prism.Commands.DelegateCommand<string> AccessNextCommand => new Prism.Commands.DelegateCommand<string>(async (x) =>
		{
			try
			{
				switch (x)
				{
					case "Cancel":
						await NavigationPage.GoBackAsync();
						break;
					case "Token":
						IsBusy = true;
						// Both fields must hold something other than whitespace. The check trims
						// them, but the values sent below are untrimmed, so " 1234 " passes and is
						// sent with its spaces.
						if (string.IsNullOrEmpty(Token?.Trim()) || string.IsNullOrEmpty(Username?.Trim()))
						{
							await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Alert, AppResource.UsernameandVerification, null));
						}
						else
						{
							IsBusy = true;
							var response = await ApiCall.ForgotpasswordToken(Username, Token);
							IsBusy = false;
							if (response.IsSuccess)
							{
                                // The parameter keys are passed spelled exactly as here,
                                // "VerficationCode" included, so the receiving view model must
                                // read the same strings.
                                await NavigationPage.NavigateAsync(nameof(ConfirmPasswordPage), ("Username", Username), ("VerficationCode", Token));
							}
							else
							{
								await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, response.ErrorMessage, null));
							}
						}
						IsBusy = false;
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		});






		public override void Initialize(INavigationParameters parameters)
		{
			// With no parameters, Username and IsValidationVisible keep their current values. A
			// Message of "1" hides the validation text, and any other value shows it.
			if (parameters.Count != 0)
			{
				Username = parameters["Username"] as string;
				if(parameters["Message"] as string == "1")
				{
                    IsValidationVisible = false;
                }
				else
				{
                    IsValidationVisible = true;
                }
			}
		}
	}
}
