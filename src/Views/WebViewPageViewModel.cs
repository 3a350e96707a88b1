/*
 * View model behind the web view page. It holds the address and title passed in by navigation.
 * Initialize reads the "url" and "Title" parameters, and IsBackButton is turned on only when the
 * title equals the localized Asian_European_Hornet text. BackArroewCommand resets navigation to
 * the home page.
 */
using fentaTo.AppResource;
using rentaLix.ViewModels;
using Prism.Commands;
using Prism.Navigation;

namespace rentaLix.Views
{
    public class WebViewPageViewModel : ViewModelBase
    {
        private string _UrlSource;

        private bool _IsBackButton;

        public WebViewPageViewModel(INavigationService navigationService) : base(navigationService)
        {

        }

        public string UrlSource
        {
            get { return _UrlSource; }
            set { SetProperty(ref _UrlSource, value); }
        }

        public bool IsBackButton
        {
            get { return _IsBackButton; }
            set { SetProperty(ref _IsBackButton, value); }
        }
        public DelegateCommand BackArroewCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The leading slash makes this an absolute Prism navigation, which replaces
                    // the whole stack with DashBoardPage, NavigationPage and HomePage.
                    await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HomePage");
                });
            }
        }

        public override void Initialize(INavigationParameters parameters)
        {
            // With no parameters, UrlSource and Title keep their previous values. The "as string"
            // casts give null for any value that is not a string.
            if (parameters.Count != 0)
            {
                UrlSource = parameters["url"] as string;
                Title = parameters["Title"] as string;

                if (Title == AppResources.Asian_European_Hornet)
                {
                    IsBackButton = true;
                }
            }
        }
    }
}
