/*
 * Shows a list of to-do items in a popup and closes it, then reports the user's choice to the
 * caller as the string "Continue" or "Delete".
 */
using System;
using System.Collections.ObjectModel;
using Mopups.Pages;
using Mopups.Services;
using rentaLix.Model;

namespace rentaLix.Popup;


public partial class ToDoPopUp : PopupPage
{
    Action<string> _action;
    public ToDoPopUp(ObservableCollection<DotoListModel> list, Action<string> action)
    {
        InitializeComponent();
        _action = action;
        CountryList.ItemsSource = list;
    }

    private async void Button_Clicked1(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
        // The callback runs only after the popup has been removed.
        _action.Invoke("Continue");
    }

    private async void Button_Clicked2(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
        _action.Invoke("Delete");
    }
}
