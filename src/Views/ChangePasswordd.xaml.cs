/*
 * Code-behind for the change-password page that loads its XAML and closes open Mopups popups on
 * back press or when the page leaves.
 */
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using fentaTo.AppResource;
using Mopups.Services;

namespace rentaLix.Views;

public partial class ChangePasswordd : ContentPage
{
    public ChangePasswordd()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Back press closes any popups and is consumed; with none open, the base handler decides.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync(true);
            return true;

        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
    protected override void OnDisappearing()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync(true);
        }
        base.OnDisappearing();
    }

}
