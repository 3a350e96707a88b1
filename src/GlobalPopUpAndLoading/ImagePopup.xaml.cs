/*
 * Popup that shows an image from the given URL, or the markup's image when none is passed. One tap
 * closes it. Another opens a fixed web page in the system-preferred browser, with the title and
 * custom toolbar and control colours shown.
 */
using Mopups.Pages;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace rentaLix.GlobalPopUpAndLoading;

public partial class ImagePopup : PopupPage
{
	
	public ImagePopup(string ImgUrl = null)
	{
		InitializeComponent();
		// With null, the image source stays as defined in markup.
		if (ImgUrl != null)
		{
            img.Source = ImgUrl;
        }
	}

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await Mopups.Services.MopupService.Instance.PopAsync(true);
    }

    private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
    {
        await Browser.OpenAsync("https://www.discoverwildlife.com/animal-facts/facts-about-uk-invasive-species", new BrowserLaunchOptions
        {
            LaunchMode = BrowserLaunchMode.SystemPreferred,
            TitleMode = BrowserTitleMode.Show,
            PreferredToolbarColor = Colors.AliceBlue,
            PreferredControlColor = Colors.Violet
        });
    }
}
