/*
 * Shows a read-only summary of one hive from a HivesQrCodeModel: apiary and hive number, queen
 * date of birth, last inspection, notes and temperament. Any button reports its own caption to the
 * callback and leaves the popup open. Tapping the close element only pops the popup.
 */
using Mopups.Services;
using System;
using fentaTo.AppResource;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Popup;

public partial class HiveInformationPopup : Mopups.Pages.PopupPage
{
    System.Action<string> _action;
    public HiveInformationPopup(HivesQrCodeModel hivesQrCodeModel, System.Action<string> action)
    {
        InitializeComponent();
        _action = action;

        // For apiary "A" and hive number "0007", the label reads "A #0007".
        ApNameNdNum.Text = hivesQrCodeModel.ApiaryName + " #" + hivesQrCodeModel.HivesNumber;
        QuenDOB.Text = hivesQrCodeModel.QueenDOB;
        DateOf_LI.Text = hivesQrCodeModel.strLastInspection;
        // A null description shows the localized "no notes" text instead.
        notes.Text = hivesQrCodeModel.Description != null ? hivesQrCodeModel.Description : AppResources.Nonotes;

        // The temperament byte is compared against the TemperamentSettings values. Any other value
        // displays "-".
        if (hivesQrCodeModel.Temperament == (byte)TemperamentSettings.Good)
        {
            Temperament.Text = "Good";
        }
        else if (hivesQrCodeModel.Temperament == (byte)TemperamentSettings.Average)
        {
            Temperament.Text = "Average";
        }
        else if (hivesQrCodeModel.Temperament == (byte)TemperamentSettings.Aggressive)
        {
            Temperament.Text = "Aggressive";
        }
        else
        {
            Temperament.Text = "-";
        }
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        // The caller tells the buttons apart by their displayed Text, so changing a caption
        // changes what the callback receives.
        _action.Invoke((sender as Button).Text);
    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }
}
