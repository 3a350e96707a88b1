/*
 * Handles the swarm request screen's two actions, each confirmed through a popup before any API
 * call is made. SwarmCommand takes "Send" or "Received". The API work runs inside popup callbacks,
 * which toggle IsBusy around the call and report the result as a toast or a failure alert. All
 * toasts share the one token source created in the constructor.
 */
using System;
using System.Threading;
using Prism.Navigation;
using rentaLix.Helpers;
using rentaLix.Views;
using Prism.Commands;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using AppResource = fentaTo.AppResource.AppResources;

namespace rentaLix.ViewModels
{
	class SwarmRequestViewModel: ViewModelBase
	{
		/// <summary>
		/// Created once per view model in the constructor and handed to every toast's Show call.
		/// </summary>
		CancellationTokenSource cancellationTokenSource;
		/// <summary>
		/// A new command is built on each read of this property; values other than "Send" and
		/// "Received" do nothing.
		/// </summary>
		public DelegateCommand<string> SwarmCommand => new DelegateCommand<string>(async (x) =>
		{
			// This try covers pushing the popups; the callbacks run later, when the user answers,
			// outside it.
			try
			{
				switch (x)
				{
					case "Send":
						await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResource.Alert, AppResource.WantToSendRequestToCoordinator, async () =>
						{
						LoadingText = AppResource.Sending;
							IsBusy = true;
							var result = await ApiCall.SendSwarmRequest(CommanDetails.UserID);
							IsBusy = false;
							if (result.IsSuccess)
							{
								await CommunityToolkit.Maui.Alerts.Toast.Make(AppResource.YourRequestForSwarmHasBeenSentSuccessfully, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
							}
							else
							{
								await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, result.ErrorMessage, null));
							}
						}, async () =>
						{
							// Declining only clears IsBusy; the sending callback does not run, so
							// no request goes out.
							IsBusy = false;
						}, "", ""));


						break;
					case "Received":
						await MopupService.Instance.PushAsync(new SwarmReceivedCancelPopup(async () =>
						{
							// This callback sends ReceivedOrCancel = 4 and reports a received
							// swarm, while the second sends 5 and reports a cancel; both set
							// CreatedBy and UserID to the current user.
							var swarmRequestmodel = new Model.SwarmCollectionRequestModel()
							{
								CreatedBy = CommanDetails.UserID,
								UserID = CommanDetails.UserID,
								ReceivedOrCancel = 4
							};
							IsBusy = true;
							var result = await ApiCall.SwarmReceivedOrCancel(swarmRequestmodel);
							IsBusy = false;
							if (result.IsSuccess)
							{
								await CommunityToolkit.Maui.Alerts.Toast.Make(AppResource.RequestForReceivedSwarmSentSuccessfully, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
							}
							else
							{
								await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, result.ErrorMessage, null));
							}

						}, async () =>
						{
							var swarmRequestmodel = new Model.SwarmCollectionRequestModel()
							{
								CreatedBy = CommanDetails.UserID,
								UserID = CommanDetails.UserID,
								ReceivedOrCancel = 5
							};
							IsBusy = true;
							var result = await ApiCall.SwarmReceivedOrCancel(swarmRequestmodel);
							IsBusy = false;
							if (result.IsSuccess)
							{
								await CommunityToolkit.Maui.Alerts.Toast.Make(AppResource.RequestForCancelSwarmSentSuccessfully, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
							}
							else
							{
								await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, result.ErrorMessage, null));
							}
						}));
						break;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		});
		public SwarmRequestViewModel(INavigationService navigationService) : base(navigationService)
		{
			cancellationTokenSource = new CancellationTokenSource();

		}
	}
}
