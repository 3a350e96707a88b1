// Replacement for the Prism.Maui package: navigation by registered page name and path.
// Each page's view model gets an INavigationService bound to that page. A path's names are placed
// one after another: a leading "/" makes the first the window's new root; after a FlyoutPage the
// next becomes its Detail and the flyout closes; after a NavigationPage, or a page inside one, the
// next is pushed onto it; otherwise the next is pushed modally. Relative to a page inside a
// FlyoutPage's Detail, a NavigationPage replaces that Detail. Pages that leave the window are
// destroyed, and their navigation services navigate no more.
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace Prism.Navigation;

/// <summary>
/// Only the count, the indexer and Add are declared here; Prism's INavigationParameters also offers
/// members such as ContainsKey, TryGetValue and GetValue.
/// </summary>
public interface INavigationParameters
{
    int Count { get; }

    object this[string key] { get; }

    void Add(string key, object value);
}

/// <summary>A missing key reads as null.</summary>
public class NavigationParameters : Dictionary<string, object>, INavigationParameters
{
    /// <summary>
    /// This stub's parameters are a dictionary, so adding a key that is already present throws.
    /// Prism keeps parameters as a list of entries, so a repeated key is added again there and
    /// every value can be read back.
    /// </summary>
    public new object this[string key] => TryGetValue(key, out var value) ? value : null;
}

public interface INavigationResult
{
    bool Success { get; }

    Exception Exception { get; }
}

public record NavigationResult(bool Success, Exception Exception) : INavigationResult;

public interface INavigationService
{
    Task<INavigationResult> NavigateAsync(string name);

    Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);

    Task<INavigationResult> GoBackAsync();
}

public static class INavigationServiceExtensions
{
    public static Task<INavigationResult> NavigateAsync(this INavigationService navigationService, string name, params (string Key, object Value)[] parameters)
    {
        var navigationParameters = new NavigationParameters();
        foreach (var (key, value) in parameters)
            navigationParameters.Add(key, value);
        return navigationService.NavigateAsync(name, navigationParameters);
    }
}

public interface IInitialize
{
    void Initialize(INavigationParameters parameters);
}

public interface INavigatedAware
{
    void OnNavigatedFrom(INavigationParameters parameters);

    void OnNavigatedTo(INavigationParameters parameters);
}

public interface INavigationAware : INavigatedAware
{
}

public interface IDestructible
{
    void Destroy();
}

/// <summary>What the navigation services of one window share; one navigation runs at a time.</summary>
internal sealed class Navigator(IServiceProvider services, IReadOnlyDictionary<string, (Type View, Type ViewModel)> pages, Window window)
{
    public IServiceProvider Services { get; } = services;
    public IReadOnlyDictionary<string, (Type View, Type ViewModel)> Pages { get; } = pages;
    public Window Window { get; } = window;
    public ConditionalWeakTable<Page, object> ViewModels { get; } = new();
    public SemaphoreSlim Gate { get; } = new(1, 1);
}

internal sealed class PageNavigationService(Navigator navigator, Page page) : INavigationService
{
    private Window Window => navigator.Window;

