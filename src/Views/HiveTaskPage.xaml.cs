/*
 * Hosts the hive task page. Its content comes from the XAML layout. The code only closes open
 * Mopups popups when the back button is pressed or the page disappears.
 */
#region Using directives

using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;

#endregion

namespace rentaLix.Views
{
    public partial class HiveTaskPage : ContentPage
    {
        public HiveTaskPage()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            // Return if there is a popup pushed
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
                // Returning true consumes the back press, so only the popups close and the page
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
                // Closes popups left over this page before it goes away.
                Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }
    }
}
