/*
 * Lists ItemModelNew entries and returns the tapped one through the callback after closing.
 * Background taps do not dismiss it, so only a tap on an item or on the close element ends the
 * popup.
 */
using Mopups.Services;
using System;
using System.Collections.Generic;
using rentaLix.Model;

namespace rentaLix.Popup;

public partial class HiveListPopup : Mopups.Pages.PopupPage
{
    System.Action<ItemModelNew> _action;
    public HiveListPopup(List<ItemModelNew> Datalist,System.Action <ItemModelNew>action)
    {
        InitializeComponent();
        _action = action;
        list.ItemsSource = Datalist;
    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

    /// <summary>
    /// Returning false keeps the popup open when the area outside it is tapped.
    /// </summary>
    protected override bool OnBackgroundClicked()
    {
        return false;
    }

    /// <summary>
    /// Returning false reports the back press as not handled by this page.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        return false;
    }

    private async void list_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        // The popup is popped first, then the callback receives the tapped item.
        var data = e.Item as ItemModelNew;
        await MopupService.Instance.PopAsync();
        _action.Invoke(data);
    }
}
