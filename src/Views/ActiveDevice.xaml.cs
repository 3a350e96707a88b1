/*
 * Page that loads its XAML controls and closes any Mopups popups still open when the user presses
 * back or the page disappears.
 */
using Mopups.Services;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class ActiveDevice : ContentPage
{
    #region Constructor  
    // Intialize all Controls
    public ActiveDevice()
    {
        InitializeComponent();
    }
    #endregion Constructor  

    protected override bool OnBackButtonPressed()
    {
        // With popups open, back only closes them and returns true, so the page stays; otherwise
        // default back navigation runs.
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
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
            MopupService.Instance.PopAllAsync();
        }

        base.OnDisappearing();
    }
}
