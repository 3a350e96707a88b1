/*
 * Collects free text under a caller-supplied title; one tap target just closes, the other closes
 * and passes the entered text, which may be null or empty, to the callback.
 */
using Mopups.Services;


namespace rentaLix.Popup;

public partial class DescriptionPopup
{
    private readonly Action<string> _FeedBack;

    public DescriptionPopup(string Title, Action<string> FeedBack)
    {
        InitializeComponent();
        this.title.Text = Title;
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
}
