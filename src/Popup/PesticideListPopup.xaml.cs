/*
 * Shows a list of traffic-light signal records in a popup. Tapping a record's frame opens that
 * record's link in the system browser, and the button closes the popup.
 */
using Mopups.Services;
using System;
using System.Collections.Generic;
using rentaLix.Model;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Storage;

namespace rentaLix.Popup;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PesticideListPopup
{
    public PesticideListPopup(List<TrafficLightSignal> data)
    {
        InitializeComponent();
        stkCollection.ItemsSource = data;
    }
    private async void Button_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

    private async void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
    {
        // The tapped Frame must be bound to a TrafficLightSignal whose PPDB_Link is an absolute
        // URI; otherwise the cast or the Uri constructor throws.
        await Browser.OpenAsync(new Uri(((sender as Frame).BindingContext as TrafficLightSignal).PPDB_Link), BrowserLaunchMode.SystemPreferred);
    }
}
