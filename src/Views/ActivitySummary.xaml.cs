/*
 * Page listing items from an ActivitySummaryViewModel and loading further pages as the user
 * scrolls near the end. Each time it appears it takes the view model from BindingContext and
 * clears the list selection; back press or leaving closes any open popups.
 */
using Mopups.Services;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class ActivitySummary : ContentPage
{
    #region Constructor  
    //Intialize All Controls  
    public ActivitySummary()
    {
        InitializeComponent();
    }
    #endregion Constructor
    public ActivitySummaryViewModel ViewModel { get; private set; }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // If BindingContext is not an ActivitySummaryViewModel this is null, every
        // null-conditional comparison in the scroll handler is false, and no paging happens.
        ViewModel = BindingContext as ActivitySummaryViewModel;

        //Clearing all the selected rows
        if (ItemList.SelectedItem != null)
        {
            ItemList.SelectedItem = null;
        }
    }

    /// <summary>
    /// Fires when the last visible index is within three of TotalCount; with TotalCount 20, indexes
    /// 17 to 20 trigger a load.
    /// </summary>
    private void list_Scrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        try
        {
            //this is called on the UI thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                //Checking whether the scroll has reached to last item or not.
                if (
                   (e.LastVisibleItemIndex == ViewModel?.TotalCount) ||
                    (e.LastVisibleItemIndex == ViewModel?.TotalCount - 1) ||
                    (e.LastVisibleItemIndex == ViewModel?.TotalCount - 2) ||
                    (e.LastVisibleItemIndex == ViewModel?.TotalCount - 3)
                    )
                {
                    // Moving the threshold forward by 20 and the page by one means the next load
                    // waits until index 37 to 40 is visible, e.g. TotalCount 20 becomes 40.
                    ViewModel.TotalCount = ViewModel.TotalCount + 20;
                    ViewModel.PageIndex = ViewModel.PageIndex + 1;
                    //Fetching the next items from server and loading it
                    ViewModel.ApiData();
                }
            });
        }
        catch (Exception ex)
        {

        }
    }

    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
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
