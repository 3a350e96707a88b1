// Replacement for the Mopups package: popup pages kept on a stack over the current page.
namespace Mopups.Pages
{
    public class PopupPage : ContentPage
    {
        // True lets a tap on the background close the popup; the popups that must stay return false.
        protected virtual bool OnBackgroundClicked() => true;

        // The phone's back button closes the popup unless it overrides this.
        protected override bool OnBackButtonPressed()
        {
            _ = Services.MopupService.Instance.PopAsync();
            return true;
        }
    }
}

namespace Mopups.Interfaces
{
    public interface IPopupNavigation
    {
        IReadOnlyList<Pages.PopupPage> PopupStack { get; }
        Task PushAsync(Pages.PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
    }
}

namespace Mopups.Services
{
    public class MopupService : Interfaces.IPopupNavigation
    {
        public static Interfaces.IPopupNavigation Instance { get; } = new MopupService();

        readonly List<Pages.PopupPage> stack = new();

        public IReadOnlyList<Pages.PopupPage> PopupStack => stack;

        // A popup hangs under the current window's page, so it shares that page's window and navigation.
        public Task PushAsync(Pages.PopupPage page, bool animate = true)
        {
            var window = Application.Current?.Windows.FirstOrDefault();
            page.Parent = window?.Page ?? (Element)window ?? Application.Current;
            stack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        // The popup on top when asked closes after the caller has gone on, as while its closing animates;
        // popping it again meanwhile does nothing more. Popping with no popup open does nothing.
        public async Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
                return;
            var page = stack[^1];
            await Task.Yield();
            if (stack.Remove(page))
            {
                page.SendDisappearing();
                page.Parent = null;
            }
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
                await PopAsync(animate);
        }
    }
}

namespace Mopups.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder ConfigureMopups(this MauiAppBuilder builder) => builder;
    }
}
