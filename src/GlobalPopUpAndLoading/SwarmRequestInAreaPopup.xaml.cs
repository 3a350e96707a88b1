/*
 * Popup for a swarm request showing a heading, a message and a mobile number that can be tapped to
 * dial. Yes runs its callback and closes the popup unless the yes label is the localized
 * take-picture text. No runs its callback but leaves the popup open. Closing then falls to the
 * callback or the separate close tap. Custom button labels replace the markup text only when
 * non-empty.
 */
using Mopups.Pages;
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.Helpers;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace rentaLix.GlobalPopUpAndLoading;

public partial class SwarmRequestInAreaPopup : PopupPage
{
    Action _Yes;
    Action _No;
    /// <summary>
    /// The number as passed in, kept for the dialler alongside the MobileNo label.
    /// </summary>
    string mNo;
    public SwarmRequestInAreaPopup(string _Heading, string _Message,string _mNum,string ErrMessage, Action Yes, Action No, string _BtnYes = "", string _BtnNo = "")
    {

        InitializeComponent();
        Heading.Text = _Heading;
        Message.Text = _Message;
        MobileNo.Text = _mNum;
        mNo = _mNum;

        _Yes = Yes;
        _No = No;
        if (!string.IsNullOrEmpty(_BtnYes))
        {
            BtnY.Text = _BtnYes;
        }
        if (!string.IsNullOrEmpty(_BtnNo))
        {
            BtnN.Text = _BtnNo;

        }
    }





    /// <summary>
    /// Asks for phone permission before dialling. If it is refused, an alert is shown and nothing
    /// is dialled. Dialler failures such as an empty number or no dialler are shown in an alert.
    /// </summary>
    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        var hasPermissions = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Phone());

        if (hasPermissions != PermissionStatus.Granted)
        {
            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Location, AppResources.PhonePermission, null));
            return;
        }
        else
        {
            try
            {
                PhoneDialer.Open(mNo);

            }
            catch (Exception ex)
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, ex.Message, null));
            }
        }
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        _Yes?.Invoke();

        if (BtnY.Text != AppResources.TakePicture)
        {

            await Mopups.Services.MopupService.Instance.PopAsync(true);

        }
    }

    /// <summary>
    /// Does not pop the popup; the callback or the close tap must dismiss it.
    /// </summary>
    private void Button_Clicked_1(object sender, EventArgs e)
    {
        _No?.Invoke();

    }

    /// <summary>
    /// Plain close without running either callback.
    /// </summary>
    private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
    {
        await Mopups.Services.MopupService.Instance.PopAsync(true);
    }
}
