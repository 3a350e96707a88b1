/*
 * Backs a profile edit screen: it takes a user record from navigation, copies its fields into
 * bindable properties, lets the user pick a country from a list fetched from the web service, and
 * sends the edited record back. The constructor starts a country fetch without awaiting it, and
 * Initialize then fills the fields from the "EditModel" parameter. When the record has no dialling
 * prefix, Initialize asks the service for one by country id. The PostCode, Email, MobileNo1 and
 * MobileNo2 getters set their own error flags each time they are read. UpdateCommand checks the
 * fields, writes them into the same editModel instance, and either navigates away or shows the
 * server's error.
 */
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using Prism.Commands;
using Prism.Navigation;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using System;
using System.Collections.ObjectModel;
using rentaLix.GlobalPopUpAndLoading;
using fentaTo.AppResource;
using fentaTo.ServiceConfiguration;
using System.Text.RegularExpressions;
using System.Linq;
using rentaLix.Popup;
using Mopups.Services;

namespace rentaLix.ViewModels
{
    public class EditAccountViewModel : ViewModelBase
    {
        WebServiceManager webServiceManager;
        INavigationService _navigationService;
        /// <summary>
        /// Initialize replaces this with the record passed in. UpdateCommand writes into that same
        /// object and sends it, so fields this screen never sets, such as CountryCodePreFix, go
        /// back with their incoming values.
        /// </summary>
        UserDetailsModel editModel;
        #region Properties
        private bool _isTimeZone;
        private string name;
        private bool _IsFName;
        private bool _IsLName;
        private string countryCod;
        /// <summary>
        /// Holds the last dialling code returned by GetCountryCode, just before it is copied into
        /// CountryCod.
        /// </summary>
        private string Ccode = "";
        private string lname;
        private string address1;
        private string country;
        private string postcode;
        private bool _IsEmail;
        private bool _IsPostCode;
        private string _Email;
        private string mobile1;
        private string mobile2;
        private bool _IsMobileNo1;
        private bool _IsMobileNo2;
        private string _MobileNo2Message;
        private string watchOrganizer;
        private bool _IsGenderM;
        private bool _IsGenderF;

        private ObservableCollection<ItemModel> countryList;

        /// <summary>
        /// Upper-cases only the first character and leaves the rest as it is: "mcDONALD" becomes
        /// "McDONALD", "a" becomes "A", and "" stays "". The FName, LName and Address1 getters use
        /// it, so the stored value keeps its typed case while the view and UpdateCommand see the
        /// capitalised form.
        /// </summary>
        public string ToTitleCase(string str)
        {
            if (str == null)
            {
                return null;
            }
            else if (str.Length > 1)
            {
                return char.ToUpper(str[0]) + str.Substring(1);
            }
            return str.ToUpper();
        }
        /// <summary>
        /// These are the starting texts. The Email and PostCode getters replace their messages as
        /// the entered value changes.
        /// </summary>
        private string _EmailMessage = AppResources.PleaseEnterEmail;
        private string _PostCodeMessage = AppResources.PleaseEnterValidPostCode;
        private string _FNameMessage = AppResources.EnterFirstName;
        private string _LNameMessage = AppResources.EnterLastName;
        private string _MobileNo1Message = AppResources.MobileNumbervalid;

        /// <summary>
        /// GetCountry is async void and is not awaited, so the constructor returns before the list
        /// arrives. CountryList can therefore still be null when Initialize or either command runs.
        /// </summary>
        public EditAccountViewModel(INavigationService navigationService) : base(navigationService)
        {
            editModel = new UserDetailsModel();
            webServiceManager = new WebServiceManager();
            _navigationService = navigationService;

            GetCountry();
        }

        public bool IsTimeZone
        {
            set
            {
                SetProperty(ref _isTimeZone, value);
            }
            get
            {
                return _isTimeZone;
            }
        }

        /// <summary>
        /// The setter stores the raw text and the getter returns it capitalised, so SetProperty
        /// compares raw values and retyping only the case still raises a change.
        /// </summary>
        public string FName
        {
            set { SetProperty(ref name, value); }
            get { return ToTitleCase(name); }

        }

        public bool IsFName
        {
            set { SetProperty(ref _IsFName, value); }
            get { return _IsFName; }
        }

        public bool IsLName
        {
            set { SetProperty(ref _IsLName, value); }
            get { return _IsLName; }
        }

        public string CountryCod
        {
            set { SetProperty(ref countryCod, value); }
            get { return countryCod; }

        }

        public string LName
        {
            set { SetProperty(ref lname, value); }
            get { return ToTitleCase(lname); }

        }

        public string Address1
        {
            set { SetProperty(ref address1, value); }
            get { return ToTitleCase(address1); }

        }

