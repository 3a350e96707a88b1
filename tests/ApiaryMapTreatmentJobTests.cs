// Jobs 37-45: apiaries on the map and in the list, creating and deleting them, an apiary's hives and
// to-dos, the to-do list, the maps by role with the pesticide traffic light, and spray treatments.
using ApiServer;
using System.Globalization;
using Microsoft.Maui.Graphics;
using rentaLix.Model;
using rentaLix.ViewModels;
using Xunit;

namespace fentaTo.Tests;

/// <summary>
/// Each test drives a TestApp with text commands such as "tap", "type" and "network off", reads the
/// screen back as text, and seeds or checks the app's Store directly. The class implements
/// IDisposable so that the LOCATION variable, which some tests set, is cleared after every test.
/// </summary>
public class ApiaryMapTreatmentJobTests : IDisposable
{
    /// <summary>
    /// Clears LOCATION so a position set by one test does not carry into the next; xUnit creates
    /// and disposes a fresh instance for each test.
    /// </summary>
    public void Dispose() => Environment.SetEnvironmentVariable("LOCATION", null);

    /// <summary>The number the screen gives the first line with the text.</summary>
    static string N(string screen, string text) => screen.Split('\n').First(l => l.Contains(text)).Trim().Split(' ')[0];

    /// <summary>
    /// Polls the screen every 100 ms for up to 30 seconds until the text disappears, then asserts
    /// that it is gone and returns that screen; if the text is already absent it returns at once.
    /// </summary>
    static string Gone(TestApp app, string text)
    {
        var screen = app.Screen();
        // The loop ends on whichever comes first, the text vanishing or the deadline; on timeout
        // the assert below fails against the last screen read.
        for (var end = DateTime.Now.AddSeconds(30); screen.Contains(text) && DateTime.Now < end; Thread.Sleep(100))
            screen = app.Screen();
        Assert.DoesNotContain(text, screen);
        return screen;
    }

    static Apiary AddApiary(TestApp app, string user, string name, params string[] hives)
    {
        // Seeds under the Store lock, as every test here does when it changes the Store, so the
        // apiary and its hives are added as one step for other lock holders.
        lock (app.Store)
        {
            var owner = app.Store.ByName(user);
            // Every seeded apiary sits at 51.5,-0.12, which the pin assertion "at 51.5,-0.12"
            // relies on.
            var apiary = new Apiary { Id = app.Store.NewId(), OwnerId = owner.Id, Name = name, Lat = 51.5m, Lng = -0.12m };
            app.Store.Apiaries.Add(apiary);
            foreach (var number in hives)
                app.Store.Hives.Add(new Hive { Id = app.Store.NewId(), OwnerId = owner.Id, ApiaryId = apiary.Id, QrCodeData = user + "/" + number, Colonies = 1, Sup = 2 });
            return apiary;
        }
    }

    static ToDo AddToDo(TestApp app, string user, string hive, string text, int days)
    {
        lock (app.Store)
        {
            // Due is today plus days, so a to-do seeded with 1 day falls due before one seeded
            // with 5, which the to-do list order check uses.
            var todo = new ToDo { Id = app.Store.NewId(), HiveId = app.Store.FindHive(user + "/" + hive, null).Id, Text = text, Due = DateTime.Today.AddDays(days) };
            app.Store.ToDos.Add(todo);
            return todo;
        }
    }

    static Spray AddSpray(TestApp app, string user, int pesticide, int days, int time, decimal hectares)
    {
        lock (app.Store)
        {
            // Every seeded spray sits at 51.51,-0.11, and Date is today plus days; the map tests
            // assert on both.
            var spray = new Spray { Id = app.Store.NewId(), OwnerId = app.Store.ByName(user).Id, PesticideId = pesticide, Date = DateTime.Today.AddDays(days), Time = time, Hectares = hectares, Lat = 51.51m, Lng = -0.11m };
            app.Store.Sprays.Add(spray);
            return spray;
        }
    }

