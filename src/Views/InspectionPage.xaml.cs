/*
 * Inspection form page that checks numeric entries, caps a description at 100 characters with a
 * live counter, and lets two checkboxes switch a honey-harvest entry and a re-inspection days
 * entry on or off. The checkbox handlers write their flags and reset values straight into the
 * InspectionPageViewModel from the binding context. Open Mopups popups close on a back press or
 * when the page leaves.
 */
using Mopups.Pages;
using Mopups.Services;
using fentaTo;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class InspectionPage : ContentPage
{
    InspectionPageViewModel viewModel;
    public InspectionPage()
    {
        InitializeComponent();
        viewModel = this.BindingContext as InspectionPageViewModel;
        // The counter starts at zero and both optional frames start grey, matching the unchecked
        // state that the checkbox handlers restore.
        this.lbldesCount.Text = "(" + 0 + " of 100)";

        honeyFrame.BackgroundColor = Colors.LightGray;

        reinspectionFrame.BackgroundColor = Colors.LightGray;

    }

    private async void EntryWithoutUnderLine_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (!string.IsNullOrEmpty(e.NewTextValue))
        {

            // A '.' or '-' clears the entry and shows an alert; clearing fires this handler again
            // with empty text, which the outer check skips.
            if (e.NewTextValue.Contains(".") || e.NewTextValue.Contains("-"))
            {
                (sender as EntryWithoutUnderLine).Text = "";
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.Pleaseenternumericonly, null), true);
                return;
            }
            else if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                (sender as Microsoft.Maui.Controls.Entry).Text = (e.NewTextValue.Substring(e.NewTextValue.Length - 1, 1));
            }

        }
    }

    private void OnEditorTextChanged(object sender, TextChangedEventArgs e)
    {
        Microsoft.Maui.Controls.Editor editor = sender as Microsoft.Maui.Controls.Editor;
        if (!string.IsNullOrEmpty(e.NewTextValue))
        {
            // Input over 100 characters, such as a paste reaching 105, is reverted to the old
            // text; that change fires the handler again, and the counter is updated on that pass.
            if (e.NewTextValue.Length > 100)
            {
                editor.Text = e.OldTextValue;
                return;
            }
            else
            {

                this.lbldesCount.Text = "(" + editor.Text.Length + " of 100)";
            }
        }
        else
        {
            this.lbldesCount.Text = "(" + 0 + " of 100)";
        }
    }

    private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // Checking shows the frame in the theme's colour and enables and focuses the entry;
        // unchecking greys it, disables it and resets HoneyHarvest to "0".
        if (e.Value == true)
        {
            honeyFrame.BackgroundColor = (Application.Current.RequestedTheme == AppTheme.Dark ? Colors.Black : Colors.White);
            frame.IsEnabled = true;
            frame.Focus();
            (this.BindingContext as InspectionPageViewModel).IsHoneyHarvest = true;
        }
        else
        {
            honeyFrame.BackgroundColor = Colors.LightGray;
            frame.IsEnabled = false;
            frame.Unfocus();
            (this.BindingContext as InspectionPageViewModel).IsHoneyHarvest = false;
            (this.BindingContext as InspectionPageViewModel).HoneyHarvest = "0";
        }
    }

    private void CheckBox_CheckedChanged_1(object sender, CheckedChangedEventArgs e)
    {
        // Same pattern for re-inspection: the Days entry follows the checkbox, and ReInspection
        // resets to "0" when unchecked.
        if (e.Value == true)
        {
            reinspectionFrame.BackgroundColor = (Application.Current.RequestedTheme == AppTheme.Dark ? Colors.Black : Colors.White);
            Days.IsEnabled = true;
            Days.Focus();
            (this.BindingContext as InspectionPageViewModel).IsReInspection = true;

        }
        else
        {
            reinspectionFrame.BackgroundColor = Colors.LightGray;
            Days.Unfocus();
            Days.IsEnabled = false;
            (this.BindingContext as InspectionPageViewModel).IsReInspection = false;
            (this.BindingContext as InspectionPageViewModel).ReInspection = "0";
        }
    }

    private async void HoneyHarvest_TextChanged(object sender, TextChangedEventArgs e)
    {
        try
        {
            EntryWithoutUnderLine entry = sender as EntryWithoutUnderLine;
            // Here the alert is awaited before the entry is cleared; any exception in the check is
            // written to the console.
            if (entry.Text.Contains(".") || entry.Text.Contains("-"))
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.Pleaseenternumericonly, null), true);
                (sender as EntryWithoutUnderLine).Text = "";
                return;


            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            // A back press closes all popups and returns true to keep the page; with none open,
            // normal back navigation runs.
            MopupService.Instance.PopAllAsync();
            return true;
        }
        return base.OnBackButtonPressed();
    }
    protected override void OnDisappearing()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            // Popups are closed when the page leaves, so none stay above the next page.
            MopupService.Instance.PopAllAsync();
        }
        base.OnDisappearing();
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {

    }
}
