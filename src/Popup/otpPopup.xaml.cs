/*
 * Verifies a one-time password for a username through WebServiceManager.OtpVerification. The
 * heading and message come from the caller. On an ErrorCode of 0 it passes the entered code to the
 * callback and closes. Otherwise it shows a wrong-OTP message and stays open. Typing again hides
 * any validation message.
 */
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
namespace rentaLix.Popup;

public partial class otpPopup : Mopups.Pages.PopupPage
{
    System.Action<string> _action;
    string _username;
    public otpPopup(string Alert, string otpMessage,string username, System.Action<string> action)
    {
        InitializeComponent();
        // Each popup creates its own WebServiceManager for the verification request.
        ApiCall = new WebServiceManager();
        _action = action;
        Heading.Text = Alert;
        Message.Text = otpMessage;
        _username = username;
    }

    public WebServiceManager ApiCall { get; private set; }
    public async void Button_Clicked_1(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

    public async void Button_Clicked(object sender, EventArgs e)
    {
        try {

            // An empty or null entry shows the validation label and sends no request.
            if (string.IsNullOrEmpty(ET_otp.Text))
            {
                validationtext.IsVisible = true;
                return;
            }
            // IsBusy is set for the duration of the request and cleared in finally on every path
            // after this point.
            IsBusy = true;

            // CreatedBy comes from the stored "UserID" preference, defaulting to 0 when it is
            // absent. Otp is trimmed before sending.
            var model = new AccountModelForOTP
            {
                CreatedBy = Preferences.Get("UserID", 0),
                UserName = _username,
                ClientIp = "",
                Otp = ET_otp.Text?.Trim(),
                Secure = false
            };

            var response = await ApiCall.OtpVerification(model);
            // ErrorCode 0 is treated as success.
            if (response.ErrorCode == 0)
            {
                // The callback receives the entry text as typed, not the trimmed value sent to the
                // service.
                _action.Invoke(ET_otp.Text);
                await MopupService.Instance.PopAsync();
            }
            else
            {
                validationtext.Text = AppResources.OTPWrong;
                validationtext.IsVisible = true;
            }
        }catch(Exception)
        {
            return;
        }
        finally
        {
            IsBusy = false;
        }
    }

    private void ET_otp_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Any edit hides a visible validation message, so it reappears only after the next failed
        // attempt.
        if (validationtext.IsVisible)
        {
            validationtext.IsVisible = false;
        }
    }
}
