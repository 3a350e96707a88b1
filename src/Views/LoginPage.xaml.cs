/*
 * Login page that asks its LoginPageViewModel whether an app update exists each time it appears,
 * then copies the answer into the view model's flags. Open popups close on a back press or when
 * the page leaves.
 */
using Mopups.Pages;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;

namespace rentaLix.Views;


public partial class LoginPage : ContentPage
{
    /// <summary>
    /// Last result from CheckForAppUpdate: Item1 goes to IsUpdate and Item2 to IsLater.
    /// </summary>
    private Tuple<bool,bool> appUpdate;

    public LoginPage()
    {
        try
        {
            InitializeComponent();


        }
        catch (Exception e)
        {

        }
        
    }
    protected async override void OnAppearing()
    {
        // The flags are set only after the check completes, so until then they keep their previous
        // values.
        this.appUpdate = await (this.BindingContext as LoginPageViewModel).CheckForAppUpdate();
        (this.BindingContext as LoginPageViewModel).IsUpdate = appUpdate.Item1;
        (this.BindingContext as LoginPageViewModel).IsLater = appUpdate.Item2;

    }
    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
            return true;
        }
        return base.OnBackButtonPressed();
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
