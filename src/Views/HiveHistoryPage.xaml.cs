/*
 * Hosts the hive history page. Its content comes from the XAML layout. The code only closes open
 * Mopups popups when the back button is pressed or the page disappears.
 */
#region Using directives

using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;
using Microsoft.Maui.Storage;

#endregion

namespace rentaLix.Views
{
    public partial class HiveHistoryPage : ContentPage
    {
        public HiveHistoryPage()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            // Return if there is a popup pushed
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
                // Returning true consumes the back press, so the popups close and this page stays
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
                // Popups opened over this page are closed as it goes away.
                Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }
    }
}
