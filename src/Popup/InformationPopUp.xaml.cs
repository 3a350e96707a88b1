/*
 * Shows the given URL in a web view. A running indicator is turned on while a page is navigating
 * and turned off once navigation completes. A tap closes the popup.
 */
using Mopups.Services;
using System;

namespace rentaLix.Popup;

public partial class InformationPopUp : Mopups.Pages.PopupPage
{
    System.Action _Loaded;
    public InformationPopUp(string url)
    {
        InitializeComponent();
        // The URL string is assigned directly as the web view's source.
        WView.Source = url;
    }

    private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        // Navigated also fires when loading fails, so the indicator stops either way.
        Running.IsRunning = false;
    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

    private void WView_Navigating(object sender, WebNavigatingEventArgs e)
    {
        Running.IsRunning = true;
    }
}
