/*
 * Popup with three buttons. Received and cancel each run their callback and then close the popup.
 * The third button only closes it. Both actions must be non-null, since they are invoked without a
 * check.
 */
using Mopups.Pages;
using Mopups.Services;

namespace rentaLix.GlobalPopUpAndLoading;

public partial class SwarmReceivedCancelPopup : PopupPage
{
    Action _Received;
    Action _Cancel;
    public SwarmReceivedCancelPopup(Action Received, Action Cancel)
    {
        InitializeComponent();
        _Received = Received;
        _Cancel = Cancel;
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        _Received.Invoke();
        await Mopups.Services.MopupService.Instance.PopAsync(true);

    }

    private async void Button_Clicked_1(object sender, EventArgs e)
    {
        _Cancel.Invoke();
        await Mopups.Services.MopupService.Instance.PopAsync(true);
    }

    private async void Button_Clicked_2(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }
}
