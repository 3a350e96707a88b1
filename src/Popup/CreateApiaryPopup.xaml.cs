/*
 * Asks for an apiary name while showing the w3w text passed in. Confirm closes the popup and
 * passes the name to the callback only when it is non-empty; otherwise it shows an error label,
 * which typing hides again.
 */
using Mopups.Services;
using fentaTo.AppResource;

namespace rentaLix.Popup;

public partial class CreateApiaryPopup
{
    private readonly Action<string> _action;
    public CreateApiaryPopup(string w3w, Action<string> action)
    {
        InitializeComponent();
        Heading.Text = AppResources.CreateApiary;
        this.Label_w3w.Text = w3w;
        this._action = action;

    }

    private async void Confirm_Button_Clicked(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(ApiaryName.Text))
        {
            this.ErrorLabel.IsVisible = false;
            await MopupService.Instance.PopAsync(true);
            this._action(ApiaryName.Text);
        }
        else
        {
            this.ErrorLabel.IsVisible = true;
        }
    }

    private async void Cancel_Button_Clicked(object sender, EventArgs e)
    {
        // Cancel closes without calling the callback.
        await MopupService.Instance.PopAsync(true);
    }

    private void ApiaryName_TextChanged(object sender, TextChangedEventArgs e)
    {
        this.ErrorLabel.IsVisible = false;
    }
}
