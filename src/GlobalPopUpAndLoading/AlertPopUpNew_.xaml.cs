/*
 * Mopups alert showing a heading and message; its button closes the popup and then runs the
 * optional callback, while a tap only closes it.
 */
using Mopups.Pages;
using Mopups.Services;

namespace rentaLix.GlobalPopUpAndLoading;
public partial class AlertPopUpNew : PopupPage
{
    Action _action;
    public AlertPopUpNew(string _Heading, string _Message, Action action = null)
    {
        InitializeComponent();
        Heading.Text = _Heading;
        Message.Text = _Message;
        _action = action;
    }

    async void Button_Clicked(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
        // Runs after the animated pop finishes; a null callback is skipped.
        _action?.Invoke();
    }

    async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }
}
