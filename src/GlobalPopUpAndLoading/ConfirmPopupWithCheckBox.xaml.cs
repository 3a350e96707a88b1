/*
 * Yes/no confirmation popup with optional custom button captions; each button runs its callback
 * before closing, and the No path also stores "DoNotTwoStep" as true when the checkbox is ticked.
 */
using Mopups.Pages;
using Mopups.Services;

namespace rentaLix.GlobalPopUpAndLoading;
public partial class ConfirmPopupWithCheckBox : PopupPage
{
    Action _Yes;
    Action _No;

    public ConfirmPopupWithCheckBox(string _Heading, string _Message, Action Yes, Action No, string _BtnYes = "", string _BtnNo = "")
    {
        InitializeComponent();
        Heading.Text = _Heading;
        Message.Text = _Message;
        _Yes = Yes;
        _No = No;
        // Null or empty captions leave the buttons' existing text.
        if (!string.IsNullOrEmpty(_BtnYes))
        {
            BtnY.Text = _BtnYes;
        }
        if (!string.IsNullOrEmpty(_BtnNo))
        {
            BtnN.Text = _BtnNo;
        }
    }

    async void Button_Clicked(System.Object sender, System.EventArgs e)
    {        
        _Yes?.Invoke();
        await MopupService.Instance.PopAsync(true);
    }

    async void Button_Clicked_1(System.Object sender, System.EventArgs e)
    {
        if (NotNow_checkBox.IsChecked)
        {
            // Written only when ticked; an unticked box leaves any earlier stored value in place.
            Preferences.Set("DoNotTwoStep", true);
        }
        _No?.Invoke();
        await MopupService.Instance.PopAsync(true);
    }
}
