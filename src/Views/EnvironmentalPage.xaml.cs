/*
 * Hosts the environmental page and closes any open Mopups popups when the back button is pressed
 * or the page disappears.
 */
#region Using directives

#endregion

namespace rentaLix.Views
{
    public partial class EnvironmentalPage : ContentPage
    {
        public EnvironmentalPage()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            // Return if there is a popup pushed
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
                // Returning true consumes the back press, so only the popups close and this page
                // stays.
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
                // Closes popups still open over this page before it goes away.
                Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }
    }
}
