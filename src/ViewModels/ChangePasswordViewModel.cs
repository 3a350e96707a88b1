/*
 * Drives a change-password screen and a two-step verification toggle. The getters of OldPassword,
 * Password and ConfirmPassword do live validation: every time the binding reads them, they update
 * eye-button visibility, mismatch errors and the strength meter. ResetPasswordCommand checks for
 * empty fields, compares the current password with the one in SecureStorage, checks that the two
 * new entries match and that the strength is not Weak, and only then calls the API. Initialize
 * asks the server for the two-step status, and TwoStepCommand flips it through a yes/no popup.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Maui.Core;
using Prism.Commands;
using Prism.Navigation;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using Mopups.Services;
using Microsoft.Maui.Graphics; 

namespace rentaLix.ViewModels
{
    public class ChangePasswordViewModel : ViewModelBase
    {
        /// <summary>
        /// True means the matching entry is masked. Each eye command flips one of these together
        /// with its glyph.
        /// </summary>
        private bool isPassword = true,isOldPassword = true, isConfPassword = true;
        /// <summary>
        /// A height of 0 hides the strength-meter row; the Password getter sets it to 20 when there
        /// is text to rate.
        /// </summary>
        private GridLength rowHeight = 0;
        private string eyeOnOff = "\uF209", oldEyeOnOff = "\uF209", confEyeOnOff = "\uF209", errorText,OlderrorText = AppResources.Currentpasswordcantbeempty,_NewerrorText = AppResources.Newpasswordcanempty;
   
        /// <summary>
        /// Strength meter: the color, the fill (1 for Strong, 0.33 for Weak) and the label text,
        /// which ResetPasswordCommand later compares with the Weak resource.
        /// </summary>
        private Color progressColor;
        private double progressCount;
        private bool isValidationPassVisible;
        private string validationText;
        private string _Oldpassword;
        private bool _IsEyeOnOff;
        private bool  _IsOldEyeOnOff;
        private bool _IsConfEyeOnOff;
        private bool isValidationVisible;
        private bool isOldValidationVisible;
        private bool isNewValidationVisible;

        private string password, confirmPassword;

    
        public ChangePasswordViewModel(INavigationService navigationService)
            : base(navigationService)
        {
          }

        public bool IsPassword
        {
            get { return this.isPassword; }
            set { SetProperty(ref isPassword, value); }
        }

        public bool IsOldPassword
        {
            get { return this.isOldPassword; }
            set { SetProperty(ref isOldPassword, value); }
        }

        public bool IsConfPassword
        {
            get { return this.isConfPassword; }
            set { SetProperty(ref isConfPassword, value); }
        }

        public GridLength RowHeight
        {
            get { return this.rowHeight; }
            set { SetProperty(ref rowHeight, value); }
        }

        public string EyeOnOff
        {
            get { return eyeOnOff; }
            set { SetProperty(ref eyeOnOff, value); }
        }

        public string OldEyeOnOff
        {
            get { return oldEyeOnOff; }
            set { SetProperty(ref oldEyeOnOff, value); }
        }

        public string ConfEyeOnOff
        {
            get { return this.confEyeOnOff; }
            set { SetProperty(ref confEyeOnOff, value); }
        }

        public Color ProgressColor
        {
            get { return this.progressColor; }
            set { SetProperty(ref progressColor, value); }
        }

        public double ProgressCount
        {
            get { return this.progressCount; }
            set { SetProperty(ref this.progressCount, value); }
        }

        public bool IsValidationPassVisible
        {
            get { return this.isValidationPassVisible; }
            set { SetProperty(ref this.isValidationPassVisible, value); }
        }

        public string ValidationText
        {
            get { return this.validationText; }
            set { SetProperty(ref this.validationText, value); }
        }

        /// <summary>
        /// Reading this property has side effects. Non-blank text shows the eye button and hides
        /// the current-password error; blank text only hides the eye button, so an error already
        /// shown stays visible.
        /// </summary>
        public string OldPassword
        {
            get 
            {
                if (!string.IsNullOrWhiteSpace(_Oldpassword?.Trim()))
                {
                    IsOldEyeOnOff = true;
                    IsOldValidationVisible = false;
                }
                else
                {
                    IsOldEyeOnOff = false;
                }
                return _Oldpassword; 
            }
            set { SetProperty(ref _Oldpassword, value); }
        }
       
        public bool IsEyeOnOff
        {
            get { return this._IsEyeOnOff; }
            set { SetProperty(ref this._IsEyeOnOff, value); }
        }

        public bool IsOldEyeOnOff
        {
            get { return this._IsOldEyeOnOff; }
            set { SetProperty(ref this._IsOldEyeOnOff, value); }
        }

        public bool IsConfEyeOnOff
        {
            get { return this._IsConfEyeOnOff; }
            set { SetProperty(ref this._IsConfEyeOnOff, value); }
        }

        public bool IsValidationVisible
        {
            get { return isValidationVisible; }
            set { SetProperty(ref isValidationVisible, value); }
        }
        public bool IsOldValidationVisible
        {
            get { return isOldValidationVisible; }
            set { SetProperty(ref isOldValidationVisible, value); }
        }
        public bool IsNewValidationVisible
        {
            get { return isNewValidationVisible; }
            set { SetProperty(ref isNewValidationVisible, value); }
        }
        /// <summary>
        /// Reading this property re-runs all new-password validation. It first rechecks the match
        /// with ConfirmPassword, but only when that field is non-empty, and then rates the strength
        /// of the new password.
        /// </summary>
        public string Password
        {
            get
            {
                if (!string.IsNullOrEmpty(confirmPassword?.Trim()))
                {
                    if (password != confirmPassword)
                    {
                        IsValidationVisible = true;
                        ErrorText = AppResources.ConfirmpasswordSame;
                    }
                    else
                    {
                        IsValidationVisible = false;
                    }
                }

                // The empty test uses the trimmed value, but the regexes below test the raw text,
                // so spaces count toward the eight-character minimum.
                if (!string.IsNullOrEmpty(password?.Trim()))
                {
                    IsNewValidationVisible = false;
                    IsEyeOnOff = true;
                    // Each pattern is a set of lookaheads anchored at the start. "Medium" needs a
                    // lowercase letter, an uppercase letter, a digit and 8 or more characters.
                    // "Strong" needs a lowercase letter, a digit, one of !@#$%^&* and 8 or more
                    // characters.
                    Regex mediumRegex = new Regex("^(?=.*[a-z])(?=.*[A-Z])(?=.*[0-9])(?=.{8,})");
                    Regex strongRegex = new Regex("^(?=.*[a-z])(?=.*[0-9])(?=.*[!@#$%^&*])(?=.{8,})");
                    // Matching either pattern counts as Strong. For example, "Abcdefg1" matches
                    // the first and "abcdef1!" matches the second. "abcdefg1" matches neither, so
                    // it is Weak: red, with a fill of 0.33.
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
                    // An empty new password hides the meter, the mismatch error and the eye
                    // button, and collapses the meter row.
                    IsValidationPassVisible = false;
                    IsValidationVisible = false;
                    RowHeight = 0;
                    IsEyeOnOff = false;
                }
                return password;
            }
            set { SetProperty(ref password, value); }
        }
        public string ErrorText
        {
            get { return this.errorText; }
            set { SetProperty(ref errorText, value); }
        }
        public string OldErrorText
        {
            get { return OlderrorText; }
            set { SetProperty(ref OlderrorText, value); }
        }
        public string NewErrorText
        {
            get { return _NewerrorText; }
            set { SetProperty(ref _NewerrorText, value); }
        }
        /// <summary>
        /// Whitespace-only text counts as empty. A mismatch is flagged only when both new-password
        /// fields are non-empty, and the comparison uses the raw, untrimmed strings.
        /// </summary>
        public string ConfirmPassword
        {
            get 
            {
                if (!string.IsNullOrWhiteSpace(confirmPassword?.Trim()))
                {
                    IsConfEyeOnOff = true;
                    if (!string.IsNullOrEmpty(confirmPassword?.Trim()))
                    {
                        if (!string.IsNullOrEmpty(password?.Trim()))
                        {
                            if (confirmPassword != password)
                            {
                                IsValidationVisible = true;
                                ErrorText = AppResources.ConfirmpasswordSame;
                            }
                            else
                            {
                                IsValidationVisible = false;
                            }
                        }
                        else
                        {
                            IsValidationVisible = false;
                        }
                    }
                    else
                    {
                        IsValidationVisible = false;
                    }
                }
                else
                {
                    IsConfEyeOnOff = false;
                    IsValidationVisible = false;
                }
                return confirmPassword; 
            }
            set { SetProperty(ref confirmPassword, value); }
        }

        /// <summary>
        /// Each eye command toggles between the two glyph values and flips the matching masking
        /// flag, so the glyph and the mask always change together.
        /// </summary>
        public DelegateCommand EyeCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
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
            }
        }

      
        public DelegateCommand OldEyeCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (OldEyeOnOff == "\uF209")
                    {
                        OldEyeOnOff = "\uF208";
                        IsOldPassword = false;
                    }
                    else
                    {
                        OldEyeOnOff = "\uF209";
                        IsOldPassword = true;
                    }
                });
            }
        }

        public DelegateCommand ConfEyeCommand
        {
            get
            {
                return new DelegateCommand(() =>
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
            }
        }

        /// <summary>
        /// "Cancel" goes back. "Reset" validates and submits. Any other value does nothing apart
        /// from briefly setting IsBusy, which finally clears.
        /// </summary>
        public DelegateCommand<string> ResetPasswordCommand
        {
            get
            {
                return new DelegateCommand<string>(async (x) =>
                 {
                     try
                     {
                         IsBusy = true;
                         switch (x)
                         {
                             case "Cancel":
                                 await NavigationPage.GoBackAsync();
                                 break;
                             case "Reset":
                                 // Reading OldPassword, Password and ConfirmPassword here runs
                                 // their getters, so the strength label and the error flags are
                                 // refreshed before any of the checks below.
                                 if (string.IsNullOrEmpty(OldPassword?.Trim()) || string.IsNullOrEmpty(Password?.Trim()) || string.IsNullOrEmpty(ConfirmPassword?.Trim()))
                                 {
                                     // The three checks are independent, so every empty field gets
                                     // its own error shown at once rather than only the first one.
                                     if (string.IsNullOrEmpty(OldPassword?.Trim()))
                                     {
                                         OldErrorText = AppResources.Currentpasswordcantbeempty;                                                                                        
                                         IsOldValidationVisible = true;
                                     }
                                     if (string.IsNullOrEmpty(Password?.Trim()))
                                     {
                                         NewErrorText = AppResources.Newpasswordcanempty;
                                         IsNewValidationVisible = true;
                                     }
                                     if (string.IsNullOrEmpty(ConfirmPassword?.Trim()))
                                     {
                                         ErrorText = AppResources.ConfirmPasswordempty;                                         
                                         IsValidationVisible = true;
                                         break;
                                     }
                                 }
                                 else
                                 {
                                     // A missing stored "Password" is treated as an empty string.
                                     // The comparison is exact, so leading or trailing spaces make
                                     // the current password fail.
                                     if (OldPassword != (await SecureStorage.Default.GetAsync("Password") ?? ""))
                                     {
                                         OldErrorText = AppResources.CurrentPasswordisnotvalid;                                        
                                         IsOldValidationVisible = true;
                                         break;
                                     }
                                     else if (confirmPassword != password)
                                     {
                                         IsValidationVisible = true;
                                         ErrorText = AppResources.ConfirmpasswordSame;
                                         break;
                                     }
                                     else if(ValidationText == AppResources.Weak)
                                     {
                                         await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.Passwordistooweak));
                                         break;
                                     }
                                     else
                                     {
                                         IsValidationVisible = false;
                                         // The user name and ID come from Preferences, with
                                         // defaults of "" and 0 when they are not set.
                                         ChangePassword changePassword = new ChangePassword
                                         {
                                             UserName = Preferences.Get("Username",""),
                                             NewPassword = Password,
                                             User_Idx = Preferences.Get("UserID",0),
                                             OldPassword=OldPassword
                                         }; IsBusy = true;
                                         WebServiceResult<bool> response = await ApiCall.ChangePassword(changePassword);
                                         IsBusy = false;
                                         if (response.IsSuccess)
                                         {
                                             // On success the new password is stored under
                                             // "ChangePassword" and the user name under
                                             // "ChangeUserName", not under the keys read above.
                                             // The success popup's callback then navigates to the
                                             // login page.
                                             Preferences.Set("ChangeUserName",Preferences.Get("Username",""));
                                             await SecureStorage.Default.SetAsync("ChangePassword", Password);
                                             await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.Yourpasswordhasbeenchanged,
                                                 async() => { await NavigationPage.NavigateAsync("LoginPage"); }));

                                           
                                         }                                      
                                         else
                                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, response.ErrorMessage));
                                         break;
                                     }
                                 }
                                 break;
                         }
                     }
                     catch (Exception ex)
                     {
                         Console.WriteLine(ex.Message);
                     }
                     finally
                     {
                         // Clears the busy flag on every path, including the early breaks and
                         // exceptions.
                         IsBusy = false;
                     }
                 });
            }
        }

        #region TwoStep
        /// <summary>
        /// The direction of the toggle depends only on IsTwoStepEnabled, which Initialize sets and
        /// the popup callbacks update after a successful call.
        /// </summary>
        public DelegateCommand TwoStepCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        if (IsTwoStepEnabled)
                        {
                            await DisableTwoStepMethod();
                        }
                        else
                        {
                            await EnableTwoStepMethod();
                        }
                    }
                    catch (Exception ex) { }
                });
            }
        }

        /// <summary>
        /// The try/finally covers only pushing the confirmation popup. The API call runs later,
        /// inside the yes callback, which is why that callback manages IsBusy itself. The no
        /// callback pops the top popup.
        /// </summary>
        async Task DisableTwoStepMethod()
        {
            try
            {
                await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResources.Alert, AppResources.Do_you_want_to_Disable_two_step_verification,
                async () =>
                {
                    IsBusy = true;

                    WebServiceResult<bool>  result = await ApiCall.DisableTwoStepVerification(Preferences.Get("UserID",0));
                    IsBusy = false;
                    // Disabling counts as successful only when ErrorCode is 0; in that case the
                    // local flag and the status text are updated before the success alert is
                    // shown.
                    if (result.ErrorCode == 0)
                    {
                        IsTwoStepEnabled = false;
                        VerificationMessageText = AppResources.Two_step_verification_Disabled;
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.Two_step_verification_is_Disabled));
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage));
                    }
                }, async () => { await MopupService.Instance.PopAsync(); }));


            }
            catch (Exception ex)
            {
                IsBusy = false;
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Same shape as disabling, except that the yes callback first clears every open popup. It
        /// then requests verification of type Both, cast to int, and judges the result by IsSuccess
        /// rather than by ErrorCode.
        /// </summary>
        async Task EnableTwoStepMethod()
        {
            try
            {
                await MopupService.Instance.PushAsync(new NewConfirmPopupYesNo(AppResources.Alert, AppResources.Do_you_want_to_Enable_two_step_verification,
                async () =>
                {
                    await MopupService.Instance.PopAllAsync();
                    IsBusy = true;
                    WebServiceResult<bool> result = await ApiCall.Enable2StepVerificationCode(Preferences.Get("UserID", 0),(int)VerificationType.Both);
                    IsBusy = false;
                    if (result.IsSuccess)
                    {
                        IsTwoStepEnabled = true;
                        VerificationMessageText =AppResources.Two_step_verification_Enabled;
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.Two_step_verification_Enabled_successfully));
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed,result.ErrorMessage));
                    }
                }, async () => { await MopupService.Instance.PopAsync(); }));


            }
            catch (Exception ex)
            {
                IsBusy = false;
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Plain field with no change notification; only the toggle logic reads it. Without
        /// internet, Initialize leaves it false, so the command offers to enable two-step.
        /// </summary>
        bool IsTwoStepEnabled;
        string _VerificationMessageText;
        public string VerificationMessageText
        {
            get { return _VerificationMessageText; }
            set { SetProperty(ref _VerificationMessageText, value); }
        }
        /// <summary>
        /// Runs only when Constants.Internet is true. A successful status response is read as
        /// two-step being off, and any other response as on.
        /// </summary>
        public async override void Initialize(INavigationParameters parameters)
        {
            if (Constants.Internet)
            {
                IsBusy = true;
                var response = await ApiCall.Check2StepVerification(Preferences.Get("Username",""));
                IsBusy = false;
                if (response.IsSuccess)
                {
                    IsTwoStepEnabled = false;
                    VerificationMessageText = AppResources.Two_step_verification_Disabled;
                }
                else
                {
                    IsTwoStepEnabled = true;
                    VerificationMessageText = AppResources.Two_step_verification_Enabled;
                }
            }
        }
        #endregion



    }
}
