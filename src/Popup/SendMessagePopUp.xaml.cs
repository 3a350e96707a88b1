/*
 * Lets the user pick recipients from a copy of a supplied user list, enter a title and body, and
 * choose where the message appears. It then fills one SendMessageModel and hands it to the
 * caller's callback. The model is created once in the constructor and changed by both the
 * appear-on picker and the save handler, so the picker's choice is kept until save. The page is
 * its own binding context, so Items and PageIndex raise change notifications through SetProperty.
 * Background taps do not close the popup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using rentaLix.Helpers;

using static rentaLix.Helpers.CommanHelper;
using Microsoft.Maui.Storage;

namespace rentaLix.Popup;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SendMessagePopUp:INotifyPropertyChanged
{
    SendMessageModel sendMessageModel;
    Action<SendMessageModel> _action;
    
    public async void Cancel_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }
    public async void Save_Clicked(object sender, EventArgs e)
    {
        List<string> UserNameList = new List<string>();
        StringBuilder names = new StringBuilder();
        // Selection is read from each item's IsSelected flag, which the row tap handler toggles.
        var selectedUsers = Items.Where(x => x.IsSelected == true).ToList();
        // A missing title, body or recipient shows a failure alert and leaves this popup open with
        // its input intact.
        if (string.IsNullOrWhiteSpace(title.Text) ||string.IsNullOrWhiteSpace(Body.Text)|| selectedUsers.Count==0)
        {
           
            await MopupService.Instance.PushAsync(new AlertPop_Up(fentaTo.AppResource.AppResources.Failed, fentaTo.AppResource.AppResources.fillalldetails, null));
            return;
        }
        // To becomes a comma-joined string with a trailing comma: users "a" and "b" give "a,b,".
        // UserNameList holds the same names as separate entries.
        foreach (var item in selectedUsers)
        {
            names.Append(item.UserName+",");
            UserNameList.Add(item.UserName);
        }
        // Sender fields come from stored preferences. A missing user ID falls back to 0 and a
        // missing user name to an empty string.
        sendMessageModel.From = Preferences.Get("Username", "");
        sendMessageModel.SendBy = Preferences.Get("UserID", 0).ToString();
        sendMessageModel.CreatedBy = Preferences.Get("UserID", 0);
        sendMessageModel.SenderID = Preferences.Get("UserID", 0);
        sendMessageModel.Title = title.Text;
        sendMessageModel.Body = Body.Text;
        sendMessageModel.UserNameList = UserNameList.ToArray();
        sendMessageModel.To = names.ToString();
        // Here the callback runs before the popup is popped, unlike the constructor-driven popups
        // that pop first.
        _action(sendMessageModel);
        await MopupService.Instance.PopAsync();
    }


    private ObservableCollection<FetchAllOtherUsersModel> _items;
    public ObservableCollection<FetchAllOtherUsersModel> Items
    {
        get { return _items; }
        set { SetProperty(ref _items, value); }
    }
    private int _PageIndex;
    public int PageIndex
    {
        get { return _PageIndex; }
        set { SetProperty(ref _PageIndex, value); }
    }
    public SendMessagePopUp(ObservableCollection<FetchAllOtherUsersModel> items,Action<SendMessageModel> action)
	{
        InitializeComponent();
        BindingContext = this;
        sendMessageModel = new SendMessageModel();
        // Copies the collection so adding or removing items on either side leaves the other
        // unchanged. The item objects are still shared, so selection flags set here are visible on
        // the caller's objects.
        Items = new ObservableCollection<FetchAllOtherUsersModel>(items);
        _action = action;
    }

    private async void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
    {
      ObservableCollection<ItemModel> items = new ObservableCollection<ItemModel>()
        {
           new  ItemModel(){ Text=fentaTo.AppResource.AppResources.UserHomePage,Value="1"},
           new  ItemModel(){ Text=fentaTo.AppResource.AppResources.App,Value="2"},
           new  ItemModel(){ Text=fentaTo.AppResource.AppResources.Both,Value="3"},
        };
        await MopupService.Instance.PushAsync(new ListPopup(items,x =>
        {
            // The picker returns the chosen display text, which is matched back to its code. Any
            // text other than the first two entries maps to 3.
            if(x== fentaTo.AppResource.AppResources.UserHomePage)
            {
                sendMessageModel.AppearOn = 1;
            }
            else if(x== fentaTo.AppResource.AppResources.App)
            {
                sendMessageModel.AppearOn = 2;
            }
            else
            {
                sendMessageModel.AppearOn = 3;
            }
        }, true));
    }

    protected override bool OnBackgroundClicked()
    {
        return false;
    }
    protected override bool OnBackButtonPressed()
    {
        return false;
    }


    // Need this implementation of INotifyPropertyChanged
    protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
    {
        // An equal value raises no notification and returns false, so assigning the same
        // collection again does not refresh bindings.
        if (EqualityComparer<T>.Default.Equals(storage, value))
            return false;
        storage = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    private void TapGestureRecognizer_Tapped_1(object? sender, EventArgs e)
    {
        // Each row's StackLayout is bound to its user model, and a tap flips that model's
        // IsSelected flag.
        var bindingContext = (sender as StackLayout).BindingContext as FetchAllOtherUsersModel;
        if (bindingContext.IsSelected)
        {
            bindingContext.IsSelected = false;
        }
        else
        {
            bindingContext.IsSelected = true;
        }
    }
}
