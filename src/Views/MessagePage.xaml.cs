/*
 * Shows inbox or sent messages page by page. On each appearance the page takes its view model from
 * the binding context and clears the list selection. Scrolling to the last loaded item requests
 * the next page.
 */
using rentaLix.ViewModels;
using fentaTo.AppResource;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Views
{

    public partial class MessagePage : ContentPage
    {

        public MessagePage()
        {
            InitializeComponent();
        }
        public MessagePageViewModel ViewModel { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // ViewModel stays null if the binding context is another type; the scroll handler then
            // does nothing.
            ViewModel = BindingContext as MessagePageViewModel;
            if (list.SelectedItem != null) list.SelectedItem = null;
        }

        private void list_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            try
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // A null ViewModel makes this comparison false. For example, with Count 9,
                    // reaching index 9 sets Count to 18 and advances PageIndex.
                    if (e.LastVisibleItemIndex == ViewModel?.Count)
                    {
                        ViewModel.Count = ViewModel.Count + 9;
                        ViewModel.PageIndex++;
                        // Any other CurrentType loads nothing, though Count and PageIndex have
                        // already advanced.
                        if (ViewModel.CurrentType == AppResources.Inbox)
                        {
                            await ViewModel.LoadData((int)MessageType.INBOX);
                        }
                        else if (ViewModel.CurrentType == AppResources.Sent)
                        {
                            await ViewModel.LoadData((int)MessageType.SENT);
                        }
                    }
                });
            }
            catch (Exception ex)
            {

            }
        }
    }
}
