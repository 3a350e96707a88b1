/*
 * Drives a colony loss form. A checkbox switches the re-inspection day entry between a greyed,
 * disabled state and an enabled, focused one, and sets IsReInspection on the view model to match.
 * The day entry keeps a single digit. A back press or leaving the page closes open Mopups popups
 * first.
 */
#region Using directives

using fentaTo;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;
using AppResource = fentaTo.AppResource;

#endregion

namespace rentaLix.Views
{
    public partial class ColonyLossPage : ContentPage
    {
        private ColonyLossPageViewModel viewModel;

        public ColonyLossPage()
        {
            InitializeComponent();
            // Starts greyed, in the same colours that the unchecked branch of
            // DayCheck_CheckedChanged sets.
            ReInspectionFrame.BackgroundColor = Colors.LightGray;
            DayEntry.BackgroundColor = Colors.LightGray;
            // The handlers below read BindingContext again instead of using this field.
            viewModel=BindingContext as ColonyLossPageViewModel;
            
        }

        /// <summary>
        /// Keeps IsChecked at the new value; setting the value it already has fires no further change.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            (sender as RadioButton).IsChecked = e.Value;

        }
        private void DayCheck_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (e.Value)
            {
                // When checked, the backgrounds follow RequestedTheme, black in Dark and white
                // otherwise, and the entry is enabled and focused for typing.
                DayEntry.BackgroundColor=Application.Current.RequestedTheme==AppTheme.Dark? Colors.Black : Colors.White;
                ReInspectionFrame.BackgroundColor = Application.Current.RequestedTheme == AppTheme.Dark ? Colors.Black : Colors.White;
                DayEntry.IsEnabled = true;
                DayEntry.Focus();
                (BindingContext as ColonyLossPageViewModel).IsReInspection = true;
            }
            else
            {
                DayEntry.BackgroundColor = Colors.LightGray;
                ReInspectionFrame.BackgroundColor = Colors.LightGray;
                DayEntry.IsEnabled = false;
                DayEntry.Unfocus();
                // Clearing the text on uncheck means a day typed earlier is not kept once
                // re-inspection is turned off.
                DayEntry.Text=string.Empty;
                (BindingContext as ColonyLossPageViewModel).IsReInspection = false;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Return if there is a popup pushed
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
                // Consumes the back press, so only the popups close.
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
        protected override void OnDisappearing()
        {
            if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
            {
                Mopups.Services.MopupService.Instance.PopAllAsync();
            }
            base.OnDisappearing();
        }

        async void EntryWithoutUnderLine_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                // A dot or minus clears the field and shows a numeric-only alert, so decimals and
                // negatives are refused.
                if (e.NewTextValue.Contains(".") || e.NewTextValue.Contains("-"))
                {
                    (sender as EntryWithoutUnderLine).Text = "";
                    await Mopups.Services.MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Failed, AppResource.AppResources.Pleaseenternumericonly));
                }
                else
                {
                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        (sender as Entry).Text = e.NewTextValue.Substring(e.NewTextValue.Length - 1, 1);
                    }
                }
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
        }
    }
}
