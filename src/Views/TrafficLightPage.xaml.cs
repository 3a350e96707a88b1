/*
 * Page code-behind that opens a fixed terms-of-use web address in the system browser when its
 * tapped element is touched. Its back button first closes any open Mopups popups instead of
 * leaving, and it closes any left open when the page disappears.
 */
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Mopups.Services;
using fentaTo.AppResource;

namespace rentaLix.Views;

public partial class TrafficLightPage : ContentPage
{
	public TrafficLightPage()
	{
		InitializeComponent();
	}

    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
            return true;
        }

        return base.OnBackButtonPressed();
    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        var uri = new Uri("http://www.university.example/terms-of-use.cfm");

        // SystemPreferred lets the platform choose an in-app browser view or the external browser.
        await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
    }

    protected override void OnDisappearing()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
        }

        base.OnDisappearing();
    }
}
