/*
 * Offers choice buttons whose captions are sent to the callback. The cancel button also closes the
 * popup. Other buttons leave it open.
 */
using Mopups.Services;
using System;
using rentaLix.Model;

namespace rentaLix.Popup;

public partial class HiveePicPopup : Mopups.Pages.PopupPage
{
    System.Action<string> _action;
    public HiveePicPopup(System.Action<string> action)
    {
        InitializeComponent();
        _action = action;
    }

    private async void Cncl_Button_Clicked(object sender, EventArgs e)
    {
        // The callback runs before the popup is popped here, unlike the other popups.
        _action.Invoke((sender as Button).Text);
        await MopupService.Instance.PopAsync();
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        // The popup stays open after this call.
        _action.Invoke((sender as Button).Text);
    }
}
