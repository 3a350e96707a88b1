/*
 * Two-choice popup that runs a yes or a no callback. Labels keep their markup text unless a
 * non-empty replacement is passed. Yes runs its callback and then closes the popup. When the yes
 * label equals the localized take-picture text, it stays open. No runs its callback and always
 * closes.
 */
using Mopups.Pages;
using fentaTo.AppResource;

namespace rentaLix.GlobalPopUpAndLoading;

public partial class NewConfirmPopupYesNo : PopupPage
{
    Action _Yes;
    Action _No;

    public NewConfirmPopupYesNo(string _Heading, string _Message, Action Yes, Action No, string _BtnYes = "" , string _BtnNo = "")
    {

        InitializeComponent();
        Heading.Text = _Heading;
        Message.Text = _Message;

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
    private async void Button_Clicked(object sender, EventArgs e)
    {
        _Yes?.Invoke();

        // With the take-picture label the popup stays open, so the callback can act while it is
        // still showing.
        if (BtnY.Text != AppResources.TakePicture) 
        {
        
        await Mopups.Services.MopupService.Instance.PopAsync(true);
        
        }
    }

    private async void Button_Clicked_1(object sender, EventArgs e)
    {
        _No?.Invoke();
        await Mopups.Services.MopupService.Instance.PopAsync(true);
        
    }
}
