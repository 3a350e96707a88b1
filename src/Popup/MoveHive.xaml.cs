/*
 * Lets the user pick a destination apiary for a hive. Tapping an apiary's frame opens a
 * confirmation popup on top of this one. Only its confirming callback pops a popup and hands the
 * chosen apiary to the action. The Close button just pops.
 */
using Mopups.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;

namespace rentaLix.Popup;

public partial class MoveHive : Mopups.Pages.PopupPage
{
    string _HiveNo;
    System.Action<ApriesModel> _action;
    public MoveHive(string Title,string HiveNo,ObservableCollection<ApriesModel> items, System.Action<ApriesModel> action)
	{
		InitializeComponent();
        list.ItemsSource = items;
        _HiveNo = HiveNo;
        _action = action;
		// Hive holds the current apiary title so the confirmation text can name the source apiary.
		Hive = Title;

		Heading.Text = AppResources.CurrentApiary + " : " + Title;
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // Each frame's BindingContext is the ApriesModel it displays, which is how the tapped
        // apiary is found.
        var frame=sender as Frame;
		var data = frame.BindingContext as ApriesModel;
		// The message reads like "move hive 0007 from A to B?" built from localized parts, the
		// hive number, Hive and the target ApiaryName.
		await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.Confirmation,$"{AppResources.Doyouwanttomovehive} {_HiveNo} {AppResources.from} {Hive} {AppResources.to} {data.ApiaryName}?",async delegate
		{
            // This delegate pops one popup and then passes the selected apiary to the action.
            await MopupService.Instance.PopAsync();
            _action.Invoke(data);
        },"Yes","No"));

	}

	public string Hive { get; set; }
}