        public string Country
        {
            set { SetProperty(ref country, value); }
            get { return country; }

        }

        /// <summary>
        /// Every read reruns the check and updates IsPostCode and PostCodeMessage. The character
        /// class accepts letters, digits, spaces and apostrophes, so "AB1 2CD" sets IsPostCode
        /// false and "12-34" sets it true. A null value skips the check and leaves the flag as it
        /// was.
        /// </summary>
        public string PostCode
        {
            set { SetProperty(ref postcode, value); }
            get
            {
                if (postcode != null)
                {
                    // The whitespace case sets IsPostCode false here, but UpdateCommand sets it
                    // true for the same value after calling this getter.
                    if (string.IsNullOrWhiteSpace(postcode) || string.IsNullOrEmpty(postcode))
                    {
                        IsPostCode = false;
                        PostCodeMessage = AppResources.PleaseEnterValidPostCode;
                    }
                    #region Regular expression

                    else if (Regex.IsMatch(postcode, @"^[' '0-9a-zA-Z]+$"))
                    {
                        IsPostCode = false;
                    }
                    else
                    {
                        IsPostCode = true;
                        PostCodeMessage = AppResources.PleaseEnterValidPostCode;
                    }

                    #endregion
                }

                return postcode;
            }
        }

        public bool IsEmail
        {
            set
            { SetProperty(ref _IsEmail, value); }
            get { return _IsEmail; }

        }

        public bool IsPostCode
        {
            set { SetProperty(ref _IsPostCode, value); }
            get { return _IsPostCode; }

        }

        public string EmailMessage
        {
            set
            {
                SetProperty(ref _EmailMessage, value);
            }
            get
            {
                return _EmailMessage;
            }
        }

        public string PostCodeMessage
        {
            set
            {
                SetProperty(ref _PostCodeMessage, value);
            }
            get
            {
                return _PostCodeMessage;
            }
        }

        /// <summary>
        /// Every read reruns the case-insensitive pattern and updates IsEmail and EmailMessage. The
        /// part after the @ needs at least one dot-separated label before the last one, so a value
        /// with no dot after the @ sets IsEmail true and switches to the "valid email" message.
        /// </summary>
        public string Email
        {
            set { SetProperty(ref _Email, value); }
            get
            {
                if (_Email != null)
                {
                    if (string.IsNullOrWhiteSpace(_Email) || string.IsNullOrEmpty(_Email))
                    {
                        IsEmail = false;
                        EmailMessage = AppResources.PleaseEnterEmail;
                    }
                    else if (Regex.IsMatch(_Email, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase))
                    {
                        IsEmail = false;
                    }
                    else
                    {
                        IsEmail = true;
                        EmailMessage = AppResources.PleaseenteryourvalidEmail;
                    }
                }
                return _Email;
            }
        }

        /// <summary>
        /// A blank or whitespace-only value sets IsMobileNo1 true, and any other value sets it
        /// false. A true flag set by UpdateCommand for server error code 3 is therefore cleared by
        /// any later read of a non-blank number.
        /// </summary>
        public string MobileNo1
        {
            set { SetProperty(ref mobile1, value); }
            get
            {

                if (mobile1 != null)
                {
                    if (string.IsNullOrEmpty(mobile1.Trim()))
                    {
                        IsMobileNo1 = true;
                    }
                    else { IsMobileNo1 = false; }
                }
                return mobile1;
            }
        }

        /// <summary>
        /// This works the same way as MobileNo1, but UpdateCommand never checks IsMobileNo2 before
        /// saving, so a blank second number does not block the update.
        /// </summary>
        public string MobileNo2
        {
            set { SetProperty(ref mobile2, value); }
            get
            {
                if (mobile2 != null)
                {
                    if (string.IsNullOrEmpty(mobile2.Trim()))
                    {
                        IsMobileNo2 = true;
                    }
                    else { IsMobileNo2 = false; }
                }
                return mobile2;
            }

        }

        public bool IsMobileNo1
        {
            set
            { SetProperty(ref _IsMobileNo1, value); }
            get { return _IsMobileNo1; }

        }

        public string FNameMessage
        {
            set
            {
                SetProperty(ref _FNameMessage, value);
            }
            get
            {
                return _FNameMessage;
            }
        }
        public string LNameMessage
        {
            set
            {
                SetProperty(ref _LNameMessage, value);
            }
            get
            {
                return _LNameMessage;
            }
        }
        public string MobileNo1Message
        {
            set
            {
                SetProperty(ref _MobileNo1Message, value);
            }
            get
            {
                return _MobileNo1Message;
            }
        }
        public bool IsMobileNo2
        {
            set
            {
                SetProperty(ref _IsMobileNo2, value);
            }
            get { return _IsMobileNo2; }
        }
        public string MobileNo2Message
        {
            set
            {
                SetProperty(ref _MobileNo2Message, value);
            }
            get
            {
                return _MobileNo2Message;
            }
        }

