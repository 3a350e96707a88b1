// Replacement for the Prism.Maui package: the registrations (IContainerRegistry), PrismAppBuilder
// and MauiAppBuilder.UsePrism.
//
// Window contract: UsePrism registers in builder.Services the MAUI IWindowCreator that
// Application.CreateWindow consults when the app sets no MainPage and overrides no CreateWindow.
// The phone asks for the window with
//     var app = mauiApp.Services.GetRequiredService<IApplication>();   // the App
//     var window = (Window)app.CreateWindow(new ActivationState(new MauiContext(mauiApp.Services)));
// (IApplication.CreateWindow with a non-null activation state whose Context.Services are the
// built MauiApp's services). The window opens on the path given to CreateWindow(path), its view
// models created from the same services.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Prism.Ioc;
using Prism.Navigation;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page;

        IContainerRegistry RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page;

        IContainerRegistry Register<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
    }
}

namespace Prism
{
    /// <summary>Pages register under their class name unless a name is given.</summary>
    public class PrismAppBuilder(IServiceCollection services) : IContainerRegistry
    {
        private readonly Dictionary<string, (Type View, Type ViewModel)> pages = new();

        public PrismAppBuilder RegisterTypes(Action<IContainerRegistry> registerTypes)
        {
            registerTypes(this);
            return this;
        }

        public PrismAppBuilder CreateWindow(string name)
        {
            services.AddSingleton<IWindowCreator>(provider => new PrismWindowCreator(provider, pages, name));
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            pages[name ?? typeof(TView).Name] = (typeof(TView), null);
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page
        {
            pages[name ?? typeof(TView).Name] = (typeof(TView), typeof(TViewModel));
            return this;
        }

        public IContainerRegistry Register<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            services.AddTransient<TFrom, TTo>();
            return this;
        }
    }

    public static class PrismAppBuilderExtensions
    {
        public static MauiAppBuilder UsePrism(this MauiAppBuilder builder, Action<PrismAppBuilder> configure)
        {
            configure(new PrismAppBuilder(builder.Services));
            return builder;
        }
    }

    internal sealed class PrismWindowCreator(IServiceProvider services, IReadOnlyDictionary<string, (Type View, Type ViewModel)> pages, string name) : IWindowCreator
    {
        public Window CreateWindow(Application app, IActivationState activationState)
        {
            var window = new Window();
            var result = new PageNavigationService(new Navigator(services, pages, window), null).NavigateAsync(name).GetAwaiter().GetResult();
            return result.Success ? window : throw result.Exception;
        }
    }
}
