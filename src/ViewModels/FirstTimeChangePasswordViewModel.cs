/*
 * Drives a password-change screen that gets the user name and current password from navigation
 * parameters. The Password and ConfirmPassword getters also validate: each time the view reads
 * them after a change notification, they recompute the strength bar, the eye-toggle visibility and
 * the mismatch error. SaveFunction reads those same getters, so its checks see freshly computed
 * state. It then sends the change to the web service and, on success, stores the new credentials
 * and restarts navigation at the login page. Initialize must run first to supply the user name and
 * old password used in the request.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ServiceConfiguration;
using Microsoft.Extensions.Logging;
using rentaLix.Model;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels
{
    public class FirstTimeChangePasswordViewModel : ViewModelBase
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// A new WebServiceManager is created for each view model instance, and only SaveFunction
        /// uses it.
        /// </summary>
        private readonly WebServiceManager webServiceManager;

        public FirstTimeChangePasswordViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            _navigationService = navigationService;
            webServiceManager = new WebServiceManager();
            SaveCommand = new Command(SaveFunction);
            // Cancel pops this page without any validation or service call.
            CancelCommand = new Command(() => _navigationService.GoBackAsync());
            IsBusy = false;
        }

        /// <summary>
        /// Height of the strength-indicator row. The Password getter sets it to 20 while there is
        /// text to rate and to 0 to collapse the row when the field is blank.
        /// </summary>
        private GridLength rowHeight = 0;
        public GridLength RowHeight
        {
            get { return rowHeight; }
            set { SetProperty(ref rowHeight, value); }
        }

        #region PROPERTIES 

        /// <summary>
        /// Fill fraction of the strength bar: 1 for a strong password, 0.33 for a weak one.
        /// </summary>
        private double progressCount;
        public double ProgressCount { get => progressCount; set => SetProperty(ref progressCount, value); }

        /// <summary>
        /// Starts unset. The Password getter sets it to green or red, and SaveFunction refuses to
        /// submit while it is red.
        /// </summary>
        private Color progressColor;
        public Color ProgressColor { get => progressColor; set => SetProperty(ref progressColor, value); }

        private string validationText;
        public string ValidationText { get => validationText; set { SetProperty(ref validationText, value); } }

        private bool isValidationPassVisible;
        public bool IsValidationPassVisible { get => isValidationPassVisible; set { SetProperty(ref isValidationPassVisible, value); } }

        private int _UserID;
        public int UserID { get { return _UserID; } set { SetProperty(ref _UserID, value); } }

        #endregion

        #region Public Declaration
        private bool _IsPasswordErrorVisible;
        public bool IsPasswordErrorVisible
        {
            get { return _IsPasswordErrorVisible; }
            set
            {
                SetProperty(ref _IsPasswordErrorVisible, value, "IsPasswordErrorVisible");
            }
        }

        private bool _IsConfirmPasswordVisible;
        public bool IsConfirmPasswordVisible
        {
            get { return _IsConfirmPasswordVisible; }
            set
            {
                SetProperty(ref _IsConfirmPasswordVisible, value, "IsConfirmPasswordVisible");
            }
        }

        private string _PasswordErrorMessage;
        public string PasswordErrorMessage
        {
            get { return _PasswordErrorMessage; }
            set
            {
                SetProperty(ref _PasswordErrorMessage, value, "PasswordErrorMessage");
            }
        }

        private string _ConfirmPasswordErrorMessage;
        public string ConfirmPasswordErrorMessage
        {
            get { return _ConfirmPasswordErrorMessage; }
            set
            {
                SetProperty(ref _ConfirmPasswordErrorMessage, value, "ConfirmPasswordErrorMessage");
            }
        }

        /// <summary>
        /// Created on first read and cached, so the view always binds to the same command instance.
        /// </summary>
        private DelegateCommand _EyeCommand;
        public DelegateCommand EyeCommand =>
            _EyeCommand ?? (_EyeCommand = new DelegateCommand(ExecuteEyeCommand));

        /// <summary>
        /// Flips the password field between masked and plain text, and the glyph and IsPassword
        /// always change together. From the initial glyph with IsPassword true, one tap gives the
        /// other glyph and unmasked text, and a second tap restores both.
        /// </summary>
        private void ExecuteEyeCommand()
        {
            if (EyeOnOff == "\uf209")
            {
                EyeOnOff = "\uf208";
                IsPassword = false;
            }
            else
            {
                EyeOnOff = "\uf209";
                IsPassword = true;
            }

        }

        private DelegateCommand _ConfEyeCommand;
        public DelegateCommand ConfEyeCommand =>
            _ConfEyeCommand ?? (_ConfEyeCommand = new DelegateCommand(ExecuteConfEyeCommand));

        /// <summary>
        /// The same toggle as ExecuteEyeCommand, but for the confirmation field, with its own glyph
        /// and mask state.
        /// </summary>
        private void ExecuteConfEyeCommand()
        {
            if (ConfEyeOnOff == "\uf209")
            {
                ConfEyeOnOff = "\uf208";
                IsConfPassword = false;
            }
            else
            {
                ConfEyeOnOff = "\uf209";
                IsConfPassword = true;
            }

        }

        private bool _IsPassword = true;
        public bool IsPassword
        {
            get { return _IsPassword; }
            set
            {
                SetProperty(ref _IsPassword, value, "IsPassword");
            }
        }

        private bool _IsConfPassword = true;
        public bool IsConfPassword
        {
            get { return _IsConfPassword; }
            set
            {
                SetProperty(ref _IsConfPassword, value, "IsConfPassword");
            }
        }

        /// <summary>
        /// The initial glyph pairs with IsPassword true, so the field starts masked.
        /// ExecuteEyeCommand compares against this exact string to decide which way to flip.
        /// </summary>
        private string _EyeOnOff = "\uf209";
        public string EyeOnOff
        {
            get { return _EyeOnOff; }
            set
            {
                SetProperty(ref _EyeOnOff, value, "EyeOnOff");
            }
        }

        private string _ConfEyeOnOff = "\uf209";
        public string ConfEyeOnOff
        {
            get { return _ConfEyeOnOff; }
            set
            {
                SetProperty(ref _ConfEyeOnOff, value, "ConfEyeOnOff");
            }
        }

        /// <summary>
        /// Shows the eye toggle only while the password field has non-blank text. It is set by the
        /// Password getter, not by the user.
        /// </summary>
        private bool _IsEyeOnOff;
        public bool IsEyeOnOff
        {
            get { return _IsEyeOnOff; }
            set
            {
                SetProperty(ref _IsEyeOnOff, value, "IsEyeOnOff");
            }
        }

        /// <summary>
        /// The counterpart for the confirmation field, set by the ConfirmPassword getter.
        /// </summary>
        private bool _IsConfEyeOnOff;
        public bool IsConfEyeOnOff
        {
            get { return _IsConfEyeOnOff; }
            set
            {
                SetProperty(ref _IsConfEyeOnOff, value, "IsConfEyeOnOff");
            }
        }

        #endregion

        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// The checks run in order: blank password, mismatch, then weak strength. The first failure
        /// stops the save before any network call is made.
        /// </summary>
        private async void SaveFunction()
        {
            // When offline, a tap only shows an alert, and nothing is validated or sent.
            if (Constants.Internet)
            {
                // Reading Password here runs its getter, which refreshes the strength colour
                // checked below. Whitespace-only input counts as empty.
                if (string.IsNullOrEmpty(Password?.Trim()))
                {
                    IsPasswordErrorVisible = true;
                    return;
                }
                IsPasswordErrorVisible = false;

                // If ConfirmPassword is blank and Password is not, the two differ. The flag is
                // then raised with whatever message was last set, by default the mismatch text
                // from Initialize.
                if (Password != ConfirmPassword)
                {
                    IsConfirmPasswordVisible = true;
                    return;
                }
                IsConfirmPasswordVisible = false;

                // Red means the getter rated the password weak; for example, "abcdefg1" has
                // neither a capital nor a symbol. The save stops without a popup because the weak
                // indicator is already on screen.
                if (progressColor == Colors.Red)
                {
                    return;
                }

                if (!IsPasswordErrorVisible && !IsConfirmPasswordVisible)
                {
                    // IsBusy is set before the request and cleared as soon as it returns, before
                    // any popup is shown.
                    IsBusy = true;
                    ChangePassword changePassword = new ChangePassword();
                    changePassword.UserName = Username;
                    changePassword.NewPassword = Password;
                    // The user id comes from stored preferences and is 0 when none was saved. The
                    // user name and old password come from the navigation parameters.
                    changePassword.User_Idx = Preferences.Get("UserID", 0);
                    changePassword.OldPassword = OldPassword;
                    var response = await webServiceManager.ChangePassword(changePassword);
                    IsBusy = false;
                    // ErrorCode 0 is the only success value checked. Any other code shows the
                    // server's message and leaves the user on this page.
                    if (response.ErrorCode == 0)
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Thankyou, AppResource.AppResources.PasswordChangedSuccessfully));
                        // The new password and user name are stored only after the server accepts
                        // the change.
                        await SecureStorage.Default.SetAsync("Password", Password);
                        Preferences.Set("Username", Username);
                        // The leading slash makes this an absolute Prism navigation that replaces
                        // the stack, so Back cannot return here.
                        await _navigationService.NavigateAsync("/LoginPage");
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, response.ErrorMessage));
                    }
                }
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.No_Internet, AppResource.AppResources.Checkyourinternetconnection));
            }
        }

        public ICommand CancelCommand { get; set; }

        private string _Username;
        public string Username
        {
            get { return _Username; }
            set
            {
                SetProperty(ref _Username, value, "Username");
            }
        }

        private string _OldPassword;
        public string OldPassword
        {
            get { return _OldPassword; }
            set
            {
                SetProperty(ref _OldPassword, value, "OldPassword");
            }
        }

        private string _ConfirmPassword;
        public string ConfirmPassword
        {
            // The getter validates as a side effect. When the confirmation has non-blank text, it
            // shows the eye toggle and compares the text with the password field: "Abcdefg1"
            // against "Abcdefg2" raises the mismatch error, while equal text clears it. Blank text
            // only hides the toggle and leaves the error flag as it was.
            get
            {
                if (!string.IsNullOrWhiteSpace(_ConfirmPassword))
                {
                    IsConfEyeOnOff = true;
                    if (string.IsNullOrWhiteSpace(_ConfirmPassword) || string.IsNullOrEmpty(_ConfirmPassword))
                    {
                        IsConfirmPasswordVisible = true;
                        ConfirmPasswordErrorMessage = AppResource.AppResources.PleaseFillConfirmPassword;
                    }
                    else
                    {
                        if (_Password != _ConfirmPassword)
                        {
                            IsConfirmPasswordVisible = true;
                            ConfirmPasswordErrorMessage = AppResource.AppResources.PasswordAndConfirmPasswordShouldMatch;
                        }
                        else
                        {
                            IsConfirmPasswordVisible = false;
                        }
                    }
                }
                else
                {
                    IsConfEyeOnOff = false;
                }
                return _ConfirmPassword;
            }
            set
            {
                // The setter only raises the change notification; validation runs when the bound
                // view reads the getter in response.
                SetProperty(ref _ConfirmPassword, value, "ConfirmPassword");
            }
        }

        private string _Password;
        public string Password
        {
            get
            {
                // Trim makes whitespace-only input behave like an empty field, which hides the eye
                // toggle, the strength row and the error.
                if (!string.IsNullOrEmpty(_Password?.Trim()))
                {
                    IsEyeOnOff = true;
                    // Any non-blank text clears the empty-password error raised by SaveFunction.
                    IsPasswordErrorVisible = false;
                    // A match on either pattern rates the password strong. The first needs a
                    // lowercase letter, a capital, a digit and at least 8 characters; the second
                    // needs a lowercase letter, a digit, one of !@#$%^&* and at least 8
                    // characters. "Abcdefg1" passes the first and "abcdef1!" the second, while
                    // "abcdefg1" or the four-character "Ab1!" passes neither and is rated weak.
                    Regex mediumRegex = new Regex("^(?=.*[a-z])(?=.*[A-Z])(?=.*[0-9])(?=.{8,})");
                    Regex strongRegex = new Regex("^(?=.*[a-z])(?=.*[0-9])(?=.*[!@#$%^&*])(?=.{8,})");
                    if (mediumRegex.IsMatch(_Password) || strongRegex.IsMatch(_Password))
                    {
                        ValidationText = AppResource.AppResources.Strong;
                        IsValidationPassVisible = true;
                        ProgressColor = Colors.Green;
                        ProgressCount = 1;
                        RowHeight = 20;
                    }
                    else
                    {
                        ValidationText = AppResource.AppResources.Weak;
                        IsValidationPassVisible = true;
                        ProgressColor = Colors.Red;
                        ProgressCount = 0.33;
                        RowHeight = 20;
                    }
                }
                else
                {
                    IsEyeOnOff = false;
                    IsValidationPassVisible = false;
                    IsPasswordErrorVisible = false;
                    RowHeight = 0;
                }
                // The raw value is returned untrimmed, so leading or trailing spaces are still
                // part of what SaveFunction submits.
                return _Password;
            }
            set
            {
                SetProperty(ref _Password, value, "Password");
            }
        }

        /// <summary>
        /// Copies the user name and current password passed by the previous page under the keys
        /// "UserName" and "Password". Both error flags start hidden and both messages are preset,
        /// because the getters only ever change the confirmation message.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                Username = parameters["UserName"] as string;
                OldPassword = parameters["Password"] as string;
            }
            IsConfirmPasswordVisible = false;
            IsPasswordErrorVisible = false;
            PasswordErrorMessage = AppResource.AppResources.PleaseFillPassword;
            ConfirmPasswordErrorMessage = AppResource.AppResources.PasswordAndConfirmPasswordShouldMatch;
        }
    }
}
