/*
 * Exercises hornet reporting, the activity summary, the bystander web map, species ID and bee
 * inspector visits through TestApp. Results are checked against the server store and the app's
 * local database. xUnit builds a new instance for each test, so the constructor gives every test a
 * fixed LOCATION and Dispose clears it. Tap and Number find an element by its exact quoted label,
 * and Wait polls a condition. Report and Hives seed the store under its lock. Hornets and
 * Inspected take snapshots under that same lock.
 */
using System.Text.RegularExpressions;
using ApiServer;
using rentaLix.Model;
using rentaLix.ViewModels;
using Xunit;

namespace fentaTo.Tests;

/// <summary>Jobs 53-57: hornet reports, the bystander's activity summary and web map, species ID, the bee inspector's visit.</summary>
public class ReportingInspectorJobTests : IDisposable
{
    public ReportingInspectorJobTests() => Environment.SetEnvironmentVariable("LOCATION", "51.5,-0.12");

    public void Dispose() => Environment.SetEnvironmentVariable("LOCATION", null);

    /// <summary>Taps the element showing the text (the top popup's first).</summary>
    static string Tap(TestApp app, string text, int skip = 0) =>
        app.Do("tap " + Number(app, text, skip));

    /// <summary>
    /// Matches the label in quotes so that partial text does not match. skip picks a later match,
    /// and First throws if there are too few.
    /// </summary>
    static int Number(TestApp app, string text, int skip = 0) =>
        int.Parse(app.Screen().Split('\n').Where(l => l.Contains('"' + text + '"')).Skip(skip).First().Trim().Split(' ')[0]);

    static void Wait(Func<bool> done)
    {
        // Polls for up to 30 seconds, then asserts once more so a timeout fails the test.
        for (var end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(100)) { }
        Assert.True(done());
    }

    static Hornet[] Hornets(TestApp app)
    {
        lock (app.Store)
            return app.Store.Hornets.ToArray();
    }

    /// <summary>An observation as the app saves it, without its media.</summary>
    static Hornet Report(TestApp app, int userId, string notes, byte[] image = null, int minutesAgo = 0)
    {
        lock (app.Store)
        {
            // minutesAgo moves Date back, which sets the order in which the summary lists the
            // reports.
            var h = new Hornet { Id = app.Store.NewId(), UserId = userId, Lat = 51.5m, Lng = -0.12m, LocationOnly = true, Description = notes, Image = image, Date = DateTime.Now.AddMinutes(-minutesAgo) };
            app.Store.Hornets.Add(h);
            return h;
        }
    }

    /// <summary>A beekeeper's hives (user name/code) in one of the owner's apiaries.</summary>
    static void Hives(TestApp app, string owner, params string[] codes)
    {
        lock (app.Store)
        {
            var user = new User { Id = app.Store.NewId(), UserName = owner, FName = owner, LName = "Keeper", RoleID = 14, Mobile1 = "07700900456" };
            var apiary = new Apiary { Id = app.Store.NewId(), OwnerId = user.Id, Name = owner + "'s orchard", Lat = 51.5m, Lng = -0.12m };
            app.Store.Users.Add(user);
            app.Store.Apiaries.Add(apiary);
            foreach (var code in codes)
                app.Store.Hives.Add(new Hive { Id = app.Store.NewId(), OwnerId = user.Id, ApiaryId = apiary.Id, QrCodeData = owner + "/" + code, Colonies = 1 });
        }
    }

    static string[] Inspected(TestApp app)
    {
        lock (app.Store)
            return app.Store.Entries.Where(e => e.Kind == "Inspector inspection").Select(e => app.Store.Hives.Find(h => h.Id == e.HiveId).QrCodeData).ToArray();
    }

    static void OpenReporting(TestApp app)
    {
        // Opening Reporting shows a What3Words dialog first, which OK dismisses.
        Tap(app, "Reporting");
        app.Until("What3Words");
        Tap(app, "OK");
    }