    public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, new NavigationParameters());

    public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters) => Run(parameters, async created =>
    {
        var types = name.Split('/', StringSplitOptions.RemoveEmptyEntries)
            .Select(n => navigator.Pages.TryGetValue(n, out var type) ? type : throw new KeyNotFoundException($"No page is registered for navigation as '{n}'."))
            .ToList();
        Func<Page, Task> place = name.StartsWith('/')
            ? p => { Window.Page = p; return Task.CompletedTask; }
            : p => p is NavigationPage && page is { Parent: NavigationPage { Parent: FlyoutPage flyout } } ? Into(flyout)(p) : Into(page)(p);
        // A FlyoutPage or NavigationPage is placed only once what follows is in it.
        var containers = new Stack<(Func<Page, Task> Place, Page Page)>();
        foreach (var (view, viewModel) in types)
        {
            var next = Create(view, viewModel, parameters);
            created.Add(next);
            if (next is FlyoutPage or NavigationPage)
                containers.Push((place, next));
            else
                await place(next);
            place = Into(next);
        }
        while (containers.TryPop(out var container))
            await container.Place(container.Page);
    });

    public Task<INavigationResult> GoBackAsync() => Run(new NavigationParameters(), created =>
        page?.Parent is NavigationPage { Navigation.NavigationStack.Count: > 1 } stack ? stack.PopAsync(false)
        : Window.Navigation.ModalStack.Count > 0 ? Window.Navigation.PopModalAsync(false)
        : throw new InvalidOperationException("There is no page to go back to."));

    private async Task<INavigationResult> Run(INavigationParameters parameters, Func<List<Page>, Task> change)
    {
        await navigator.Gate.WaitAsync();
        try
        {
            var from = Visible();
            var before = All();
            if (page != null && !before.Contains(page))
                return new NavigationResult(false, new InvalidOperationException("This page has left the window; it navigates no more."));
            var created = new List<Page>();
            await change(created);
            Call<INavigatedAware>(from, a => a.OnNavigatedFrom(parameters));
            foreach (var gone in before.Except(All()))
                Call<IDestructible>(gone, d => d.Destroy());
            foreach (var to in created.Count > 0 ? created : [Visible()])
                Call<INavigatedAware>(to, a => a.OnNavigatedTo(parameters));
            return new NavigationResult(true, null);
        }
        catch (Exception e)
        {
            return new NavigationResult(false, e is TargetInvocationException { InnerException: { } inner } ? inner : e);
        }
        finally
        {
            navigator.Gate.Release();
        }
    }

    /// <summary>The page, its view model created through the container with this page's own navigation service, then Initialize.</summary>
    private Page Create(Type view, Type viewModel, INavigationParameters parameters)
    {
        var page = (Page)Activator.CreateInstance(view);
        if (viewModel != null)
        {
            var constructor = viewModel.GetConstructors().MaxBy(c => c.GetParameters().Length);
            var model = constructor.Invoke(constructor.GetParameters()
                .Select(p => p.ParameterType == typeof(INavigationService) ? new PageNavigationService(navigator, page) : navigator.Services.GetRequiredService(p.ParameterType))
                .ToArray());
            navigator.ViewModels.Add(page, model);
            page.BindingContext = model;
        }
        Call<IInitialize>(page, i => i.Initialize(parameters));
        return page;
    }

    /// <summary>
    /// Every push here runs with animation off, whereas Prism animates page changes by default
    /// unless the navigation asks otherwise.
    /// </summary>
    private Func<Page, Task> Into(Page target) => target switch
    {
        FlyoutPage flyout => p => { flyout.Detail = p; flyout.IsPresented = false; return Task.CompletedTask; },
        NavigationPage stack => p => stack.PushAsync(p, false),
        { Parent: NavigationPage stack } => p => stack.PushAsync(p, false),
        _ => p => Window.Navigation.PushModalAsync(p, false),
    };

    private Page Visible() => Top(Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page);

    private static Page Top(Page page) => page switch
    {
        FlyoutPage flyout => Top(flyout.Detail),
        NavigationPage stack => Top(stack.CurrentPage),
        _ => page,
    };

    private List<Page> All() => Tree(Window.Page).Concat(Window.Navigation.ModalStack.SelectMany(Tree)).ToList();

    private static IEnumerable<Page> Tree(Page page) => page switch
    {
        null => [],
        FlyoutPage flyout => [flyout, .. Tree(flyout.Detail)],
        NavigationPage stack => [stack, .. stack.Navigation.NavigationStack.SelectMany(Tree)],
        _ => [page],
    };

    private void Call<T>(Page target, Action<T> action)
    {
        if (target != null && navigator.ViewModels.TryGetValue(target, out var model) && model is T aware)
            action(aware);
        if (target is T awarePage)
            action(awarePage);
    }
}
