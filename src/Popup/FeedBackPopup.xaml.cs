/*
 * Collects feedback text; one tap target just closes, while the send target closes and passes the
 * text to the callback.
 */
using Mopups.Services;


namespace rentaLix.Popup;

public partial class FeedBackPopup
{
    private readonly Action<string> _FeedBack;

    public FeedBackPopup(Action<string> FeedBack)
    {
        InitializeComponent();
        this._FeedBack = FeedBack;

    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }

    private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
        _FeedBack(this.Feedback.Text);
    }

    private void Feedback_TextChanged(object sender, TextChangedEventArgs e)
    {

        // Null text makes the comparison false, so the button hides; whitespace-only text trims to
        // length 0 and hides it too.
        this.SendButton.IsVisible = this.Feedback.Text?.Trim().Length > 0;

    }
}
