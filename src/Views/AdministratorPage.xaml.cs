/*
 * Code-behind for the administrator page that loads its XAML and closes any open Mopups popups
 * when the user presses back or leaves.
 */
using rentaLix.ViewModels;
using Mopups.Services;

namespace rentaLix.Views;

public partial class AdministratorPage : ContentPage
{

    public AdministratorPage()
    {
        InitializeComponent();

    } 
    protected override void OnAppearing()
    {
        base.OnAppearing();
    }


    /// <summary>
    /// With popups open, back closes them and returns true, so the page is not popped.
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
