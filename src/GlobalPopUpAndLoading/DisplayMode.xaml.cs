/*
 * Popup with a switch that chooses between the dark and light app themes. The constructor sets the
 * switch from the current theme. Toggling applies the theme at once and stores "Dark" or "Light"
 * under the "DisplayMode" preference key. A tap closes the popup.
 */
using Microsoft.Maui.Storage;
using Mopups.Pages;

namespace rentaLix.GlobalPopUpAndLoading;

public partial class DisplayMode : PopupPage
{
	public DisplayMode()
	{
		InitializeComponent();
        if (Application.Current.UserAppTheme == AppTheme.Dark)
        {
            // A change to IsToggled raises Switch_Toggled, which applies Dark again and rewrites
            // the preference.
            Switch.IsToggled = true;
        }
        else
        {
            Switch.IsToggled= false;
        }
    }
    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await Mopups.Services.MopupService.Instance.PopAsync(true);
    }

    private void Switch_Toggled(object sender, ToggledEventArgs e)
    {
        if (e.Value == true)
        {
            Application.Current.UserAppTheme = AppTheme.Dark;
            Preferences.Set("DisplayMode", "Dark");

        }
        else
        {
            Application.Current.UserAppTheme = AppTheme.Light;
            Preferences.Set("DisplayMode", "Light");

        }
    }
}
