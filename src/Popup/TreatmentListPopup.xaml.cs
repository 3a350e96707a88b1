/*
 * Shows a list of items in a popup. Tapping an item closes the popup and hands that item to the
 * callback. The other tap handler only closes the popup and never calls back.
 */
using System;
using System.Collections.Generic;
using rentaLix.Model;
using Microsoft.Maui.Controls;

using Mopups.Pages;
using Mopups.Services;


namespace rentaLix.Popup;

public partial class TreatmentListPopup : PopupPage
{
    Action<ItemModel> _action;
    public TreatmentListPopup(List<ItemModel> Datalist,Action<ItemModel> action)
    {
        InitializeComponent();
        _action = action;
        list.ItemsSource = Datalist;

    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);

    }

    protected override bool OnBackgroundClicked()
    {
        // Returning false stops a background tap from closing the popup.
        return false;
    }

    protected override bool OnBackButtonPressed()
    {
        return false;
    }
    private async void list_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        // If the tapped item isn't an ItemModel, val is null and the callback receives null.
        var val = e.Item as ItemModel;
        await MopupService.Instance.PopAsync(true);
        _action.Invoke(val);
    }
}
