/*
 * Forces entries to upper case as the user types, and closes any open popups on back or when the
 * page disappears.
 */
using Microsoft.Maui.Controls;
using Mopups.Services;

namespace rentaLix.Views;

public partial class SwarmAlert : ContentPage
{
    public SwarmAlert()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Setting Text raises TextChanged again, but by then the text is already upper case, so the
    /// value no longer changes and the loop ends.
    /// </summary>
    void Entry_TextChanged(System.Object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
    {
        (sender as Entry).Text = (sender as Entry).Text?.ToUpper();
    }
    protected override bool OnBackButtonPressed()
    {
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
    protected override void OnDisappearing()
    {
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
        }
        base.OnDisappearing();
    }
}
