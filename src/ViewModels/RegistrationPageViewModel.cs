/*
 * Backs a registration form: it holds the entered fields, works out an error flag and message for
 * each field, loads a country list and a dialing code, and submits the signup. Part of the
 * validation runs in the getters of FName, LName, Email and DOB, which recompute their Is* flag
 * every time the binding reads them. The rest runs in SignupCommand, which raises flags for empty
 * fields and stops before sending. The constructor starts GetCountry, and CountryCommand picks
 * from CountryList, setting Country and fetching its code. Initialize supplies AccessCode and
 * RoleID, which SignupCommand copies into the request.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class RegistrationPageViewModel : ViewModelBase
    {
        #region global object....
        /// <summary>
        /// Each Is* field is an error flag: true means the form should show that field's warning.
        /// </summary>
        string _FName;
        bool _IsFName;

        string _LName;
        bool _IsLName;

        string _Email;
        bool _IsEmail;

        string _DOB;
        bool _IsDOB;

        string _Mobile;
        bool _IsMobile;

        string _Address;

        string _PostCode;
        bool _IsPostCode;

        string _Country;
        string countryCod;

        #region warning message....
        /// <summary>
        /// These are the starting warning texts. The Email getter later switches EmailMessage
        /// between the empty text and the invalid text.
        /// </summary>
        string _FNameMessage = AppResources.EnterFirstName;
        string _LNameMessage = AppResources.EnterLastName;
        string _EmailMessage = AppResources.PleaseEnterEmail;
        string _DOBMessage = AppResources.PleaseEnterAnyDate;
        string _MobileMessage = AppResources.MobileNumbervalid;
        #endregion

        /// <summary>
        /// Holds the code last fetched by GetCountryCode, and the same value is copied into
        /// CountryCod.
        /// </summary>
        string Ccode = "";
        #endregion

        public RegistrationPageViewModel(Prism.Navigation.INavigationService navigationService) : base(navigationService)
        {
            // This runs fire-and-forget. The constructor returns before the list arrives, and a
            // failed load is shown in an alert.
            GetCountry();
        }

        public string AccessCode { get; set; }
        public int? RoleID { get; set; }

        /// <summary>
        /// Capitalizes only the first character and leaves the rest unchanged. For example,
        /// "mcDonald" becomes "McDonald", "a" becomes "A", "" stays "" and null stays null.
        /// </summary>
        public string ToTitleCase(string str)
        {
            if (str == null)
                return null;

            if (str.Length > 1)
                return char.ToUpper(str[0]) + str.Substring(1);

            // Reached for lengths 0 and 1, where ToUpper of the whole string is enough.
            return str.ToUpper();
        }

        #region set_property....
        public string FName
        {
            get
            {
                if (_FName != null)
                {
                    // The flag is true when the stored text is empty or whitespace, so "  " trims
                    // to "" and raises it. A null value leaves the flag as it was, so a field
                    // never typed in shows no error until SignupCommand flags it.
                    IsFName = string.IsNullOrEmpty(_FName.Trim()) ? true : false;
                }
                // Only the returned text is title-cased and _FName keeps what was typed. The
                // request at the bottom sends _FName unchanged, while LName is sent through its
                // getter.
                return ToTitleCase(_FName);
            }
            set
            {
                SetProperty(ref _FName, value);
            }
        }

        public bool IsFName
        {
            get { return _IsFName; }
            set { SetProperty(ref _IsFName, value); }
        }

        public string FNameMessage
        {
            get { return _FNameMessage; }
            set { SetProperty(ref _FNameMessage, value); }
        }

        public string LName
        {
            get
            {
                if (_LName != null)
                {
                    // Follows the same rule as FName: whitespace-only text raises the flag, and
                    // null leaves it untouched.
                    IsLName = string.IsNullOrEmpty(_LName.Trim()) ? true : false;
                }
                return ToTitleCase(_LName);
            }
            set
            {
                SetProperty(ref _LName, value);
            }
        }
        public bool IsLName
        {
            get { return _IsLName; }
            set { SetProperty(ref _IsLName, value); }
        }

        public string LNameMessage
        {
            get { return _LNameMessage; }
            set { SetProperty(ref _LNameMessage, value); }
        }

        public string Email
        {
            get
            {
                if (_Email != null)
                {
                    // An empty or whitespace address clears the flag and restores the "enter
                    // email" message, so emptiness itself is flagged only inside SignupCommand.
                    if (string.IsNullOrWhiteSpace(_Email) || string.IsNullOrEmpty(_Email))
                    {
                        IsEmail = false;
                        EmailMessage = AppResources.PleaseEnterEmail;

                    }
                    else
                    {
                        bool isMatch = Regex.IsMatch(_Email, @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$");
                        if (isMatch)
                        {
                            IsEmail = false;
                        }
                        else
                        {
                            IsEmail = true;
                            EmailMessage = AppResources.PleaseenteryourvalidEmail;
                        }
                    }
                }
                return _Email;
            }
            set
            {
                SetProperty(ref _Email, value);
            }
        }
        public bool IsEmail
        {
            get { return _IsEmail; }
            set { SetProperty(ref _IsEmail, value); }
        }

        public string EmailMessage
        {
            get { return _EmailMessage; }
            set { SetProperty(ref _EmailMessage, value); }
        }
        public string DOB
        {
            get
            {
                if (_DOB != null)
                {
                    // Only emptiness is checked here. Whether the text parses as a date is decided
                    // in SignupCommand.
                    IsDOB = string.IsNullOrEmpty(_DOB.Trim()) ? true : false;
                }
                return _DOB;
            }
            set
            {
                SetProperty(ref _DOB, value);
            }
        }

        public bool IsDOB
        {
            get { return _IsDOB; }
            set { SetProperty(ref _IsDOB, value); }
        }

        public string DOBMessage
        {
            get { return _DOBMessage; }
            set { SetProperty(ref _DOBMessage, value); }
        }
        /// <summary>
        /// Mobile has no validation in its getter. Its length is checked only during signup, after
        /// the other fields pass.
        /// </summary>
        public string Mobile
        {
            get { return _Mobile; }
            set
            {
                SetProperty(ref _Mobile, value);
            }
        }

        public bool IsMobile
        {
            get { return _IsMobile; }
            set { SetProperty(ref _IsMobile, value); }
        }

        public string MobileMessage
        {
            get { return _MobileMessage; }
            set { SetProperty(ref _MobileMessage, value); }
        }

        public string Address
        {
            get
            {
                return ToTitleCase(_Address);
            }
            set { SetProperty(ref _Address, value); }
        }

        public string PostCode
        {
            get { return _PostCode; }
            set
            {
                SetProperty(ref _PostCode, value);
            }
        }

        public bool IsPostCode
        {
            get { return _IsPostCode; }
            set { SetProperty(ref _IsPostCode, value); }
        }

        public string Country
        {
            get { return _Country; }
            set
            {
                SetProperty(ref _Country, value);
            }
        }
        public string CountryCod
        {
            get { return countryCod; }
            set
            {
                SetProperty(ref countryCod, value);
            }
        }
        #endregion


        /// <summary>
        /// Declared async void, so callers cannot await it and any exception is swallowed by the
        /// empty catch. The alert shows the result's error message, which is null when no result
        /// came back.
        /// </summary>
        private async void GetCountryCode(int x)
        {
            try
            {
                IsBusy = true;
                LoadingText = AppResources.Searching_country_code;
                WebServiceResult<System.Collections.Generic.List<CSelectItem>> codeResult = await ApiCall.CountryCode(x);
                IsBusy = false;
                if (codeResult != null && codeResult.IsSuccess)
                {
                    // Only the Text of the first returned entry is used as the code.
                    Ccode = codeResult.Data[0].Text;
                    CountryCod = Ccode;
                }
                else
                {
                    await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, codeResult?.ErrorMessage, null));
                }
            }
            catch (Exception){}
        }

        public Prism.Commands.DelegateCommand CountryCommand
        {
            // A new command object is built on every read of this property.
            get => new Prism.Commands.DelegateCommand(async () =>
            {
                // CountryList is filled asynchronously from the constructor and stays null until
                // GetCountry completes; while it is null a tap loads it again instead.
                if (CountryList == null)
                {
                    GetCountry();
                    return;
                }
                await Mopups.Services.MopupService.Instance.PushAsync(new CountryPopUp(AppResources.SearchCountry, CountryList.ToList(), (x) =>
                {
                    Country = x.Text;
                    // The picked item's Value is the country id as text. It is parsed to an int
                    // for the code lookup and, at submit, matched again by Text.
                    GetCountryCode(int.Parse(x.Value));
                }));
            });
        }
        public Prism.Commands.DelegateCommand CancelCommand
        {
            get => new Prism.Commands.DelegateCommand(async () =>
            {
                // Any field that is not null counts as entered, even one cleared back to "", and
                // brings up the confirmation. Only when every field is still null does it go
                // straight back. Reading the getters here also refreshes their flags.
                if(FName!= null || LName!= null || DOB!= null || Email!= null || Country!= null || Address!= null || PostCode!= null || Mobile!= null)
                {
                    await Mopups.Services.MopupService.Instance.PushAsync(new ConfirmPopupYesNo(AppResources.Confirmation, AppResources.Doyou, async () =>
                    {
                        await NavigationPage.GoBackAsync();
                    }, () => { }, AppResources.Yes, AppResources.No,null));
                }
               else
                {
                    await NavigationPage.GoBackAsync();
                }
            });
        }
        private ObservableCollection<Model.ItemModel> countryList;
        public ObservableCollection<Model.ItemModel> CountryList
        {
            get { return countryList; }
            set { SetProperty(ref countryList, value); }
        }

        private async void GetCountry()
        {
            try
            {
                IsBusy = true;
                WebServiceResult<ObservableCollection<ItemModel>> countryResult = await ApiCall.GetCountry();
                IsBusy = false;
                // CountryList takes Data even when the call failed, so a failed load can leave it
                // null and the next tap on CountryCommand retries.
                CountryList = countryResult.Data;
                if (!countryResult.IsSuccess)
                {
                    await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, countryResult.ErrorMessage, null));
                }
            }
            catch (Exception)
            {

            }
        }
        public Prism.Commands.DelegateCommand SignupCommand
        {
            get => new Prism.Commands.DelegateCommand(async () =>
            {
                // These checks only raise flags and never clear them. Each read through a getter
                // also re-runs that getter's own flag logic first.
                if (string.IsNullOrEmpty(FName?.Trim()))
                {
                    IsFName = true;
                }
                if (string.IsNullOrEmpty(LName?.Trim()))
                {
                    IsLName = true;
                }

                if (string.IsNullOrEmpty(DOB?.Trim()))
                {
                    IsDOB = true;
                }

                // The dd-MMM-yyyy text uses English month names, so Convert.ToDateTime parses it in
                // the invariant culture. A null DOB yields DateTime.MinValue and does not throw, so
                // the emptiness check above is what flags it. Unparsable text returns here before
                // the email flag is updated.
                try
                {
                    DateTime DateOfBirth = Convert.ToDateTime(DOB, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    IsDOB = true;
                    return;
                }

                // A null or empty email is flagged here, because the getter leaves IsEmail false
                // in that case.
                if (string.IsNullOrEmpty(Email?.Trim()))
                {
                    IsEmail = true;
                }


                // Any raised flag stops the submit here, so the mobile check below runs only once
                // the four main fields are valid.
                if (IsFName || IsLName || IsDOB || IsEmail) { 

                return;
                }
                // Mobile is optional; if present it must be 10 to 12 characters, counting spaces
                // or symbols. For example, "07123456789" (11) passes and "12345" raises IsMobile.
                if (!string.IsNullOrEmpty(Mobile?.Trim()))
                {
                    if(Mobile.Length == 10 || Mobile.Length == 11 || Mobile.Length == 12)
                    {
                        IsMobile = false;
                    }
                    else
                    {
                        IsMobile = true;
                        return;
                    }
                }

                // After the flag checks these are normally non-empty. This test guards the request
                // build against null values.
                if (!string.IsNullOrEmpty(FName) && !string.IsNullOrEmpty(LName) && !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(DOB))
                {
                    SingupModel model = new SingupModel();
                    model.AddressLine1 = Address;
                    model.Mobile1 = Mobile;
                    model.FName = _FName;
                    model.ZipCode = PostCode;
                    // CountryId is 0 when no country is chosen. Otherwise it is the Value of the
                    // first list entry whose Text equals Country.
                    model.CountryId = string.IsNullOrWhiteSpace(Country) ? 0 : int.Parse(CountryList.Where(x => x.Text == Country).FirstOrDefault().Value);
                    model.Email = Email;
                    model.strDOB = DOB;
                    model.LName = LName;
                    model.AccessCode = AccessCode;
                    // Requires RoleID to have been set as an int by Initialize before signup.
                    model.RoleID = RoleID.Value;
                    model.SignUpMethod = (byte)SingupMethods.Custom;
                    model.AppName = AppNames.BeeWatch;
                    IsBusy = true;
                    LoadingText = "Saving data";
                    WebServiceResult<AccountModelReq> singupresult = await ApiCall.SignupApi(model);
                    IsBusy = false;

                    // An ErrorCode of 0 is treated as success; any other value shows the returned
                    // error message.
                    if (singupresult.ErrorCode == 0)
                    {
                        Microsoft.Maui.Storage.Preferences.Set("Username", singupresult.Data.Username);
                        // Stores the new username and drops any saved password, so the login page
                        // starts from that username alone.
                        Microsoft.Maui.Storage.SecureStorage.Default.Remove("Password");
                        await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.Yourusercredentials, async () =>
                        {
                            await NavigationPage.NavigateAsync("LoginPage");
                        }));

                    }
                    else
                    {
                        await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, singupresult.ErrorMessage, null));
                    }

                }


            });
        }
        public override void Initialize(Prism.Navigation.INavigationParameters parameters)
        {
            // Both keys are read only when some parameters were passed. A value of another type
            // becomes null through the as cast.
            if (parameters.Count != 0)
            {
                AccessCode = parameters["AccessCode"] as string;
                RoleID = parameters["RoleID"] as int?;
            }
        }
    }
}
