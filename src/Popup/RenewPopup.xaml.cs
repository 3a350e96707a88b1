/*
 * Asks for an email and an access code, then closes itself and passes a new UserDetailsModel
 * holding both values to the caller's callback. The email format is checked while typing, and the
 * resulting EmailError visibility is what gates the button. An error text given to the constructor
 * is shown until the button is pressed.
 */
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Text.RegularExpressions;
using rentaLix.Model;

using Microsoft.Maui.Controls;
using Mopups.Services;

namespace rentaLix.Popup;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RenewPopup
{
    Action<UserDetailsModel> _Renew;
    public RenewPopup(string err,Action<UserDetailsModel> Renew)
	{
		InitializeComponent();
        _Renew = Renew;
        // An empty string hides the label; any other value, including null, makes it visible.
        if (err != "")
        {
            ErrLabel.Text = err;
            ErrLabel.IsVisible = true;
        }
        else
            ErrLabel.IsVisible = false;
    }
    private async void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

    private async void Button_Clicked(object? sender, EventArgs e)
    {
        ErrLabel.IsVisible = false;
        // Checks run in order: email present, access code present, email format not flagged. Only
        // the first failure shows its error. Only null text is rejected here, so an empty string
        // passes.
        if (Email.Text != null)
        {
            if (AccessCode.Text != null)
            {
                if (!EmailError.IsVisible)
                {
                    AccessCodeError.IsVisible = false;
                    EmailError.IsVisible = false;
                    await MopupService.Instance.PopAsync();
                    UserDetailsModel userDetailsModel = new UserDetailsModel();
                    userDetailsModel.Email = Email.Text;
                    userDetailsModel.AccessCode = AccessCode.Text;
                    _Renew(userDetailsModel);
                }
            }
            else
            {
                AccessCodeError.IsVisible = true;
            }
        }
        else
        {
            EmailError.IsVisible = true;
        }
    }

    private void Email_TextChanged(object? sender, TextChangedEventArgs e)
    {
        if (Email.Text?.Trim().Length > 0)
        {

            if (Regex.IsMatch(Email.Text, @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$"))
            {
                EmailError.IsVisible = false;

            }
            else
            {
                EmailError.IsVisible = true;

            }
        }
    }

    private void AccessCode_TextChanged(object? sender, TextChangedEventArgs e)
    {
        AccessCodeError.IsVisible = false;
    }
}