    [Fact]
    public void HornetTrackWithPhotoVideoAndSoundIsSavedNotifiedAndItsMediaSentInTheBackground()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("BYSTANDER-2099"));
        OpenReporting(app);
        Tap(app, "Track");
        app.Until("What3Words");
        Tap(app, "OK");
        app.Do("tap " + Number(app, "Camera"));
        app.Do("tap " + (Number(app, "Camera") + 1));
        // The first Recording tap starts a recording shown as "Recording => 10", and the second
        // stops it.
        Assert.Contains("\"Recording => 10\"", Tap(app, "Recording"));
        Assert.DoesNotContain("Recording =>", Tap(app, "Recording"));
        Tap(app, "Save");
        app.Do("type Feedback Hornet at the hive entrance, flew north");
        // Send warns that audio and video upload in the background; BtnY confirms.
        Assert.Contains("\"AudioVideoploadingInBackground\"", Tap(app, "Send"));
        app.Do("tap BtnY");
        app.Until("page MapPage");

        // Waits for exactly one hornet whose video and audio have both arrived.
        Wait(() => Hornets(app) is [{ VideoDone: true, AudioDone: true }]);
        var h = Hornets(app)[0];
        Assert.Equal((user.Id, "Hornet at the hive entrance, flew north", false, "0", true), (h.UserId, h.Description, h.LocationOnly, h.CompassDegree, h.Notified));
        Assert.NotNull(h.Image);
        // The video arrives in chunks whose sizes add up to 16 bytes, and the audio in a single
        // chunk.
        Assert.Equal(16, h.Video.Sum(c => c.Length));
        Assert.Equal("#!AMR\n", System.Text.Encoding.ASCII.GetString(h.Audio.Single()));
    }

    [Fact]
    public void ReportingShowsThePositionInDegreesMinutesSecondsAndTheCompassSector()
    {
        // Overrides the constructor's position. HEADING is cleared in finally, and Dispose clears
        // LOCATION.
        Environment.SetEnvironmentVariable("LOCATION", "51.46,-0.5");
        Environment.SetEnvironmentVariable("HEADING", "90");
        try
        {
            using var app = new TestApp();
            app.SignIn("BYSTANDER-2099");
            OpenReporting(app);
            var screen = app.Until("90°");
            // 51.46° gives 51° plus 0.46×60 = 27.6', so 27' plus 0.6×60 = 36", north for a
            // positive value. -0.5 gives 0°30'0" west. A heading of 90 lands in sector E.
            Assert.Contains("51º27'36\" N", screen);
            Assert.Contains("0º30'0\" W", screen);
            Assert.Contains("Label \"E\"", screen);
        }
        finally { Environment.SetEnvironmentVariable("HEADING", null); }
    }

    [Fact]
    public void WithoutAPositionTheReportIsNotSaved()
    {
        // With no position, Save must show the prompt and store nothing.
        Environment.SetEnvironmentVariable("LOCATION", null);
        using var app = new TestApp();
        app.SignIn("BYSTANDER-2099");
        Tap(app, "Reporting");
        Assert.Contains("\"Please_Select_Track_Location\"", Tap(app, "Save"));
        Assert.Empty(Hornets(app));
    }

    [Fact]
    public void QueuedClipsGoInChunksOfAMegabyteAndAClipTheServerRefusesStaysQueued()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("BYSTANDER-2099"));
        var earlier = Report(app, user.Id, "Earlier report");
        var local = new rentaLix.AppDatabase.AppDatabase();
        // Hornet 9999 is not in the store, so this clip should be refused and stay queued.
        local.SaveTrackingVideo(new TrackingMediaVideo { HornetTrackingID = 9999, CaptureMedia = new byte[10], CaptureMediaExtension = "mp4" }).Wait();
        // 1,500,000 bytes is more than one chunk, so the audio has to be split.
        local.SaveTrackingAudio(new TrackingMediaAudio { HornetTrackingID = earlier.Id, CaptureMedia = new byte[1_500_000], CaptureMediaExtension = "wav" }).Wait();

        OpenReporting(app);
        Tap(app, "Save");
        Tap(app, "Send");
        // Waits until the audio queue is empty, meaning the earlier report's clip was accepted.
        Wait(() => local.GetTrackingAudio().Result.Count == 0);

        Assert.True(earlier.AudioDone);
        // 1,500,000 bytes go as 1,048,570 and then the remaining 451,430.
        Assert.Equal([1048570, 1_500_000 - 1048570], earlier.Audio.Select(c => c.Length));
        Assert.Equal(9999, local.GetTrackingVideo().Result.Single().HornetTrackingID);
    }

    [Fact]
    public void ActivitySummaryListsTheReportsWithTheirPictureAndPlace()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("BYSTANDER-2099"));
        var pictured = Report(app, user.Id, "With a picture", [1, 2, 3]);
        // Five minutes older, so it is listed after the pictured report.
        Report(app, user.Id, "Without a picture", minutesAgo: 5);

        Tap(app, "ActivitySummary");
        var screen = app.Until("Without a picture");
        Assert.Matches("(?s)\"With a picture\".*\"Image\".*\"Without a picture\"", screen);
        Assert.Single(Regex.Matches(screen, "\"Image\""));
        // The second line of the picture page's dump ends with the image address for the pictured
        // report's id.
        Assert.EndsWith($"/beewatch/api/hornet/HornetImage?id={pictured.Id}", Tap(app, "Image").Split('\n')[1]);
        app.Do("back");
        // skip 1 picks the second ViewLocation, which belongs to the report without a picture. The
        // map's view model must carry that report's notes.
        Tap(app, "ViewLocation", 1);
        app.Until("page MapPage");
        Assert.Equal("Without a picture", ((MapPageViewModel)app.Page.BindingContext).activityModel.Notes);
    }

    [Fact]
    public void ActivitySummaryScrolledToItsEndAppendsTheNextTwenty()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("BYSTANDER-2099"));
        // Report i is i minutes old, so Report 0 is newest and comes first.
        for (var i = 0; i < 25; i++)
            Report(app, user.Id, "Report " + i, minutesAgo: i);

        Tap(app, "ActivitySummary");
        // The first load holds 20 reports, Report 0 through Report 19.
        Assert.Equal(20, Regex.Matches(app.Until("Report 19"), "\"Report \\d+\"").Count);
        app.Do("scroll ItemList");
        var shown = Regex.Matches(app.Until("Report 24"), "\"Report (\\d+)\"").Select(m => int.Parse(m.Groups[1].Value));
        // After scrolling, all 25 reports are shown, in order 0 to 24.
        Assert.Equal(Enumerable.Range(0, 25), shown);
    }

    [Fact]
    public void BystanderWebMapOpensWithTheUserTheSessionAndThePosition()
    {
        using var app = new TestApp();
        var name = app.SignIn("BYSTANDER-2099");
        var user = app.Store.ByName(name);

        var url = Regex.Match(Tap(app, "Map"), "WebView (\\S+)").Groups[1].Value;
        // The fragment holds the user id, a token, the user name and the position. The token must
        // map back to the same user in the store.
        var parts = Regex.Match(url, $"#/hornetpathapp/{user.Id}/(\\w+)/{name}/51.5/-0.12$");
        Assert.True(parts.Success, url);
        Assert.Equal(user.Id, app.Store.Tokens[parts.Groups[1].Value].UserId);
    }

    [Fact]
    public void SpeciesIdShowsTheHornetCardWithItsBrowserLinkAndTheHornetVideoWithABackButton()
    {
        using var app = new TestApp();
        app.SignIn("BYSTANDER-2099");
        app.Do("menu");
        Assert.StartsWith("popup ImagePopup", Tap(app, "Asian_hornet"));
        // The browser opening is only printed to Console, so output is captured briefly and
        // restored in finally.
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Tap(app, "Report as invasive"); }
        finally { Console.SetOut(console); }
        Assert.Contains("browser opens https://www.discoverwildlife.com/animal-facts/facts-about-uk-invasive-species", printed.ToString());
        app.Do("tap 1");

        var screen = Tap(app, "Asian_European_Hornet");
        Assert.Contains("page WebViewPage \"Asian_European_Hornet\"", screen);
        Assert.Contains("WebView https://uat.hornetportal.example/beewatch/#/home/speciciesvideo", screen);
        Tap(app, "Back");
        app.Until("page HomePage");
    }

    [Fact]
    public void InspectorScansAHiveSeesTheOwnerAndSavesPicturesForItAndTheOwnersNextHive()
    {
        using var app = new TestApp();
        Hives(app, "paula", "H1", "H2");
        app.SignIn("INSPECTOR-2099");
        app.Do("menu");
        Tap(app, "Inspection");
        var owner = app.Do("scan paula/H1");
        // A scan shows the owner's name, apiary, hive code and mobile before the inspection
        // starts.
        Assert.Matches("(?s)page BeeInspectorInspectionPage.*\"paula Keeper\".*\"paula's orchard\".*\"H1\".*\"07700900456\"", owner);
        Tap(app, "Continuewithinspection");
        Assert.Contains("page BeeInspectorInspectionDetailPage \"(Hive H1)\"", app.Do("scan paula/H1"));
        Tap(app, "Camera");
        // SaveAndNext saves the current hive and opens the scanner popup for the next one.
        Assert.StartsWith("popup ScannerPage", Tap(app, "SaveAndNext"));
        Assert.Contains("page BeeInspectorInspectionDetailPage \"(Hive H2)\"", app.Do("scan paula/H2"));
        // skip 1 picks the second Camera element on the H2 detail page.
        Tap(app, "Camera", 1);
        Tap(app, "SaveAndFinish");
        app.Until("page AdministratorPage");
        // One inspector entry is stored per hive, in the order they were saved.
        Assert.Equal(["paula/H1", "paula/H2"], Inspected(app));
    }

    [Fact]
    public void InspectionRefusesAnUnknownHiveASaveWithoutPicturesAndAnotherOwnersHiveNext()
    {
        using var app = new TestApp();
        Hives(app, "paula", "H1");
        Hives(app, "quinn", "Q1");
        app.SignIn("INSPECTOR-2099");
        app.Do("menu");
        Tap(app, "Inspection");
        // An unknown QR is refused both before and after Continuewithinspection.
        Assert.Contains("\"This hive is not in a registered apiary.\"", app.Do("scan nobody/X"));
        Tap(app, "OK");
        app.Do("scan paula/H1");
        Tap(app, "Continuewithinspection");
        Assert.Contains("\"This hive is not in a registered apiary.\"", app.Do("scan nobody/X"));
        Tap(app, "OK");
        app.Do("scan paula/H1");
        // Finishing without a picture is refused.
        Assert.Contains("\"atleastoneimage\"", Tap(app, "SaveAndFinish"));
        Tap(app, "OK");
        Tap(app, "Camera");
        Tap(app, "SaveAndNext");
        // After SaveAndNext, a hive of another owner is refused. The visit ends on HelpPage with
        // only H1 saved.
        Assert.Contains("\"Pleasescanagain\"", app.Do("scan quinn/Q1"));
        Tap(app, "OK");
        app.Until("page HelpPage");
        Assert.Equal(["paula/H1"], Inspected(app));
    }
}
