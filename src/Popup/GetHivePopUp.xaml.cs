/*
 * Asks the user for a hive number and returns it through the string callback, padded with leading
 * zeros to four characters when it is shorter. Save pads and closes. Cancel closes and runs the
 * second callback. Typing a fourth character closes the popup at once and passes the text as
 * typed. Each path pops this popup before invoking its callback.
 */
using Mopups.Services;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;

namespace rentaLix.Popup;

public partial class GetHivePopUp : Mopups.Pages.PopupPage, INotifyPropertyChanged
{
	/// <summary>
	/// Receives the hive number when the popup finishes by Save or by typing.
	/// </summary>
	System.Action<string> _HiveVlaue;
    /// <summary>
    /// Runs only when the user cancels.
    /// </summary>
    System.Action _action;
    public GetHivePopUp(System.Action<string> HiveVlaue,System.Action action)
	{
		InitializeComponent();
        _HiveVlaue = HiveVlaue;
        _action = action;
    }

    private async void Save_Clicked(object sender, EventArgs e)
    {
        // An empty entry shows the error label and leaves the popup open.
        if (hiveValue.Text == null || hiveValue.Text == "")
        {
            hiveValueError.IsVisible = true;
            return;
        }

        var hivenum = "";

        // Left-pads to four characters: "7" becomes "0007", "42" becomes "0042", "123" becomes
        // "0123". Text of four or more characters, such as "12345", is kept unchanged.
        if (hiveValue.Text.Length == 1)
        {
            hivenum = "000" + hiveValue.Text;
        }
        else if (hiveValue.Text.Length == 2)
        {
            hivenum = "00" + hiveValue.Text;
        }
        else if (hiveValue.Text.Length == 3)
        {
            hivenum = "0" + hiveValue.Text;
        }
        else
        {
            hivenum = hiveValue.Text;
        }

        // The popup is removed before the callback runs, so the callback sees this popup already
        // off the stack.
        await MopupService.Instance.PopAsync();
        _HiveVlaue.Invoke(hivenum);
    }

    private async void Cancel_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
        _action.Invoke();
    }

    private async void hiveValue_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (hiveValue.Text == null || hiveValue.Text == "")
        {
            hiveValueError.IsVisible = true;
        }
        else
        {
            hiveValueError.IsVisible = false;
            // Reaching four characters closes the popup without pressing Save. The raw text is
            // passed without padding.
            if (hiveValue.Text.Length >= 4)
            {
                await MopupService.Instance.PopAsync();
                _HiveVlaue.Invoke(hiveValue.Text);
            }
        }
    }
}
