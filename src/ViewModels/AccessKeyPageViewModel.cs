/*
 * View model for a page where the user types an access key and continues to registration.
 * NextCommand runs SaveFunction, which checks the key, asks WebServiceManager for the user details
 * tied to that code, and on success opens RegistrationPage with the returned RoleID and
 * AccessCode. On a server error it shows the server's message in a popup. Reading Accesskey also
 * refreshes IsErrorLbl, so both the binding and SaveFunction keep the error label in step with the
 * text.
 */
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class AccessKeyPageViewModel : ViewModelBase
    {
        private readonly INavigationService _navigationService;
        private readonly WebServiceManager webServiceManager;
        private string _Accesskey;

        bool _isErrorLbl;
        public ICommand BackCommand { get; set; }
        public ICommand NextCommand { get; set; }
        public AccessKeyPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            _navigationService = navigationService;
            webServiceManager = new WebServiceManager();

            BackCommand = new Microsoft.Maui.Controls.Command(() => { _navigationService.GoBackAsync(); });

            NextCommand = new Microsoft.Maui.Controls.Command(SaveFunction);


        }

        public string Accesskey
        {
            // A null key leaves IsErrorLbl as it was. Otherwise the flag is true for empty or
            // whitespace text, for example "  " trims to "", and false for anything else.
            get { if (_Accesskey != null) { IsErrorLbl = string.IsNullOrEmpty(_Accesskey.Trim()) ? true : false; } return _Accesskey; }
            set { SetProperty(ref _Accesskey, value); }
        }

        public bool IsErrorLbl
        {
            get { return _isErrorLbl; }
            set { SetProperty(ref _isErrorLbl, value); }
        }

        /// <summary>
        /// Async void because it is a command handler. Any exception is caught and dropped, so the
        /// page stays as it was.
        /// </summary>
        private async void SaveFunction()
        {
            try
            {
                // When Constants.Internet is false, only the no-internet alert appears and the key
                // is never checked.
                if (Constants.Internet)
                {
                    // A null key gives null from ?.Trim(), which IsNullOrEmpty treats as empty, so
                    // the error label is shown and no request is sent.
                    if (string.IsNullOrEmpty(Accesskey?.Trim()) || IsErrorLbl == true)
                    {
                        IsErrorLbl = true;
                        return;
                    }
                    IsBusy = true;
                    WebServiceResult<AccessCodeModel> response = await webServiceManager.GetUserDetailsByAccessCode(Accesskey);
                    IsBusy = false;
                    // ErrorCode 0 is the only case that navigates; any other code shows
                    // response.ErrorMessage instead.
                    if (response.ErrorCode == 0)
                    {
                        NavigationParameters nav = new NavigationParameters();
                        nav.Add("RoleID", response.Data.RoleID);
                        nav.Add("AccessCode", response.Data.AccessCode);

                        await _navigationService.NavigateAsync("RegistrationPage", nav);
                    }
                    else
                    {
                        await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));
                    }
                }
                else
                    await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.No_Internet, AppResources.Checkyourinternetconnection));
            }
            catch (System.Exception ex)
            {
            }
        }


    }
}
