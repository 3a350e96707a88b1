#region Using directives

using rentaLix.ViewModels;
using Device = Microsoft.Maui.Controls.Device;

#endregion

namespace rentaLix.Views
{
    public partial class DashBoardPage : FlyoutPage
    {
        public DashBoardPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each time the flyout opens, the logo is matched to the theme and the list is reloaded.
        /// It is listened to from OnAppearing, once Model is set, until OnDisappearing.
        /// </summary>
        private void DashBoardPage_IsPresentedChanged(object sender, EventArgs e)
        {
            if ((sender as FlyoutPage).IsPresented)
            {
                if (Microsoft.Maui.Controls.Application.Current.UserAppTheme == AppTheme.Dark)
                {
                    this.Model.Logo = "DarkModeLogo.png";
                }
                else
                {
                    this.Model.Logo = "logo.png";
                }
                this.Model.GetList();
            }
        }

        public DashBoardPageViewModel Model { get; private set; }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.Model = BindingContext as DashBoardPageViewModel;
            IsPresentedChanged += DashBoardPage_IsPresentedChanged;
        }
        /// <summary>
        /// Back closes open pop-ups first and consumes the press instead of closing the flyout
        /// page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Return if there is a popup pushed
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
        /// <summary>
        /// Unsubscribes here; OnAppearing subscribes again when the page reappears.
        /// </summary>
        protected override void OnDisappearing()
        {
            IsPresentedChanged -= DashBoardPage_IsPresentedChanged;
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }
    }
}
