/*
 * Displays a heading, message and sender line with a single button. Pressing it closes the popup
 * and then runs the optional callback. Tapping outside does not dismiss it.
 */
using Mopups.Services;
using System;
using fentaTo.AppResource;
using rentaLix.Model;

namespace rentaLix.Popup;

public partial class MessagePopup : Mopups.Pages.PopupPage
{
    System.Action _action;
    public MessagePopup(string _Heading,string _Message,string _SendBy, System.Action action=null)
    {
		InitializeComponent();
		Heading.Text = _Heading;
        Message.Text = _Message;
        SendBy.Text = _SendBy;
        _action = action;
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
        // The null-conditional call lets callers omit the action.
        _action?.Invoke();
    }

    /// <summary>
    /// Returning false keeps the message on screen when the background is tapped, so the button is
    /// the way to close it.
    /// </summary>
    protected override bool OnBackgroundClicked()
    {
        return false;
    }
}
