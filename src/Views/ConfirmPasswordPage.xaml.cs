/*
 * Hosts the confirm-password page and closes any open Mopups popups when the back button is
 * pressed or the page disappears.
 */
#region Using directives

#endregion

namespace rentaLix.Views
{
    public partial class ConfirmPasswordPage : ContentPage
    {
        public ConfirmPasswordPage()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            // Return if there is a popup pushed
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
                // Returning true consumes the back press, so the popups close and the page stays
                // open.
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
        protected override void OnDisappearing()
        {
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                // Popups left open over this page are closed as it goes away.
                Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }
    }
}
