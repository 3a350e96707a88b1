/*
 * Asks the user in a popup how to receive a verification code and reports the choice to a callback
 * as an int. The radio handler maps the checked button's text to a VerificationType value and
 * stores it in Vtype. Confirm refuses to proceed while Vtype is still 0, and the other button
 * always reports 0. Both buttons invoke the callback before popping the popup.
 */
using System;
using Microsoft.AppCenter.Crashes;
using Mopups.Pages;
using Mopups.Services;
using Newtonsoft.Json;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Popup;

public partial class TwoStepVerification : PopupPage
{
    /// <summary>
    /// 0 means nothing has been selected yet.
    /// </summary>
    int Vtype = 0;
    private readonly Action<int> _action;

    public TwoStepVerification(string Alert, Action<int> action)
    {
        InitializeComponent();
        _action = action;
        Heading.Text = Alert;
        Message.Text = fentaTo.AppResource.AppResources.Select_to_receive_verification_code;
        Note.Text = fentaTo.AppResource.AppResources.Note_Please_check_your_Mobile_cell_number;
    }
    public async void Button_Clicked_1(object sender, EventArgs e)
    {


        _action.Invoke(0);
        await MopupService.Instance.PopAsync(true);

    }
    public async void Button_Clicked(object sender, EventArgs e)
    {
        if (Vtype == 0)
        {
            ErrorLbl.IsVisible = true;
            return;
        }

        _action.Invoke(Vtype);
        await MopupService.Instance.PopAsync(true);
    }

    private void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        RadioButton radiobtn = sender as RadioButton;
        // Button text other than "Mobile", "Email" or "Both" leaves Vtype unchanged.
        var value = radiobtn.Content.ToString();
        ErrorLbl.IsVisible = false;
        if (value == "Mobile")
        {
            Vtype = (int)VerificationType.Mobile;
        }
        else if (value == "Email")
        {
            Vtype = (int)VerificationType.Email;
        }
        else if (value == "Both")
        {
            Vtype = (int)VerificationType.Both;
        }
    }
}
