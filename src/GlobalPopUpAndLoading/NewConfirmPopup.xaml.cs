/*
 * Confirmation popup with a heading, a message and two buttons. Default labels "Yes" and "No" are
 * replaced by localized resource strings, and any other label is used as given. Confirm closes the
 * popup and then runs the supplied action. Cancel only closes it.
 */
using Mopups.Pages;
using Mopups.Services;
using fentaTo.AppResource;

namespace rentaLix.GlobalPopUpAndLoading;

public partial class NewConfirmPopup : PopupPage
{
    Action _Yes;
    public NewConfirmPopup(string _Heading, string _Message, Action YesAction, string ConfirmText = "Yes", string CancelText = "No")
    {
        InitializeComponent();
        Heading.Text = _Heading;
        Message.Text = _Message;
        // The default "Yes" maps to the localized text, so a caller passing "Yes" explicitly also
        // gets the translation.
        Yes.Text = ConfirmText == "Yes" ? AppResources.Yes : ConfirmText;
        No.Text = CancelText == "No" ? AppResources.No : CancelText;
        _Yes += YesAction;
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        // Popping first means the action runs after the popup is gone, so it can push its own
        // popup on top of the stack.
        await MopupService.Instance.PopAsync(true);
        _Yes();
    }

    private async void Button_Clicked_1(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);

    }
}
