/*
 * Page code-behind for a message list that loads more messages as the user scrolls near the end.
 * It closes any open popups on back or when the page is left. OnAppearing takes the
 * SwarmMessageViewModel from BindingContext, and list_Scrolled uses it to advance paging.
 */
using fentaTo.AppResource;
using rentaLix.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Mopups.Services;

namespace rentaLix.Views;

public partial class SwarmMessage : ContentPage
{
	public SwarmMessageViewModel ViewModel { get; private set; }

    public SwarmMessage()
	{
		InitializeComponent();
		
    }

    protected override void OnAppearing()
    {
		base.OnAppearing();
        // ViewModel stays null if BindingContext is of another type. The ?. comparisons in
        // list_Scrolled are then false, so nothing loads.
        ViewModel = BindingContext as SwarmMessageViewModel;

        if (list.SelectedItem != null)
            list.SelectedItem = null;
    }

    private void list_Scrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        try
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // With TotalCount 20, the load fires when the last visible index is 19, 18 or
                    // 17. It then sets TotalCount to 40 and PageIndex to 1 before awaiting
                    // LoadMessages.
                    if (e.LastVisibleItemIndex == ViewModel?.TotalCount - 1 || e.LastVisibleItemIndex == ViewModel?.TotalCount - 2 || e.LastVisibleItemIndex == ViewModel?.TotalCount - 3)
                    {
                        ViewModel.TotalCount = ViewModel.TotalCount + 20;
                        ViewModel.PageIndex = ViewModel.PageIndex + 1;
                        await ViewModel.LoadMessages();
                    }
                }
                catch (Exception)
                {
                }
            });
        }
        catch (Exception)
        {

        }
    }

    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
            // Returning true marks the back press as handled, so closing popups does not also
            // leave the page.
            return true;
        }

        return base.OnBackButtonPressed();
    }

    protected override void OnDisappearing()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
        }

        base.OnDisappearing();
    }
}