        public string WatchOrganizer
        {
            set { SetProperty(ref watchOrganizer, value); }
            get { return watchOrganizer; }

        }
        public bool IsGenderM
        {
            set { SetProperty(ref _IsGenderM, value); }
            get { return _IsGenderM; }

        }
        public bool IsGenderF
        {
            set { SetProperty(ref _IsGenderF, value); }
            get { return _IsGenderF; }

        }

        /// <summary>
        /// This stays null until a GetCountry call succeeds. CountryCommand fetches again when it
        /// is null, and UpdateCommand returns without saving.
        /// </summary>
        public ObservableCollection<ItemModel> CountryList
        {
            get
            { return countryList; }
            set
            {
                SetProperty(ref countryList, value);
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Exceptions are swallowed. If the call throws, IsBusy keeps the true value set before the
        /// await, and CountryList stays null for CountryCommand to retry.
        /// </summary>
        private async void GetCountry()
        {
            try
            {
                IsBusy = true;
                var result = await webServiceManager.GetCountry();
                IsBusy = false;
                CountryList = result.Data;

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Precondition: any non-empty parameter set must carry a UserDetailsModel under
        /// "EditModel". A null there makes the next lines throw.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                IsBusy = true;
                editModel = parameters["EditModel"] as UserDetailsModel;
                FName = editModel.FName;
                LName = editModel.LName;
                Address1 = editModel.AddressLine1;
                // These assignments only store values. The validation flags for PostCode, Email
                // and the mobile numbers are computed when the view reads the getters.
                PostCode = editModel.ZipCode;
                Country = editModel.Country;
                Email = editModel.Email;
                MobileNo1 = editModel.Mobile1; ;
                MobileNo2 = editModel.Mobile2;
                // The comparison is against the localised "Male" text, and any other Sex value,
                // including null, selects female.
                if (editModel.Sex == AppResources.Male)
                {
                    IsGenderM = true;
                }
                else
                {
                    IsGenderF = true;
                }
                // GetCountryCode is async void and not awaited, so Initialize finishes before
                // CountryCod is filled. GetCountryCode sets IsBusy before its first await and
                // clears it again after the call returns.
                if (string.IsNullOrEmpty(editModel.CountryCodePreFix))
                {
                    GetCountryCode((int)editModel.CountryId);
                }
                else
                {
                    CountryCod = editModel.CountryCodePreFix;
                }

                IsBusy = false;
            }
        }

        #endregion
        #region Commands
        /// <summary>
        /// A new command instance is created on each property read. If the first load failed, the
        /// list is fetched again here before the picker opens; a failed fetch is shown in an alert.
        /// </summary>
        public DelegateCommand CountryCommand => new(async () =>
        {
            try
            {
                if (CountryList == null)
                {
                    IsBusy = true;
                    var res = await webServiceManager.GetCountry();
                    IsBusy = false;
                    CountryList = res.Data;
                    if (CountryList != null)
                    {
                        // The callback runs after the user picks an item, outside this try block.
                        // x.Value must be numeric text for int.Parse.
                        await MopupService.Instance.PushAsync(new CountryPopUp(AppResources.SearchCountry, CountryList.ToList(), async (x) =>
                        {
                            Country = x.Text;
                            GetCountryCode((int.Parse(x.Value)));

                        }));
                    }
                    else
                    {
                        // A null Data list means the fetch failed, and the service's ErrorMessage
                        // is shown instead of the picker.
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage));
                    }
                }
                else
                {
                    await MopupService.Instance.PushAsync(new CountryPopUp(AppResources.SearchCountry, CountryList.ToList(), async (x) =>
                    {
                        Country = x.Text;
                        GetCountryCode((int.Parse(x.Value)));

                    }));
                }
            }
            catch (Exception ex)
            {
            }
        });
        /// <summary>
        /// Shows the first entry's Text as the dialling code. An empty Data list throws here, and
        /// the catch swallows it, so CountryCod keeps its old value; a failed call is shown in an
        /// alert.
        /// </summary>
        private async void GetCountryCode(int countryId)
        {
            try
            {
                IsBusy = true;
                LoadingText = AppResources.Searching_country_code;
                var result = await webServiceManager.CountryCode(countryId);
                IsBusy = false;

                if (result.IsSuccess)
                {
                    Ccode = result.Data[0].Text;

                    CountryCod = Ccode;
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                }
            }
            catch (Exception ex)
            {
            }
        }

