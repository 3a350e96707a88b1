/*
 * Page code-behind for a web view with a loading indicator, Loder. Loder is shown when navigation
 * starts on Android and hidden whenever navigation finishes. Open Mopups popups are closed on back
 * instead of leaving, and when the page disappears.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class WebViewPage : ContentPage
{
	public WebViewPage()
	{
		InitializeComponent();
	}

	private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
	{
		// Hides the indicator after every finished navigation, failed ones included.
		Loder.IsVisible = false;
	}

	private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
	{
		// On other platforms this handler never shows Loder, so the indicator is only hidden
		// there.
		if (Device.RuntimePlatform == "Android")
		{
			Loder.IsVisible = true;
		}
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

    protected override void OnDisappearing()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
        }

        base.OnDisappearing();
    }
}
