/*
 * Page that loads its XAML layout and closes all open popups on Back or when leaving.
 */
using rentaLix.ViewModels;
using fentaTo.AppResource;

namespace rentaLix.Views;


public partial class OneTimeLoginPage
{
   


    public OneTimeLoginPage()
    {
        InitializeComponent();

    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes Back, so it only closes popups; otherwise default navigation
        // runs.
        if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
        {
            _ = Mopups.Services.MopupService.Instance.PopAllAsync();
            return true;
        }
        return base.OnBackButtonPressed();
    }
    protected override void OnDisappearing()
    {
        if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
        {
            _ = Mopups.Services.MopupService.Instance.PopAllAsync();
        }
        base.OnDisappearing();
    }

}
