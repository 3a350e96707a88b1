/*
 * Shows the user guide in a web view, with a loader that is visible from the start of each
 * navigation until it completes.
 */
#region Using directives

using rentaLix.GlobalPopUpAndLoading;

#endregion

namespace rentaLix.Views
{
    public partial class HelpNew : ContentPage
    {
        public HelpNew()
        {
            InitializeComponent();
           int IsNightMode = Application.Current.RequestedTheme.ToString() == "Dark" ? 1 : 0;
            // The address is WebUrl followed by the role number, the CountryId preference (0 if
            // unset), and 1 for Dark or 0 otherwise. For example, role 2 in country 5 under Dark
            // gives Home/userguideapp/2/5/1.
            url.Source = rentaLix.ServiceConfiguration.Constants.WebUrl + "Home/userguideapp/" + ((int)Helpers.CommanDetails.UserRole).ToString() + "/"+ Preferences.Get("CountryId", "0")+"/"+IsNightMode;
            url.Navigating +=
      (s, e) =>
      {
          Loader.IsVisible = true;
      };

            url.Navigated +=
                (s, e) =>
                {
                    Loader.IsVisible = false;
                };
        }
    }
}