    /// <summary>
    /// Seeds one apiary with two hives and one with none; the map must show one pin per apiary with
    /// its hive count, and tapping a pin must open that apiary.
    /// </summary>
    [Fact]
    public void ApiariesShowAsPinsAndInTheListAndAPinOpensItsApiary()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        AddApiary(app, user, "Home Field", "0001", "0002");
        AddApiary(app, user, "Orchard");

        app.Do("tap 2");
        // Waits for the second pin, since the pins and list load after the tap and are not on the
        // first screen returned.
        var screen = app.Until("pin 1 \"Apiary : Orchard\" \"0 hives\"");

        Assert.Contains("pin 0 \"Apiary : Home Field\" \"2 hives\" at 51.5,-0.12", screen);
        Assert.Contains("Label \"Orchard\"", screen);
        // N takes the control number at the start of the pin line, so tapping that number taps the
        // pin itself.
        app.Do("tap " + N(screen, "pin 0"));
        app.Until("page ApiaryDetailsPage \"Home Field\"");
    }

    [Fact]
    public void CreateApiaryAsksForANameAndSavesItAtMyPosition()
    {
        // LOCATION gives the app's position as "lat,lng" and is set before the app is created; the
        // saved apiary must carry these coordinates.
        Environment.SetEnvironmentVariable("LOCATION", "51.52,-0.13");
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        app.Do("tap 2");
        var screen = app.Until("Button \"CreateApiary\"");

        screen = app.Do("tap " + N(screen, "CreateApiary\""));
        // Confirming with no name typed must show the name error and save nothing; the Single call
        // below also proves nothing was saved then.
        screen = app.Do("tap " + N(screen, "Button \"Confirm\""));
        Assert.Contains("ErrorLabel Label \"PleaseEnterApiaryName\"", screen);
        app.Do("type ApiaryName North Meadow");
        app.Do("tap " + N(app.Screen(), "Button \"Confirm\""));

        app.Until("Label \"North Meadow\"");
        var apiary = app.Store.Apiaries.Single();
        Assert.Equal(("North Meadow", 51.52m, -0.13m, app.Store.ByName(user).Id), (apiary.Name, apiary.Lat, apiary.Lng, apiary.OwnerId));
    }

    [Fact]
    public async Task CreateApiaryOfflineKeepsItOnThePhoneForTheUpload()
    {
        Environment.SetEnvironmentVariable("LOCATION", "51.52,-0.13");
        using var app = new TestApp();
        app.SignIn("PRO-2099");
        app.Do("tap 2");
        var screen = app.Until("Button \"CreateApiary\"");
        // The network goes off only after the apiary screen has loaded, so the page is present but
        // the save cannot reach the server.
        app.Do("network off");

        app.Do("tap " + N(screen, "CreateApiary\""));
        app.Do("type ApiaryName Far Field");
        app.Do("tap " + N(app.Screen(), "Button \"Confirm\""));

        app.Until("Message Label \"SavedSuccessfullyLocalDatabase\"");
        // The server Store stays empty; the apiary is kept in the phone's database instead, with
        // an index row of type "New Apiary" for the later upload.
        Assert.Empty(app.Store.Apiaries);
        var saved = await rentaLix.App.Database.Table<BeeKeeperModel>().FirstAsync(a => a.ApiaryName == "Far Field");
        Assert.Equal((51.52m, -0.13m), (saved.lat, saved.lng));
        var index = await rentaLix.App.Database.Table<LocalDBIndexModel>().FirstAsync(i => i.UniqueID == saved.UniqueID);
        Assert.Equal("New Apiary", index.Type);
    }

    [Fact]
    public void TappingAnEmptyApiaryDeletesItOnceConfirmed()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        AddApiary(app, user, "Home Field", "0001");
        AddApiary(app, user, "Orchard");
        app.Do("tap 2");
        var screen = app.Until("Label \"Orchard\"");

        // Orchard has no hives, so tapping its label offers to delete it and "tap Yes" confirms.
        app.Do("tap " + N(screen, "Label \"Orchard\""));
        app.Do("tap Yes");

        Gone(app, "Orchard");
        // Only the empty apiary goes; Home Field keeps its hive and stays.
        Assert.Equal("Home Field", app.Store.Apiaries.Single().Name);
    }

    [Fact]
    public void DeleteRefusedByTheServerShowsItsMessageAndKeepsTheApiary()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var orchard = AddApiary(app, user, "Orchard");
        app.Do("tap 2");
        var screen = app.Until("Label \"Orchard\"");
        // The hive is added after the list has loaded, so the screen still shows Orchard as empty
        // and offers deletion while the server sees a hive and refuses.
        lock (app.Store)
            app.Store.Hives.Add(new Hive { Id = app.Store.NewId(), OwnerId = orchard.OwnerId, ApiaryId = orchard.Id, QrCodeData = user + "/0009" });

        app.Do("tap " + N(screen, "Label \"Orchard\""));
        app.Do("tap Yes");

        // The server's refusal text must appear as the message, and the Store must still hold the
        // apiary.
        app.Until("Message Label \"Only an empty apiary of yours can be deleted.\"");
        Assert.Single(app.Store.Apiaries);
    }

    [Fact]
    public void ApiaryDetailsListTheHivesAndCloseAReInspectionToDo()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        AddApiary(app, user, "Home Field", "0001", "0002");
        var todo = AddToDo(app, user, "0001", "Look for queen cells", 3);
        app.Do("tap 2");
        // Until waits for the list before N reads the label's number; tapping Home Field opens its
        // details.
        app.Do("tap " + N(app.Until("Label \"Home Field\""), "Label \"Home Field\""));
        var screen = app.Until("Label \"Look for queen cells\"");
        Assert.Contains("Label \"0002\"", screen);

        // Hive 0002 has no to-do, so tapping it must open no popup; hive 0001 has the to-do, so
        // tapping it opens a confirm popup and Yes closes the to-do.
        screen = app.Do("tap " + N(screen, "Label \"0002\""));
        Assert.DoesNotContain("popup", screen);
        screen = app.Do("tap " + N(screen, "Label \"0001\""));
        Assert.StartsWith("popup NewConfirmPopup", screen);
        app.Do("tap Yes");

        Gone(app, "Look for queen cells");
        Assert.True(todo.Done);
        app.Do("back");
        screen = app.Until("Label \"Home Field\"");
        // After app.Backend(false), reopening the details is expected to show a "Connection
        // refused" message on the details page.
        app.Backend(false);
        app.Do("tap " + N(screen, "Label \"Home Field\""));
        Assert.Contains("Message Label \"Connection refused", app.Until("page ApiaryDetailsPage"));
    }

    [Fact]
    public void ToDoListShowsTheOpenToDosAndOfflineTheOnesSavedAtSignIn()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        AddApiary(app, user, "Home Field", "0001", "0002");
        AddToDo(app, user, "0001", "Add a super", 5);
        AddToDo(app, user, "0002", "Feed syrup", 1);
        // Marked done right after it is added, so the open list must leave it out.
        AddToDo(app, user, "0002", "Old note", 2).Done = true;

        app.Do("tap 3");
        var screen = app.Until("Label \"Add a super\"");
        // Feed syrup is due in 1 day and Add a super in 5, so the list is expected soonest first.
        Assert.True(screen.IndexOf("Feed syrup") < screen.IndexOf("Add a super"));
        Assert.DoesNotContain("Old note", screen);

        // Logs out and signs in again through the login page, so the to-dos are saved on the phone
        // at sign-in; the offline list below must come from that copy.
        app.Do("menu");
        app.Do("tap " + N(app.Screen(), "Label \"Logout\""));
        app.Do("tap Yes");
        app.Until("page LoginPage");
        app.Do("type 1 " + user);
        app.Do("type 2 Hive2099x");
        app.Do("tap 6");
        // Sign-in may show a checkbox popup; BtnN dismisses it only when it appears.
        if (app.Until("page ContentPage \"Menu\"").Contains("popup ConfirmPopupWithCheckBox"))
            app.Do("tap BtnN");
        app.Do("back");
        // With the network off, tab 3 must still list the to-dos saved at sign-in.
        app.Do("network off");
        app.Do("tap 3");
        screen = app.Until("Label \"Add a super\"");
        Assert.Contains("Label \"Feed syrup\"", screen);
    }

    [Fact]
    public void TreaterMapShowsMyTreatmentsAndATreatmentsTrafficLightLeadsToItsSubstances()
    {
        using var app = new TestApp();
        var user = app.SignIn("TREATER-2099");
        // One spray with pesticide 103, due in two days, time 4 and 3 hectares.
        var spray = AddSpray(app, user, 103, 2, 4, 3m);

        app.Do("tap 2");
        var screen = app.Until("pin 0 \"Tebuconazole and lambda-cyhalothrin mix\"");
        // The pin's label joins the time name (time 4 shows as Night), the date formatted
        // dd-MMM-yy and the hectares followed by "ha".
        Assert.Contains($"\"Night {spray.Date:dd-MMM-yy} / 3ha\"", screen);
        app.Do("tap " + N(screen, "pin 0"));
        screen = app.Until("Label \"Bumblebee\"");
        Assert.StartsWith("page TrafficLightPage \"Tebuconazole and lambda-cyhalothrin mix\"", screen);
        // The colours are read from the page's view model, not the screen, and compared as hex
        // strings of the MAUI Colors.
        var lights = ((TrafficLightPageViewModel)app.Page.BindingContext).Items.ToDictionary(i => i.Text, i => i.Color);
        Assert.Equal(Colors.Red.ToHex(), lights["Honeybees"]);
        Assert.Equal(Colors.Yellow.ToHex(), lights["HumanHealth"]);

        screen = app.Do("tap " + N(screen, "Label \"Honeybees\""));
        screen = app.Until("popup PesticideListPopup");
        Assert.Contains("Label \"Lambda-cyhalothrin\"", screen);
        // In the screen text the popup comes before the page, so only the part before "page
        // TrafficLightPage" is checked; Tebuconazole is in the page title but must not be among
        // the Honeybees substances.
        Assert.DoesNotContain("Tebuconazole\"", screen.Split("page TrafficLightPage")[0]);
        // The app reports opening a browser by printing a line, so Console output is captured;
        // finally restores the writer even if the tap throws.
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try
        {
            app.Do("tap " + N(screen, "Frame"));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("browser opens https://sitem.herts.ac.uk/aeru/ppdb/en/atoz.htm", printed.ToString());
    }

    [Fact]
    public void BeekeeperMapShowsMyApiaries()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        AddApiary(app, user, "Home Field", "0001");

        // Tile 4 opens the beekeeper's map page, which must show the apiary with its hive count.
        app.Do("tap 4");

        var screen = app.Until("pin 0 \"Apiary : Home Field\" \"1 hives\"");
        Assert.StartsWith("page MapPage", screen);
    }

    [Fact]
    public void BystanderMapIsOneWebMapFromTheHomeTileAndFromTheMenu()
    {
        // LOCATION supplies the two coordinates that end the web map address.
        Environment.SetEnvironmentVariable("LOCATION", "51.52,-0.13");
        using var app = new TestApp();
        var user = app.SignIn("BYSTANDER-2099");

        app.Do("tap 1");
        var home = app.Until("page WebViewPage").Split('\n').First(l => l.Contains("WebView http"));
        app.Do("menu");
        app.Do("tap " + N(app.Screen(), "Label \"Map\""));
        var menu = app.Until("page WebViewPage").Split('\n').First(l => l.Contains("WebView http"));

        Assert.Contains($"https://uat.hornetportal.example/beewatch/#/hornetpathapp/{app.Store.ByName(user).Id}/", home);
        Assert.EndsWith($"/{user}/51.52/-0.13", home);
        // The home tile and the menu entry must open exactly the same address, built from the
        // user's Id, name and position.
        Assert.Equal(home, menu);
    }

    [Fact]
    public void BystanderMapsOfAReportAndOfASprayNoticeShowTheirPinsInADecimalCommaCulture()
    {
        using var app = new TestApp();
        // SignIn returns the user name, and ByName gives the user whose Id the report and the mail
        // refer to.
        var user = app.Store.ByName(app.SignIn("BYSTANDER-2099"));
        var spray = AddSpray(app, user.UserName, 101, 1, 2, 3m);
        lock (app.Store)
        {
            app.Store.Hornets.Add(new Hornet { Id = app.Store.NewId(), UserId = user.Id, Lat = 51.52m, Lng = -0.13m, LocationOnly = true, Date = DateTime.Now });
            // The mail's PrimaryID holds the spray's Id, and opening the message's location later
            // must show that spray's pin.
            app.Store.Mails.Add(new Mail { Id = app.Store.NewId(), ToId = user.Id, Title = "Spray near you", Date = DateTime.Now, TypeID = 4, PrimaryID = spray.Id });
        }
        var culture = CultureInfo.DefaultThreadCurrentCulture;
        // Sets a German culture, which writes decimals with a comma, as the default for threads
        // with no culture of their own; the pins must still appear at 51.52,-0.13 and 51.51,-0.11,
        // and finally restores the old default for later tests.
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
        try
        {
            app.Do("tap " + N(app.Screen(), "Label \"ActivitySummary\""));
            app.Do("tap " + N(app.Until("Button \"ViewLocation\""), "Button \"ViewLocation\""));
            // The report's pin must sit at the hornet's stored position.
            Assert.Contains("pin 0 at 51.52,-0.13", app.Until("page MapPage"));
            app.Do("back");
            app.Do("back");
            app.Do("menu");
            app.Do("tap " + N(app.Screen(), "Label \"Message\""));
            app.Do("tap " + N(app.Until("\"Spray near you\""), "\"Spray near you\""));
            app.Do("tap " + N(app.Screen(), "ViewLocation"));
            // The spray of pesticide 101 must appear as Deltamethrin 25 EC at the position
            // AddSpray always uses.
            app.Until("pin 0 \"Deltamethrin 25 EC\" at 51.51,-0.11");
        }
        finally
        {
            CultureInfo.DefaultThreadCurrentCulture = culture;
        }
    }

    [Fact]
    public void TreatmentListShowsMyTreatmentsTwentyAtATimeUntilScrolledToTheEnd()
    {
        using var app = new TestApp();
        var user = app.SignIn("TREATER-2099");
        // 21 sprays, alternating pesticides 101 and 102 over days 0 to 20; the extra spray of
        // owner 999 must not be shown.
        for (var day = 0; day < 21; day++)
            AddSpray(app, user, 101 + day % 2, day, 1, 2m);
        lock (app.Store)
            app.Store.Sprays.Add(new Spray { Id = app.Store.NewId(), OwnerId = 999, PesticideId = 103, Date = DateTime.Today, Time = 1 });

        app.Do("tap 1");

        var screen = app.Until("Label \"Glyphosate 360 SL\"");
        Assert.Contains("Label \"Deltamethrin 25 EC\"", screen);
        Assert.DoesNotContain("Tebuconazole", screen);
        // The map shows all 21 pins, pin 0 to pin 20, while the list shows only items 0 to 19;
        // scrolling must load item 20.
        Assert.Contains("pin 20 ", screen);
        Assert.Contains(" item 19", screen);
        Assert.DoesNotContain(" item 20", screen);
        app.Do("scroll list");
        app.Until(" item 20");
    }

    [Fact]
    public void RecordATreatmentWithItsPesticideHectaresDayTimeAndDraggedPin()
    {
        using var app = new TestApp();
        var user = app.SignIn("TREATER-2099");
        app.Do("tap 1");
        app.Do("tap " + N(app.Until("Button \"AddTreatment\""), "Button \"AddTreatment\""));
        app.Until("Glyphosate 360 SL");

        // "pick 2 1" chooses the second entry of picker 2, saved as pesticide 102; "type 4" sets
        // the hectares; Afternoon is saved as time 2 and Tomorrow as today plus one day.
        app.Do("pick 2 1");
        app.Do("type 4 4.5");
        app.Do("tap Afternoon");
        app.Do("tap Tomorrow");
        var screen = app.Do("tap " + N(app.Screen(), "Button \"Continue\""));
        // Dragging the Location pin sets the coordinates that are saved.
        app.Do("drag " + N(screen, "pin 0 \"Location\"") + " 51.505,-0.115");
        app.Do("tap " + N(app.Screen(), "Button \"Save\""));

        app.Until("Label \"Glyphosate 360 SL\"");
        var spray = app.Store.Sprays.Single();
        Assert.Equal((102, 4.5m, 2, DateTime.Today.AddDays(1), 51.505m, -0.115m, app.Store.ByName(user).Id),
            (spray.PesticideId, spray.Hectares, spray.Time, spray.Date, spray.Lat, spray.Lng, spray.OwnerId));
    }

    [Fact]
    public void ContinueAsksForTheTypeThenTheTimeThenTheDayThenANumericAreaAndThePinCanTakeMyPosition()
    {
        Environment.SetEnvironmentVariable("LOCATION", "51.52,-0.13");
        using var app = new TestApp();
        app.SignIn("TREATER-2099");
        app.Do("tap 1");
        app.Do("tap " + N(app.Until("Button \"AddTreatment\""), "Button \"AddTreatment\""));
        app.Until("Glyphosate 360 SL");

        // Taps Continue, asserts that the given alert is shown and dismisses it with OK; the order
        // of the calls below checks the order of the checks: type, time, day, then area.
        string Continue(string alert)
        {
            var screen = app.Do("tap " + N(app.Screen(), "Button \"Continue\""));
            Assert.Contains($"Message Label \"{alert}\"", screen);
            return app.Do("tap " + N(screen, "Button \"OK\""));
        }
        Continue("PleaseSelectTreatmentType");
        app.Do("pick 2 0");
        Continue("PleaseSelectTreatmentTime");
        app.Do("tap Night");
        Continue("PleaseSelectTreatmentDate");
        app.Do("tap Today");
        // A non-numeric area must be refused before the map popup opens.
        app.Do("type 4 four");
        Continue("Pleaseenternumericonly");
        app.Do("type 4 4.5");
        var screen = app.Do("tap " + N(app.Screen(), "Button \"Continue\""));
        Assert.StartsWith("popup TreatmentMapPopup", screen);
        // UseCurrentLocation must move the Location pin to the LOCATION position.
        Assert.Contains("pin 0 \"Location\" at 51.52,-0.13", app.Do("tap " + N(screen, "UseCurrentLocation")));
    }

    [Fact]
    public void DeleteATreatmentOnceConfirmed()
    {
        using var app = new TestApp();
        var user = app.SignIn("TREATER-2099");
        AddSpray(app, user, 101, 1, 1, 12.5m);
        var kept = AddSpray(app, user, 102, 4, 2, 4m);
        app.Do("tap 1");
        var screen = app.Until("Label \"Deltamethrin 25 EC\"");

        var lines = screen.Split('\n');
        // Takes the first Delete button after the Deltamethrin label, so that row's button is
        // tapped and not another's; this relies on each row's button following its label in the
        // screen text.
        var delete = lines.Skip(Array.FindIndex(lines, l => l.Contains("Label \"Deltamethrin 25 EC\""))).First(l => l.Contains("Button \"Delete\"")).Trim().Split(' ')[0];
        app.Do("tap " + delete);
        app.Do("tap Yes");

        Gone(app, "Deltamethrin 25 EC");
        // Only the second spray must remain in the Store.
        Assert.Equal(kept, app.Store.Sprays.Single());
    }
}
