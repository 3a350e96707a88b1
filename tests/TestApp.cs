// Test helper: the ApiServer in this process on a free 127.0.0.1 port, and the app started as the
// host starts it, on a fresh data folder; a test gives it host commands and reads the screen.
using ApiServer;
using Host;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fentaTo.Tests;

public sealed class TestApp : IDisposable
{
    readonly string data = Directory.CreateTempSubdirectory("fentaTo-").FullName;

    public WebApplication Server { get; } = ApiServer.Server.Start(["--urls", "http://127.0.0.1:0"]);
    public Store Store => Server.Services.GetRequiredService<Store>();
    public Phone Phone { get; }

    public TestApp()
    {
        Environment.SetEnvironmentVariable("BASE_URL", ApiServer.Server.BaseUrl(Server));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        Stubs.Phone.NetworkOn = true;
        Android.App.Instrumentation.RunOnMainSync(() => MopupService.Instance.PopAllAsync());
        Phone = Phone.Start();
    }

    /// <summary>A host command; the screen after it, or the line that says why it could not be done.</summary>
    public string Do(string command) => Phone.Do(command);

    public string Screen() => Phone.Screen();

    public Page Page => Phone.Page;

    public void Dispose()
    {
        Server.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(data, true);
    }
}
