/*
 * Shows a checkbox list of ItemModel entries and reports the ClassId of the first checkbox
 * changed. It then closes. The heading picks one of two localized strings depending on IsMessage.
 * Background taps do not close it.
 */
using Mopups.Services;
using System;
using System.Collections.ObjectModel;
using rentaLix.Model;

namespace rentaLix.Popup
{
    public partial class ListPopup : Mopups.Pages.PopupPage
    {
        System.Action<string> _action;
        public ListPopup(ObservableCollection<ItemModel> items, System.Action<string> action,bool IsMessage=false)
        {
            InitializeComponent();

            // A null ApearOn resource falls back to an empty heading rather than null.
            Heading.Text = IsMessage ? fentaTo.AppResource.AppResources.ApearOn??"" : fentaTo.AppResource.AppResources.coun;
            CountryList.ItemsSource = items;
            _action = action;
        }

        private async void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The checkbox's ClassId serves as the identifier returned to the caller.
            var checkbox = sender as CheckBox;
            var idvalue = checkbox.ClassId;
            // The handler runs on both checking and unchecking. Either one closes the popup and
            // reports the id.
            await MopupService.Instance.PopAsync();
            _action.Invoke(idvalue);
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await MopupService.Instance.PopAsync();
        }

        /// <summary>
        /// Returning false keeps the list open when the area outside it is tapped.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }

        /// <summary>
        /// Returning false reports the back press as not handled by this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
