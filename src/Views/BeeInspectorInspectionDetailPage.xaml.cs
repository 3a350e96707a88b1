/*
 * Code-behind for the inspection detail page that loads its XAML and clears Mopups popups on back
 * press and when the page disappears.
 */
namespace rentaLix.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Mopups.Services;
using rentaLix.Helpers;
using fentaTo.AppResource;

public partial class BeeInspectorInspectionDetailPage : ContentPage
{
    public BeeInspectorInspectionDetailPage()
	{
		InitializeComponent();
    }
    /// <summary>
    /// Back press closes open popups and returns true, keeping the page; with none open, normal
    /// back navigation runs.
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
