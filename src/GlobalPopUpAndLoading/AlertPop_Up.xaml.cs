/*
 * Mopups alert with a heading and message whose button handler closes the popup and then runs the
 * optional callback, skipping it when null.
 */
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;

namespace rentaLix.GlobalPopUpAndLoading;
public partial class AlertPop_Up : PopupPage
{
    Action _action;
    public AlertPop_Up(string _Heading, string _Message, Action action = null)
    {
        InitializeComponent();
        Heading.Text = _Heading;
        Message.Text = _Message;
        _action = action;
    }
    async void Button_Clicked(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
        _action?.Invoke();
    }
}
