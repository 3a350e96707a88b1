/*
 * Page that loads its XAML layout and makes sure open Mopups popups never outlive it.
 */
using rentaLix.ViewModels;
using fentaTo;
using rentaLix.Helpers;
using rentaLix.ServiceConfiguration;
using rentaLix.Views;
using rentaLix.DependencyServices;
using fentaTo.AppResource;
using Mopups.Services;

namespace rentaLix.Views
{

    public partial class NavigationScreenPage : ContentPage
    {
        public NavigationScreenPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // While any popup is open, Back closes them all and returns true, so the page stays.
            if (MopupService.Instance.PopupStack?.Count > 0)
            {
                _ = Mopups.Services.MopupService.Instance.PopAllAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
        protected override void OnDisappearing()
        {
            // Popups are closed without awaiting, so removal may finish after the page is gone.
            if (MopupService.Instance.PopupStack?.Count > 0)
            {
                _ = Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }
    }
}
