/*
 * Page with a refresh indicator that its button runs for two seconds and then stops; open popups
 * close on a back press or when the page leaves.
 */
using Mopups.Services;

namespace rentaLix.Views;

public partial class InternetConnectivity : ContentPage
{
    public InternetConnectivity()
    {
        InitializeComponent();
        this.Refresh.IsRefreshing = false;

    }
    private async void Button_Clicked(object sender, EventArgs e)
    {
        Refresh.IsRefreshing = true;

         // The delay only keeps the indicator visible; nothing else is reloaded during it.
         await Task.Delay(2000);
        Refresh.IsRefreshing = false;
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
