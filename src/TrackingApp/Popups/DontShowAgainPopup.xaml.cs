/*
 * Popup page that shows a localized message. Its button closes the popup and then runs the action
 * passed to the constructor, and its checkbox writes the "DontShow" preference on every change.
 */
using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;
using Mopups.Services;
using System;
using fentaTo.AppResource;

namespace TrackingApp.Popups;

[XamlCompilation(XamlCompilationOptions.Skip)]
public partial class DontShowAgainPopup : PopupPage
{
    private Action _action;
    public DontShowAgainPopup(Action action)
	{
        InitializeComponent();
        _action = action;
        Message.Text=AppResources.DontShowPopupMessage;
    }
    async void Button_Clicked(object sender, EventArgs e)
    {
        // The pop is awaited first, so the action runs only after this popup has left the screen.
        await MopupService.Instance.PopAsync(true);
        this._action.Invoke();
    }

    void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Preferences.Set("DontShow", false);
        }
        else
        {
            Preferences.Set("DontShow", true);

        }
    }
}
