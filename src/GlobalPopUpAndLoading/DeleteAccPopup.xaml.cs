/*
 * Account-deletion confirmation whose message comes from app resources; one button runs the
 * callback and closes, the other only closes.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using fentaTo.AppResource;

namespace rentaLix.GlobalPopUpAndLoading;
public partial class DeleteAccPopup : PopupPage
{
    Action _action;
    public DeleteAccPopup(Action action)
    {
        InitializeComponent();
        _action = action;
        Message.Text = AppResources.After_delete_this_account;
    }
    public async void Button_Clicked_1(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }

    public async void Button_Clicked(System.Object sender, System.EventArgs e)
    {
        // The action must be non-null; it runs before the popup is popped.
        _action.Invoke();
        await MopupService.Instance.PopAsync(true);
    }
}
