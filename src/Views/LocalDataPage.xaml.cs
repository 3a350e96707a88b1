/*
 * Page whose view model loads data through ApicallMethod every time the page appears; open popups
 * close on a back press or when the page leaves.
 */
using Mopups.Pages;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class LocalDataPage : ContentPage
{
    public LocalDataPage()
    {
        InitializeComponent();

    }
    protected async override void OnAppearing()
    {
        // The call is skipped unless the binding context is a LocalDataPageViewModel, and this
        // override awaits it without calling base.OnAppearing.
        if (this.BindingContext is LocalDataPageViewModel viewModel)
        {
            await viewModel.ApicallMethod();
        }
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
