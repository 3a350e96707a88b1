/*
 * Yes/no confirmation popup with a heading, message, optional note and optional button captions;
 * each button invokes its callback, if any, and then closes the popup.
 */
using Mopups.Pages;
using Mopups.Services;

namespace rentaLix.GlobalPopUpAndLoading;
public partial class ConfirmPopupYesNo : PopupPage
{
    Action _Yes;
    Action _No;

    public ConfirmPopupYesNo(string _Heading, string _Message, Action Yes, Action No, string _BtnYes = "", string _BtnNo = "",string _Note=null)
    {
        InitializeComponent();
        Heading.Text = _Heading;
        Message.Text = _Message;
        Note.Text = _Note;
        // The note is hidden only when no note is passed; an empty string still shows it.
        Note.IsVisible = _Note != null ? true : false;
        _Yes = Yes;
        _No = No;
        // Null or empty captions keep the buttons' existing text.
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
        _No?.Invoke();
        await MopupService.Instance.PopAsync(true);
    }
}
