/*
 * Edits sign-up details in a popup, prefilled from an existing user record and a country list
 * shared with the country picker. The country field is filled by tapping, which opens CountryPopUp
 * over the same list and writes the chosen entry's Text back into the box. Saving requires a post
 * code, copies the form into a new SingupModel and hands it to the caller's callback; the popup
 * does not close itself here.
 */
using Mopups.Services;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using fentaTo.AppResource;
using rentaLix.Model;

namespace rentaLix.Popup;

public partial class CompleteSignUpPopup
{
    private Action<SingupModel> _action;
    private readonly UsersDetailModel _user_info;
    private ObservableCollection<ItemModel> _countryList;
    /// <summary>
    /// Prefills the form from an existing user record; the country box shows the list entry whose
    /// Value parses to the user's CountryId, and stays empty when the id is null, 0 or not in the list.
    /// </summary>
    public CompleteSignUpPopup(UsersDetailModel user_info, ObservableCollection<ItemModel> countryList, Action<SingupModel> action)
    {
        InitializeComponent();
        this._action = action;

        this._user_info = user_info;
        this._countryList = countryList;
        this.FName.Text = user_info.FName;
        this.LName.Text = user_info.LName;
        this.Dob.Text = user_info.strDOB;
        this.Email.Text = user_info.Email;
        this.Address.Text = user_info.AddressLine1;
        this.Mobile.Text = user_info.Mobile1;
        this.PostCode.Text = user_info.ZipCode;
        // FirstOrDefault() returns null when no list entry matches, so an id absent from
        // countryList leaves the box empty; every Value must parse as an int.
        this.Country.Text = (_user_info.CountryId != null && _user_info.CountryId != 0) ? _countryList.Where(x => int.Parse(x.Value) == user_info.CountryId).FirstOrDefault()?.Text : null;

    }

    private async void Save_Clicked(object sender, EventArgs e)
    {

        // Post code is the only field checked before saving; when it is empty an alert popup is
        // pushed and no model is built.
        if (string.IsNullOrEmpty(this.PostCode.Text))
        {
            await MopupService.Instance.PushAsync(new GlobalPopUpAndLoading.AlertPop_Up(AppResources.Alert, AppResources.EnterPostCode), true);
            return;

        }
        SingupModel res = new SingupModel();
        res.FName = this.FName.Text;
        res.LName = this.LName.Text;
        res.Email = this.Email.Text;
        res.strDOB = this.Dob.Text;
        res.AddressLine1 = this.Address.Text;
        res.Mobile1 = this.Mobile.Text;
        res.ZipCode = this.PostCode.Text;
        // The id is recovered by matching the displayed name back to the list, so with duplicate
        // names the first entry wins, and an empty or unmatched name gives CountryId 0.
        var selectedCountry = this._countryList.Where(x => x.Text == this.Country.Text).FirstOrDefault();
        res.CountryId = !string.IsNullOrEmpty(this.Country.Text) && selectedCountry != null ? int.Parse(selectedCountry.Value) : 0;
        res.CountryName = this.Country.Text;
        res.User_Idx = Helpers.CommanDetails.UserID;
        res.SignUpMethod = 2;
        res.RoleID = (int)Helpers.CommanDetails.UserRole;

        // Female is checked last, so it wins if both boxes are checked; with neither checked Sex
        // keeps the model's default.
        if (this.Male.IsChecked)
        {
            res.Sex = AppResources.Male;
        }
        if (this.FeMale.IsChecked)
        {
            res.Sex = AppResources.Female;
        }

        _action(res);
    }

    private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
    {
        // ToList hands the picker its own copy, so its filtering never alters _countryList.
        MopupService.Instance.PushAsync(new CountryPopUp(AppResources.SearchCountry, _countryList.ToList(), x =>
        {


            this.Country.Text = x.Text;


        }), true);

    }

    private void Email_Unfocused(object sender, FocusEventArgs e)
    {
        if (Regex.IsMatch(this.Email.Text ?? string.Empty, @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$"))
        {
            this.EmailMessage.IsVisible = false;

        }
        else
        {
            this.EmailMessage.IsVisible = true;
            this.EmailMessage.Text = AppResources.PleaseenteryourvalidEmail;
        }
    }
}
