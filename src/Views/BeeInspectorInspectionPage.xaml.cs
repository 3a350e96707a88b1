/*
 * Code-behind for the inspection page that loads its XAML and clears Mopups popups on back press
 * and when the page disappears.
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

public partial class BeeInspectorInspectionPage : ContentPage
{
    public BeeInspectorInspectionPage()
	{
		InitializeComponent();
    }
    /// <summary>
    /// While popups are open, back closes them all and returns true so the page stays.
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
