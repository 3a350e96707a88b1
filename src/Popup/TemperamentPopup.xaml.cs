/*
 * Shows a popup where the user rates a hive's temperament as one of three levels, then passes the
 * choice to a callback supplied by the caller. The constructor fills the heading and date labels
 * and pre-checks the radio button that matches the stored byte value. CheckedChanged records the
 * Value string of the selected button. Confirm maps that string to the enum, closes the popup and
 * then invokes the callback.
 */
using Microsoft.AppCenter.Crashes;
using Mopups.Pages;
using Mopups.Services;
using Newtonsoft.Json;
using System;
using rentaLix.Helpers;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Popup;

public partial class TemperamentPopup : PopupPage
{
    /// <summary>
    /// Holds the Value text of the last checked radio button; it stays null until the user picks
    /// one, so Confirm shows the error label instead.
    /// </summary>
    private string checkedValue;
    private readonly Action<TemperamentSettings> _action;
    TemperamentSettings selectedTemperament;
    public TemperamentPopup(string hiveno,string dob,byte? temperament,Action<TemperamentSettings> action)
    {
        InitializeComponent();
        Heading.Text = fentaTo.AppResource.AppResources.Temperament + " ( "+ hiveno+" )";
        QueenDob.Text= fentaTo.AppResource.AppResources.QueenDOBNew +" - " + dob;
        // A null or unmatched temperament leaves all three buttons unchecked.
        if (temperament == (byte)TemperamentSettings.Good)
            GD.IsChecked = true;
		else if(temperament ==(byte)TemperamentSettings.Average)
            AVG.IsChecked = true;
        else if(temperament == (byte)TemperamentSettings.Aggressive)
            AGG.IsChecked = true;

        Gd.Text = "\ufc44";
        Avg.Text = "\ufc50";
        Agg.Text = "\ufc45";

        _action = action;
    }


    private async void Confirm_Button_Clicked(object sender, EventArgs e)
    {
        
        if (checkedValue == "Good")
        {
            selectedTemperament = TemperamentSettings.Good;
        }
        else if (checkedValue == "Average")
        {
            selectedTemperament = TemperamentSettings.Average;
        }
        else if (checkedValue == "Aggressive")
        {
            selectedTemperament = TemperamentSettings.Aggressive;
        }
        else
        {
            ErrMessage.IsVisible = true;
            return;
        }

        // The popup is removed before the callback runs, so the callback executes after this page
        // is gone.
        await MopupService.Instance.PopAsync(true);
        _action.Invoke(selectedTemperament);
        
        }

    private async void Cancel_Button_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }

    private void CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        RadioButton radioButton = sender as RadioButton;
        // Confirm accepts only "Good", "Average" or "Aggressive" here; any other Value lands in
        // its error branch.
        checkedValue = radioButton.Value.ToString();
        ErrMessage.IsVisible = false;
    }
}
