/*
 * Drives the reset-password screen. Initialize receives Username and VerficationCode, the user
 * types a new password twice, and ResetPasswordCommand sends all three to
 * ApiCall.ResetToolUserPassword. Validation lives in the Password and ConfirmPassword getters, so
 * every binding read recomputes the strength label, progress bar, eye-icon visibility and mismatch
 * message through the other properties. EyeCommand and ConfEyeCommand toggle masking for each
 * entry on their own. On success, the username goes to Preferences and the new password to
 * SecureStorage, and the app navigates to LoginPage.
 */
using fentaTo.AppResource;
using Mopups.Services;
using rentaLix.Model;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Text.RegularExpressions;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class ConfirmPasswordPageViewModel : ViewModelBase
    {
        #region("#Variable")
        /// <summary>
        /// Both entries start masked.
        /// </summary>
        bool isPassword = true;
        bool isConfPassword = true;
        Color progressColor;
        double progressCount;
        /// <summary>
        /// A height of 0 keeps the strength row hidden until a non-blank password is read.
        /// </summary>
        GridLength rowHeight = 0;
        bool isValidationPassVisible;
        string validationText;
        bool _IsPasswordErrorVisible;
        string password;
        bool _IsEyeOnOff;
        /// <summary>
        /// Each holds one of two glyph strings. The eye commands compare against this starting
        /// glyph to pick the toggle direction, so the starting value must equal that glyph.
        /// </summary>
        string eyeOnOff = "\uF209";
        string confeyeOnOff = "\uF209";
        bool _IsConfEyeOnOff;
        bool isValidationVisible;
        string errorText;
        string confirmPassword;
        string _ConfirmPasswordErrorMessage;
        bool _IsConfirmPasswordVisible;
        #endregion

        #region("#Properity")
        
        public bool IsPassword
        {
            get { return isPassword; }
            set { SetProperty(ref isPassword, value); }
        }
        public bool IsConfPassword
        {
            get { return isConfPassword; }
            set { SetProperty(ref isConfPassword, value); }
        }
        public GridLength RowHeight
        {
            get { return rowHeight; }
            set { SetProperty(ref rowHeight, value); }
        }
       
        public string EyeOnOff
        {
            get { return eyeOnOff; }
            set { SetProperty(ref eyeOnOff, value); }
        }
        public string ConfEyeOnOff
        {
            get { return confeyeOnOff; }
            set { SetProperty(ref confeyeOnOff, value); }
        }
        public Color ProgressColor
        {
            get { return progressColor; }
            set { SetProperty(ref progressColor, value); }
        }
        public double ProgressCount
        {
            get { return progressCount; }
            set { SetProperty(ref progressCount, value); }
        }
        public bool IsValidationPassVisible
        {
            get { return isValidationPassVisible; }
            set { SetProperty(ref isValidationPassVisible, value); }
        }
        public string ValidationText
        {
            get { return validationText; }
            set { SetProperty(ref validationText, value); }
        }
        public bool IsPasswordErrorVisible
        {
            get { return _IsPasswordErrorVisible; }
            set { SetProperty(ref _IsPasswordErrorVisible, value); }
        }
        /// <summary>
        /// The getter does the validation work: each read updates the eye icon, the strength
        /// indicator and possibly the mismatch message before returning the stored value.
        /// </summary>
        public string Password
        {
            get
            {
                // Changing the password after a confirmation was typed raises the mismatch message
                // here. This block only sets the error; clearing it happens in the ConfirmPassword
                // getter.
                if (!string.IsNullOrEmpty(password?.Trim()))
                {
                    if (!string.IsNullOrEmpty(ConfirmPassword?.Trim()) && password != ConfirmPassword)
                    {
                        IsConfirmPasswordVisible = true;
                        ConfirmPasswordErrorMessage = AppResources.PasswordAndConfirmPasswordShouldMatch;
                    }
                }
                if (!string.IsNullOrEmpty(password?.Trim()))
                {
                    IsEyeOnOff = true; IsPasswordErrorVisible = false;
                    // Medium needs a lowercase letter, an uppercase letter, a digit and at least 8
                    // characters. Strong needs a lowercase letter, a digit, one of !@#$%^&* and at
                    // least 8 characters. Either match counts as Strong.
                    Regex mediumRegex = new Regex("^(?=.*[a-z])(?=.*[A-Z])(?=.*[0-9])(?=.{8,})");
                    Regex strongRegex = new Regex("^(?=.*[a-z])(?=.*[0-9])(?=.*[!@#$%^&*])(?=.{8,})");
                    // For example "Abcdefg1" matches the medium pattern and gets Strong with full
                    // green progress, while "abcdefg1" matches neither and gets Weak in red at
                    // 0.33.
                    if (mediumRegex.IsMatch(password) || strongRegex.IsMatch(password))
                    {
                        ValidationText = AppResources.Strong;
                        IsValidationPassVisible = true;
                        ProgressColor = Colors.Green;
                        ProgressCount = 1;
                        RowHeight = 20;
                    }
                    else
                    {
                        ValidationText = AppResources.Weak;
                        IsValidationPassVisible = true;
                        ProgressColor = Colors.Red;
                        ProgressCount = 0.33;
                        RowHeight = 20;
                    }
                }
                else
                {
                    // A blank or whitespace-only password hides the eye icon and collapses the
                    // strength row.
                    IsEyeOnOff = false;
                    IsValidationPassVisible = false;
                    IsPasswordErrorVisible = false;
                    RowHeight = 0;
                }
                return password;
            }
            set
            {
                SetProperty(ref password, value);
            }
        }
        public bool IsEyeOnOff
        {
            get { return _IsEyeOnOff; }
            set { SetProperty(ref _IsEyeOnOff, value); }
        }
        public bool IsConfEyeOnOff
        {
            get { return _IsConfEyeOnOff; }
            set { SetProperty(ref _IsConfEyeOnOff, value); }
        }
        public bool IsValidationVisible
        {
            get { return isValidationVisible; }
            set { SetProperty(ref isValidationVisible, value); }
        }
        public string ErrorText
        {
            get { return errorText; }
            set { SetProperty(ref errorText, value); }
        }
        public string Username { get; set; }
        /// <summary>
        /// Set only from navigation parameters in Initialize and forwarded unchanged in the reset
        /// request.
        /// </summary>
        public string VerficationCode { get; private set; }
        public string ConfirmPassword
        {
            get
            {
                // A whitespace-only confirmation counts as empty and hides both the error and the
                // eye icon. Otherwise the raw password field is compared exactly with the
                // confirmation, and the error is shown or cleared.
                if (!string.IsNullOrWhiteSpace(confirmPassword))
                {
                    IsConfEyeOnOff = true;
                    if (string.IsNullOrWhiteSpace(confirmPassword) || string.IsNullOrEmpty(confirmPassword))
                    {
                        IsConfirmPasswordVisible = true;
                        ConfirmPasswordErrorMessage = AppResources.PleaseFillConfirmPassword;
                    }
                    else if (password != confirmPassword)
                    {
                        IsConfirmPasswordVisible = true;
                        ConfirmPasswordErrorMessage = AppResources.PasswordAndConfirmPasswordShouldMatch;
                    }
                    else
                    {
                        IsConfirmPasswordVisible = false;
                    }
                }
                else
                {
                    IsConfirmPasswordVisible = false;
                    IsConfEyeOnOff = false;
                }
                return confirmPassword;
            }
            set
            {
                SetProperty(ref confirmPassword, value);
            }
        }

        public string ConfirmPasswordErrorMessage
        {
            get { return _ConfirmPasswordErrorMessage; }
            set { SetProperty(ref _ConfirmPasswordErrorMessage, value); }
        }
        public bool IsConfirmPasswordVisible
        {
            get { return _IsConfirmPasswordVisible; }
            set { SetProperty(ref _IsConfirmPasswordVisible, value); }
        }
        #endregion
        #region("#Constructor")
        public ConfirmPasswordPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
        }
        #endregion
        #region("#Command")
        public DelegateCommand EyeCommand => new DelegateCommand(() =>
        {
            // When the current glyph is the starting one, it switches to the other glyph and
            // unmasks the entry; any other value switches back and masks it.
            if (EyeOnOff == "\uF209")
            {
                EyeOnOff = "\uF208";
                IsPassword = false;
            }
            else
            {
                EyeOnOff = "\uF209";
                IsPassword = true;
            }
        });
        public DelegateCommand ConfEyeCommand => new DelegateCommand(() =>
        {
            if (ConfEyeOnOff == "\uF209")
            {
                ConfEyeOnOff = "\uF208";
                IsConfPassword = false;
            }
            else
            {
                ConfEyeOnOff = "\uF209";
                IsConfPassword = true;
            }
        });
        /// <summary>
        /// The command parameter comes from the view: "Cancel" goes back, "Reset" validates and
        /// submits, and any other value is ignored.
        /// </summary>
        public DelegateCommand<string> ResetPasswordCommand => new DelegateCommand<string>(async (x) =>
        {
            try
            {
                switch (x)
                {
                    case ("Cancel"): await NavigationPage.GoBackAsync(); break;
                    case ("Reset"):
                        try
                        {

                            // The empty-field alert fires only when both fields are blank; other
                            // combinations go on to the strength and match checks.
                            if (string.IsNullOrEmpty(Password?.Trim()))
                            {
                                if (string.IsNullOrEmpty(ConfirmPassword?.Trim()))
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.Confirmpasswordcantbeempty));
                                    return;
                                }
                            }
                            // Depends on ValidationText, which the Password read above has just
                            // refreshed; it compares against the localized Weak text.
                            if (ValidationText == AppResources.Weak)
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.Passwordistooweak));
                                return;
                            }
                            // Compares the untrimmed values exactly, so a trailing space in one
                            // field counts as a mismatch.
                            if (Password != ConfirmPassword)
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.PasswordConfirmPassworddonotmatch));
                                return;
                            }
                            IsValidationVisible = false;

                            PasswordResetModel model = new PasswordResetModel();
                            model.UserName = Username;
                            model.NewPassword = Password;
                            model.VerificationCode = VerficationCode;


                            // IsBusy is reset both right after the call and in the finally block,
                            // so an exception cannot leave the busy state on.
                            IsBusy = true;
                            WebServiceResult<bool> result = await ApiCall.ResetToolUserPassword(model);
                            IsBusy = false;
                            if (result.IsSuccess)
                            {
                                // The username and password are saved under the "ChangeUserName"
                                // and "ChangePassword" keys before navigating to LoginPage.
                                Preferences.Set("ChangeUserName", Username);
                                await SecureStorage.Default.SetAsync("ChangePassword", Password);
                                await NavigationPage.NavigateAsync("LoginPage");
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors from validation or the API call are only written to the
                            // console; the user sees no popup and stays on the page.
                            Console.WriteLine(ex.Message);
                            return;
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        });
        #endregion
        #region("#method")
        /// <summary>
        /// With no parameters, Username and VerficationCode stay null and the reset request is sent
        /// without them.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                Username = parameters["Username"] as string;
                VerficationCode = parameters["VerficationCode"] as string;
            }
        }
        #endregion
    }
}
