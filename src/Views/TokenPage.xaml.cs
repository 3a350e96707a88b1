/*
 * Page code-behind whose back button first closes any open Mopups popups instead of leaving, and
 * which closes any left open when the page disappears.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Mopups.Services;
using fentaTo.AppResource;

namespace rentaLix.Views;

public partial class TokenPage : ContentPage
{
	public TokenPage()
	{
		InitializeComponent();
	}

    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
            // True keeps the page; PopAllAsync is not awaited.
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
