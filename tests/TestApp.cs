// Test helper: the ApiServer in this process on a free 127.0.0.1 port, and the app started as the
// host starts it, on a fresh data folder; a test gives it host commands and reads the screen.
using ApiServer;
using CommunityToolkit.Mvvm.Messaging;
using Host;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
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
    public Phone Phone { get; private set; }

    public TestApp()
    {
        Environment.SetEnvironmentVariable("BASE_URL", ApiServer.Server.BaseUrl(Server));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        Stubs.Phone.NetworkOn = true;
        Android.App.Instrumentation.RunOnMainSync(() => MopupService.Instance.PopAllAsync());
        // The view models of earlier tests' apps in this process hear none of this app's messages.
        WeakReferenceMessenger.Default.Reset();
        Phone = Phone.Start();
    }

    /// <summary>A host command; the screen after it, or the line that says why it could not be done.</summary>
    public string Do(string command) => Phone.Do(command);

    public string Screen() => Phone.Screen();

    public Page Page => Phone.Page;

    /// <summary>The screen once it shows the text (it fails after 30 s without).</summary>
    public string Until(string text)
    {
        var screen = Screen();
        for (var end = DateTime.Now.AddSeconds(30); !screen.Contains(text) && DateTime.Now < end; Thread.Sleep(100))
            screen = Screen();
        Assert.Contains(text, screen);
        return screen;
    }

    /// <summary>The backend out of reach or back, while the phone still says it is online: each call fails as a lost connection's does.</summary>
    public void Backend(bool reachable) =>
        Environment.SetEnvironmentVariable("BASE_URL", reachable ? ApiServer.Server.BaseUrl(Server) : "http://127.0.0.1:9/beewatch/");

    /// <summary>The app closed and started again on the same install, with the network on or off.</summary>
    public void Restart(bool network = true)
    {
        Stubs.Phone.NetworkOn = network;
        Android.App.Instrumentation.RunOnMainSync(() => MopupService.Instance.PopAllAsync());
        WeakReferenceMessenger.Default.Reset();
        Phone = Phone.Start();
    }

    /// <summary>
    /// A new user of the access code (e.g. "PRO-2099"), registered through the ApiServer's calls; the issued password
    /// is changed to the one given (with none, it stays as issued, still to be changed). Returns the user name.
    /// </summary>
    public string Register(string accessCode, string password = "Hive2099x")
    {
        using var http = new HttpClient { BaseAddress = new Uri(ApiServer.Server.BaseUrl(Server)) };
        JsonNode Call(string path, object body)
        {
            var answer = JsonNode.Parse(http.PostAsJsonAsync("api/" + path, body).Result.Content.ReadAsStringAsync().Result);
            Assert.True((int)answer["ErrorCode"] == 0, (string)answer["ErrorMessage"]);
            return answer["Data"];
        }
        var role = Store.AccessCodes.Find(a => a.Code == accessCode).RoleID;
        var user = (string)Call("Account/Update_UserDetails", new { AccessCode = accessCode, RoleID = role, FName = "Test", LName = "User", Email = "test@example.org", ZipCode = "AB1 2CD" })["Username"];
        if (password != null)
            Call("common/UpdateUserPassword", new { UserName = user, OldPassword = Store.ByName(user).Password, NewPassword = password });
        return user;
    }

    /// <summary>
    /// A new user of the access code (see Register), signed in through the LoginPage as a user does. It ends on the
    /// role's start page (HomePage, AdministratorPage or SwarmPage) with the two-step prompt put off and the menu
    /// closed. Returns the user name.
    /// </summary>
    public string SignIn(string accessCode, string password = "Hive2099x")
    {
        var user = Register(accessCode, password);
        Until("page LoginPage");
        Do("type 1 " + user);
        Do("type 2 " + password);
        Do("tap 6");
        var role = Store.ByName(user).RoleID;
        var screen = Until("page ContentPage \"Menu\"");
        if (screen.Contains("popup ConfirmPopupWithCheckBox"))
            Do("tap BtnN");
        Do("back");
        Until("page " + (role == 20 ? "AdministratorPage" : role == 40 ? "SwarmPage" : "HomePage"));
        return user;
    }

    public void Dispose()
    {
        Server.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(data, true);
    }
}