        private ObservableCollection<ItemModel> _timeZoneList;
        public ObservableCollection<ItemModel> TimeZoneList
        {
            get
            { return _timeZoneList; }
            set
            {
                SetProperty(ref _timeZoneList, value);
            }
        }


        /// <summary>
        /// A new command instance is created on each property read. The FName and LName flags are
        /// set from this check, and the other flags are cleared by their getters or by a successful
        /// save.
        /// </summary>
        public DelegateCommand UpdateCommand => new(async () =>
        {
            // FName and LName flags are set from this check; the others are cleared by their
            // getters or by a successful save.
            IsFName = string.IsNullOrEmpty(FName?.Trim());
            IsLName = string.IsNullOrEmpty(LName?.Trim());
            // Reading Email runs its getter first, so a malformed non-empty address already sets
            // IsEmail true. The save then stops at the combined check with only the inline
            // message.
            if (string.IsNullOrEmpty(Email?.Trim()))
            {
                IsEmail = true;
            }
            // Reading PostCode runs its getter, which may set IsPostCode from the pattern. For a
            // whitespace-only value, the getter sets the flag false and this line sets it back to
            // true.
            if (string.IsNullOrEmpty(PostCode?.Trim()))
            {
                IsPostCode = true;
            }

            // The MobileNo1 getter has already set the flag from the value's blankness, so this
            // line only repeats the blank case.
            if (string.IsNullOrEmpty(MobileNo1?.Trim()))
            {
                IsMobileNo1 = true;
            }

            if (!IsFName && !IsLName && !IsEmail && !IsPostCode && !IsMobileNo1)
            {
                // This second, stricter pattern needs a final part of two to five letters. An
                // address ending in a one-letter label passes the getter's check but is stopped
                // here with an alert.
                if (!Regex.IsMatch(Email, "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z0-9_\\-\\.]+)\\.([a-zA-Z]{2,5})$"))
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.PleaseEnterEmail));

                    return;
                }

                // The save stops silently when no country list is loaded, because the country id
                // below is looked up in it.
                if (CountryList == null)
                {
                    return;
                }
                // If neither gender flag is set, Sex keeps the value that came in with the record.
                if (IsGenderM)
                {
                    editModel.Sex = AppResources.Male;
                }
                else
                if (IsGenderF)
                {
                    editModel.Sex = AppResources.Female;
                }

                IsBusy = true;
                LoadingText = AppResources.Updating;
                try
                {
                    editModel.FName = FName;
                    editModel.LName = LName;
                    editModel.Email = Email;
                    // The lookup matches the country by display text. If Country is not in the
                    // list, FirstOrDefault gives null, and the resulting exception is shown by the
                    // catch below as an alert.
                    editModel.CountryId = Convert.ToInt32(CountryList.Where(x => x.Text == Country).FirstOrDefault().Value);
                    editModel.ZipCode = PostCode;
                    editModel.Mobile1 = MobileNo1;
                    editModel.Mobile2 = MobileNo2;
                    editModel.AddressLine1 = Address1;
                    // Both the edited user id and CreatedBy are set to the signed-in user's id
                    // from stored preferences.
                    editModel.User_Idx = UserPrefrence.UserId;

                    editModel.CreatedBy = UserPrefrence.UserId;

                    var result = await webServiceManager.UpdateUserProfile(editModel);


                    IsBusy = false;
                    // Error code 0 means success, 3 and 4 mark the first and second mobile numbers
                    // with the server's message, and any other code is shown in an alert.
                    if (result.ErrorCode == 0)
                    {
                        IsMobileNo1 = false;
                        IsMobileNo2 = false;
                        // Stores a true flag under the key "UserUpdate" in app preferences before
                        // leaving the page.
                        Microsoft.Maui.Storage.Preferences.Set("UserUpdate", true);

                        // The leading slash makes this an absolute Prism navigation, which
                        // replaces the navigation stack with the dashboard, navigation page and
                        // profile page.
                        await _navigationService.NavigateAsync("/DashBoardPage/NavigationPage/MyProfilePage");

                        // This token is never cancelled, so the toast runs for its full short
                        // duration after the navigation completes.
                        var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                        await Toast.Make(AppResources.profileisupdated, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                    }
                    else if (result.ErrorCode == 3)
                    {
                        IsMobileNo1 = true;
                        MobileNo1Message = result.ErrorMessage;
                    }
                    else if (result.ErrorCode == 4)
                    {
                        IsMobileNo2 = true;
                        MobileNo2Message = result.ErrorMessage;
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                    }

                }
                catch (Exception ex)
                {
                    // IsBusy is cleared here because an exception skips the reset that follows the
                    // update call.
                    IsBusy = false;
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, ex.Message));
                }
            }

        });


        #endregion
    }
}
