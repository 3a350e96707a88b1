/*
 * Offers choices as buttons under a caller-supplied title; any button wired to Button_Clicked
 * closes the popup and passes its own caption to the callback.
 */
using Mopups.Services;
using fentaTo.AppResource;

namespace rentaLix.Popup;

public partial class FullInspectionPopup
{
    private readonly Action<string> _action;

    public FullInspectionPopup(string title, Action<string> action)
    {
        InitializeComponent();
        Titlenew.Text = title;
        this._action = action;
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {

        await MopupService.Instance.PopAsync(true);

        // The caption is the returned value, so renaming a button changes what the caller
        // receives.
        _action((sender as Button).Text);



    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // Closes without calling the callback.
        await MopupService.Instance.PopAsync(true);
    }
}
