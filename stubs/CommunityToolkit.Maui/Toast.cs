// Replacement for the CommunityToolkit.Maui package: toasts and the builder extensions.
// A toast shows as one line on standard output, which the text host shows as the screen.
namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration { Short }

    public interface IAlert
    {
        Task Show(CancellationToken token = default);
    }

    public interface IToast : IAlert { }
}

namespace CommunityToolkit.Maui.Alerts
{
    public class Toast : Core.IToast
    {
        string text;

        public static Core.IToast Make(string text, Core.ToastDuration duration = Core.ToastDuration.Short, double textSize = 14) => new Toast { text = text };

        public Task Show(CancellationToken token = default)
        {
            Console.WriteLine("Toast: " + text);
            return Task.CompletedTask;
        }
    }
}

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
        public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder) => builder;
    }
}
