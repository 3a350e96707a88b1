/*
 * Page for image previews that closes every open Mopups popup when the back button is pressed or
 * the page goes away.
 */
using Mopups.Services;

namespace rentaLix.Views;
public partial class ImagePreviewPage : ContentPage

{
    public ImagePreviewPage()
    {
        this.InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
            // Returning true consumes the back press, so the page stays and only the popups close.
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
