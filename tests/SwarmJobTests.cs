/*
 * Tests of the swarm features that drive a TestApp through text commands (tap, type, scroll, back,
 * menu) and check both the returned screen text and the objects in app.Store. The static helpers
 * seed users, swarms and alert mails straight into the store under its lock, then navigate by
 * tapping whatever screen line carries a quoted label. The tests read the swarm status codes 1, 2,
 * 3 and 4 from the store after reporting, adopting, marking not collected, collecting and
 * re-notifying. Said captures console output so that dialer and maps actions can be checked.
 */
using ApiServer;
using Xunit;

namespace fentaTo.Tests;

/// <summary>Jobs 46-52: swarm alerts, adoption, collection, offers to requesters, other swarms and swarm requests.</summary>
public class SwarmJobTests
{
    /// <summary>Taps the element whose text is exactly the given text.</summary>
    static string Tap(TestApp app, string text)
    {
        // First throws if no screen line contains the quoted text, and it takes the earliest
        // match, so with several Delete buttons the top row's button is the one tapped.
        var line = app.Screen().Split('\n').First(l => l.Contains($"\"{text}\""));
        // The first space-separated token of the matching line is the element handle that the tap
        // command expects.
        return app.Do("tap " + line.Trim().Split(' ')[0]);
    }

    /// <summary>
    /// Returns the screen straight after tapping the tile, so callers that need the next page still
    /// wait for it with Until.
    /// </summary>
    static string OpenSwarms(TestApp app, string code, string tile)
    {
        app.SignIn(code);
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, tile);
        return app.Screen();
    }

    static User AddUser(TestApp app, string name, string mobile, bool collector = false, decimal? lat = null, decimal? lng = null)
    {
        // Store changes in this class are always made under the store's lock.
        lock (app.Store)
        {
            // UserName is the lower-cased name, so a user added as "Colin" has the user name
            // "colin".
            var u = new User { Id = app.Store.NewId(), RoleID = 14, UserName = name.ToLower(), FName = name, Mobile1 = mobile, SwarmCollector = collector, IsPasswordChanged = true };
            app.Store.Users.Add(u);
            // An apiary is added only when a latitude is given, and its position is what Job50
            // uses to rank requesters by distance.
            if (lat != null)
                app.Store.Apiaries.Add(new Apiary { Id = app.Store.NewId(), OwnerId = u.Id, Name = name, Lat = lat, Lng = lng });
            return u;
        }
    }

    /// <summary>A reported swarm, with its alert in the inbox of the collector named (the signed-in user when null).</summary>
    static Swarm AddSwarm(TestApp app, string zip, int status = 1, int? collectorId = null, string to = "testuser", decimal lat = 0, decimal lng = 0)
    {
        lock (app.Store)
        {
            // The landowner and notifier contact details are fixed, so tests can look for them on
            // the collection page.
            var s = new Swarm
            {
                Id = app.Store.NewId(), Status = status, CollectorID = collectorId, ZipCode = zip, Name = "Lee Landowner", Telphone = "07700900100",
                PName = "Nina Notifier", PTelephone = "07700900200", Lat = lat, Lng = lng, Date = DateTime.Now
            };
            app.Store.Swarms.Add(s);
            // The alert mail links to the swarm through PrimaryID, and each mail's date is pushed
            // later by the number of mails already stored, so mails added in a row are a minute
            // apart (the 22nd of 22 alerts is 21 minutes after the first) and sort newest first.
            app.Store.Mails.Add(new Mail
            {
                Id = app.Store.NewId(), ToId = app.Store.ByName(to).Id, TypeID = 3, PrimaryID = s.Id, Title = "Swarm alert " + zip,
                Body = "A swarm was reported at " + zip, Date = DateTime.Now.AddMinutes(app.Store.Mails.Count)
            });
            return s;
        }
    }

    /// <summary>
    /// UserId is the signed-in collector's id, compared here against CollectorID, mail recipients
    /// and request owners.
    /// </summary>
    static int UserId(TestApp app) => app.Store.ByName("testuser").Id;

    [Fact]
    public void Job46_SwarmAlertFromAPostcodeReachesEveryCollector()
    {
        using var app = new TestApp();
        // Colin is a second collector, so the alert must reach more than the sender.
        var other = AddUser(app, "Colin", "07700900300", collector: true);
        OpenSwarms(app, "COLLECTOR-2099", "SendSwarmAlert");
        app.Do("type 1 Lena Land");
        app.Do("type 4 07700900001");
        // The postcode is typed in lower case and is expected back as "N1 9GU", while PName is
        // taken from the signed-in user rather than from the form.
        app.Do("type 5 n1 9gu");
        Tap(app, "Notify");

        app.Until("page SwarmPage");
        var s = Assert.Single(app.Store.Swarms);
        Assert.Equal(("N1 9GU", "Lena Land", "Test User", "07700900001"), (s.ZipCode, s.Name, s.PName, s.PTelephone));
        // Both sides are ordered, so the order in which the mails were inserted does not affect
        // the comparison.
        Assert.Equal(new[] { UserId(app), other.Id }.Order(), app.Store.Mails.Where(m => m.PrimaryID == s.Id).Select(m => m.ToId).Order());
    }

    [Fact]
    public void SwarmAlertFlagsBlankAndBadFieldsAndFromThePositionNeedsAPhotoThenTestsOnlyTheSender()
    {
        // These variables supply the position and postcode that UseCurrentLocation fills in, and
        // the finally block clears them again for later tests.
        Environment.SetEnvironmentVariable("LOCATION", "51.5,-0.12");
        Environment.SetEnvironmentVariable("POSTCODE", "SW1A 2AA");
        try
        {
            using var app = new TestApp();
            AddUser(app, "Colin", "07700900300", collector: true);
            OpenSwarms(app, "COLLECTOR-2099", "SendSwarmAlert");
            // Leaving this field blank and tapping Notify makes all three required-field messages
            // show together.
            app.Do("type 3 ");
            var screen = Tap(app, "Notify");
            Assert.Contains("Please_enter_Notifire_Name", screen);
            Assert.Contains("Please_enter_Notifire_Telephone", screen);
            Assert.Contains("Please_enter_Post_Code", screen);
            // The typed postcode comes back upper-cased with its hyphen kept, and that format is
            // flagged as invalid.
            Assert.Contains("\"SW1A-1AA\"", app.Do("type 7 sw1a-1aa"));
            Assert.Contains("PleaseEnterValidPostCode", app.Screen());

            app.Do("type 3 Carol");
            app.Do("type 5 07700900001");
            Tap(app, "UseCurrentLocation");
            // Once the current location is used, the postcode field holds the POSTCODE value and
            // is disabled.
            app.Until("\"SW1A 2AA\" (disabled)");
            // A report made from the position needs a photo, and at this point the field errors
            // must be gone.
            screen = Tap(app, "Notify");
            Assert.Contains("PleaseprovideImage", screen);
            Assert.DoesNotContain("Please_enter", screen);
            Tap(app, "OK");
            Tap(app, "TakePicture");
            // TestNotify must send only to the sender, so exactly one mail exists even though
            // Colin is a collector.
            Tap(app, "TestNotify");

            app.Until("page SwarmPage");
            var s = Assert.Single(app.Store.Swarms);
            // Lat and Lng are the two parts of LOCATION, and exactly one image was taken.
            Assert.Equal(("SW1A 2AA", 51.5m, -0.12m, 1), (s.ZipCode, s.Lat, s.Lng, s.Images.Count));
            Assert.Equal(UserId(app), Assert.Single(app.Store.Mails).ToId);
        }
        finally
        {
            // Setting the variables to null removes them.
            Environment.SetEnvironmentVariable("LOCATION", null);
            Environment.SetEnvironmentVariable("POSTCODE", null);
        }
    }

    // A collector with 22 swarm alerts, on the list of received alerts once its first page shows.
    static string OpenTheListOf22Alerts(TestApp app)
    {
        app.SignIn("COLLECTOR-2099");
        // With one-minute steps, Z22 is the newest alert and heads the list.
        for (var i = 1; i <= 22; i++)
            AddSwarm(app, $"Z{i} 1AA");
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, "AlertsReceived");
        // Z3 is the last row of the first page (Z22 down to Z3, twenty rows), so waiting for it
        // means the first page has fully shown.
        return app.Until("Swarm alert Z3 1AA");
    }

    [Fact]
    public void Job47_AlertListPagesOnScrollAndDeletes()
    {
        using var app = new TestApp();
        var screen = OpenTheListOf22Alerts(app);
        // Z2 and Z1 belong to the second page, which has not loaded yet.
        Assert.DoesNotContain("Swarm alert Z2 1AA", screen);
        Assert.Contains("\"A swarm was reported at Z22 1AA\"", screen);
        app.Do("scroll list");
        screen = app.Until("Swarm alert Z1 1AA");
        // After the scroll, all 22 alerts are listed, with each row shown on a line containing "
        // item ".
        Assert.Equal(22, screen.Split('\n').Count(l => l.Contains(" item ")));

        // This taps the top row's Delete, Z22, and the deletion only flags the mail as DeletedByTo
        // rather than removing it.
        Tap(app, "Delete");
        Assert.DoesNotContain("Swarm alert Z22 1AA", app.Screen());
        Assert.True(app.Store.Mails.Single(m => m.Title == "Swarm alert Z22 1AA").DeletedByTo);
    }

    [Fact]
    public void AlertListWithTheBackendLostKeepsTheRowRetriesThePageAndTheDetailOpensNoLocation()
    {
        using var app = new TestApp();
        OpenTheListOf22Alerts(app);

        // With the backend down, the page load fails with a popup, and a delete keeps its row and
        // flags nothing.
        app.Backend(false);
        app.Do("scroll list");
        app.Until("popup AlertPop_Up");
        Tap(app, "OK");
        Tap(app, "Delete");
        Assert.Contains("Swarm alert Z22 1AA", app.Until("popup AlertPop_Up"));
        Tap(app, "OK");
        Assert.DoesNotContain(app.Store.Mails, m => m.DeletedByTo);
        // Scrolling again after the backend is back retries the second page.
        app.Backend(true);
        app.Do("scroll list");
        app.Until("Swarm alert Z1 1AA");

        app.Backend(false);
        // Opening an alert while the backend is down still reaches the details page, but with no
        // position known ViewLocation prints no maps line.
        Tap(app, "Swarm alert Z22 1AA");
        app.Until("popup AlertPop_Up");
        Tap(app, "OK");
        Assert.DoesNotContain("maps app", Said(() => Tap(app, "ViewLocation")));
        Assert.StartsWith("page SwarmAlertDetailsPage", app.Screen());
    }

    [Fact]
    public void Job48_AdoptingASwarmMakesTheCollectorItsHolder()
    {
        using var app = new TestApp();
        app.SignIn("COLLECTOR-2099");
        // The swarm's position is given, so ViewLocation can print it.
        var s = AddSwarm(app, "N1 9GU", lat: 51.5m, lng: -0.12m);
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, "AlertsReceived");
        app.Until("Swarm alert N1 9GU");
        Tap(app, "Swarm alert N1 9GU");
        app.Until("page SwarmAlertDetailsPage");
        Assert.Contains("maps app opens 51.5,-0.12", Said(() => Tap(app, "ViewLocation")));
        Tap(app, "Adoptthisswarm");
        app.Do("tap Yes");

        app.Until("page SwarmPage");
        // Adopting sets status 2 with the signed-in user as collector and marks the only alert
        // mail as read.
        Assert.Equal((2, UserId(app)), (s.Status, s.CollectorID));
        Assert.True(app.Store.Mails.Single().IsRead);
    }

    [Fact]
    public async Task SwarmDetailsShowTheSentPictureFromTheServer()
    {
        using var app = new TestApp();
        app.SignIn("COLLECTOR-2099");
        var s = AddSwarm(app, "N1 9GU");
        // The image id is added under the lock, and then its bytes are stored under that id.
        lock (app.Store)
            s.Images.Add(app.Store.NewId());
        app.Store.Images[s.Images[0]] = [0xFF, 0xD8, 1, 2, 3];
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, "AlertsReceived");
        app.Until("Swarm alert N1 9GU");
        Tap(app, "Swarm alert N1 9GU");

        // The picture line's third token onward is the address, and the split into at most three
        // parts keeps any spaces inside it.
        var address = app.Until("swarmnotipicture_").Split('\n').First(l => l.Contains("swarmnotipicture_")).Trim().Split(' ', 3)[2];
        Assert.StartsWith(ApiServer.Server.BaseUrl(app.Server), address);
        // Fetching the address must return exactly the stored bytes.
        Assert.Equal(app.Store.Images[s.Images[0]], await new HttpClient().GetByteArrayAsync(address));
    }

    [Fact]
    public void AlertTapSaysWhyASwarmCannotBeOpened()
    {
        using var app = new TestApp();
        app.SignIn("COLLECTOR-2099");
        var colin = AddUser(app, "Colin", "07700900300", collector: true);
        AddSwarm(app, "E1 1AA", status: 4, collectorId: colin.Id);
        AddSwarm(app, "E2 1AA", status: 2, collectorId: colin.Id);
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, "AlertsReceived");
        app.Until("Swarm alert E2 1AA");

        // Status 4 gives the already-collected message.
        Assert.Contains("Thisswarmhasalreadybeencollected", Tap(app, "Swarm alert E1 1AA"));
        Tap(app, "OK");
        // Status 2 held by another collector gives the someone-else message.
        Assert.Contains("Sorrysomeoneelsehasalready", Tap(app, "Swarm alert E2 1AA"));
        Tap(app, "OK");
        // Once the user holds a status-2 swarm, tapping the collected swarm E1 gives the
        // start-another-callout message instead, and going back and reopening the list reloads it.
        AddSwarm(app, "E3 1AA", status: 2, collectorId: UserId(app));
        app.Do("back");
        Tap(app, "AlertsReceived");
        app.Until("Swarm alert E3 1AA");
        Assert.Contains("startanotherCallout", Tap(app, "Swarm alert E1 1AA"));
    }

    [Fact]
    public void Job49_CurrentCollectionShowsTheContactsAndRecordsNotCollected()
    {
        using var app = new TestApp();
        app.SignIn("COLLECTOR-2099");
        var s = AddSwarm(app, "N1 9GU", status: 2, collectorId: UserId(app));
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, "CurrentCollection");

        // The landowner's phone is a button, and tapping the notifier's number prints a dialer
        // line.
        var screen = app.Until("page CollectionResultPage \"CurrentCollection\"");
        Assert.Contains("\"Lee Landowner\"", screen);
        Assert.Contains("Button \"07700900100\"", screen);
        Assert.Contains("\"Nina Notifier\"", screen);
        Assert.Contains("dialer opens 07700900200", Said(() => Tap(app, "07700900200")));
        Tap(app, "Swarmnotcollected");
        app.Do("tap Yes");
        app.Until("popup DescriptionPopup");
        app.Do("type Feedback Gone before I arrived");
        Tap(app, "Send");

        app.Until("page SwarmPage");
        // Not collected sets status 3 and stores the feedback as Description.
        Assert.Equal((3, "Gone before I arrived"), (s.Status, s.Description));
    }

    [Fact]
    public void CollectionPageWithoutAJobShowsNoResultsAndReNotifyHandsTheSwarmBack()
    {
        using var app = new TestApp();
        app.SignIn("COLLECTOR-2099");
        var colin = AddUser(app, "Colin", "07700900300", collector: true);
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, "CollectionResult");
        // With no swarm held, the results page shows Noresultsfound.
        Assert.Contains("Noresultsfound", app.Until("page CollectionResultPage \"CollectionResult\""));
        app.Do("back");

        // This alert mail goes only to testuser, so a mail to Colin can only come from the
        // re-notify.
        var s = AddSwarm(app, "N1 9GU", status: 2, collectorId: UserId(app));
        Tap(app, "CurrentCollection");
        app.Until("Renotifyswarm");
        Tap(app, "Renotifyswarm");
        app.Do("tap BtnN");

        app.Until("page SwarmPage");
        // Re-notifying returns the swarm to status 1 with no collector and sends the alert again
        // to the other collectors.
        Assert.Equal((1, null), (s.Status, s.CollectorID));
        Assert.Contains(app.Store.Mails, m => m.PrimaryID == s.Id && m.ToId == colin.Id);
    }

    [Fact]
    public void Job50_CollectedSwarmIsOfferedToTheNearestRequesterFirst()
    {
        using var app = new TestApp();
        app.SignIn("COLLECTOR-2099");
        var s = AddSwarm(app, "SW1A 2AA", status: 2, collectorId: UserId(app), lat: 51.5m, lng: -0.12m);
        // Sam, at 51.51,-0.1, is much nearer the swarm at 51.5,-0.12 than Rita at 52.2,0.12, so
        // Sam's request is offered first.
        var requests = new[] { AddUser(app, "Rita", "07700900003", lat: 52.2m, lng: 0.12m), AddUser(app, "Sam", "07700900004", lat: 51.51m, lng: -0.1m) }
            .Select(u => new SwarmCollectionRequest { Id = app.Store.NewId(), UserId = u.Id, Date = DateTime.Now }).ToList();
        lock (app.Store)
            app.Store.SwarmRequests.AddRange(requests);
        Tap(app, "Swarms");
        app.Until("page SwarmPage");
        Tap(app, "CurrentCollection");
        app.Until("Swarmcollected");
        Tap(app, "Swarmcollected");
        app.Do("tap Yes");
        app.Until("popup DescriptionPopup");
        Tap(app, "Send");

        var screen = app.Until("popup SwarmRequestInAreaPopup");
        Assert.Contains("Message Label \"Sam\"", screen);
        Assert.Contains("MobileNo Label \"07700900004\"", screen);
        app.Do("tap BtnY");
        app.Until("Message Label \"Rita\"");
        app.Do("tap BtnN");

        // The popups must be gone once the swarm page shows.
        Assert.DoesNotContain("popup", app.Until("page SwarmPage"));
        Assert.Equal(4, s.Status);
        // The expected values follow the order of the requests list, Rita then Sam, so Rita's
        // request records this swarm and Sam's stays unset.
        Assert.Equal(new int?[] { s.Id, null }, requests.Select(r => r.SatisfiedBy));
    }

    [Fact]
    public void Job51_OtherSwarmIsReportedWithBothPostcodes()
    {
        using var app = new TestApp();
        OpenSwarms(app, "COLLECTOR-2099", "OtherSwarmsCollected");
        app.Until("page OtherSwarm");
        app.Do("type 2 Dan Driver");
        app.Do("type 3 07700900123");
        app.Do("type 4 N1 9GU");
        app.Do("type 6 E1 6AN");
        app.Do("type 8 Moved to the out-apiary");
        Tap(app, "TakePicture");
        Tap(app, "Save");

        app.Until("page SwarmPage");
        // The report is stored as an entry of kind "Other swarm", and its body keys carry the
        // typed fields.
        var body = Assert.Single(app.Store.Entries, e => e.Kind == "Other swarm").Body;
        Assert.Equal(("Dan Driver", "N1 9GU", "E1 6AN", "Moved to the out-apiary"),
            ((string)body["NameOfNotifier"], (string)body["Location"], (string)body["Destination"], (string)body["Description"]));
        Assert.NotNull(body["Picture"]);
    }

    [Fact]
    public void OtherSwarmChecksThePhoneLengthAndBothPostcodes()
    {
        using var app = new TestApp();
        OpenSwarms(app, "COLLECTOR-2099", "OtherSwarmsCollected");
        app.Until("page OtherSwarm");
        app.Do("type 3 12345");
        // A five-digit phone is rejected.
        Assert.Contains("PleaseentervalidTelephone", Tap(app, "Save"));
        Tap(app, "OK");
        // A ten-digit phone passes, and both postcodes are then reported missing.
        app.Do("type 3 0770090012");
        var screen = Tap(app, "Save");
        Assert.Contains("PleasefillLocationPost", screen);
        Assert.Contains("PleasefillDestinationPost", screen);
        // A hyphenated location postcode is flagged as soon as it is typed.
        Assert.Contains("PleaseEnterValidPostCode", app.Do("type 4 N1-9GU"));
        app.Do("type 7 E1 6AN");
        // With the destination filled, only the invalid location remains, so nothing is saved.
        screen = Tap(app, "Save");

        Assert.Contains("PleaseEnterValidPostCode", screen);
        Assert.DoesNotContain("PleasefillDestinationPost", screen);
        Assert.Empty(app.Store.Entries);
    }

    [Fact]
    public void Job52_SwarmRequestIsSentOnceAndMarkedReceived()
    {
        using var app = new TestApp();
        app.SignIn("PRO-2099");
        app.Do("menu");
        Tap(app, "SwarmRequest");
        app.Until("page SwarmRequest");
        Tap(app, "SendSwarmRequest");
        app.Do("tap BtnY");
        // Exactly one request exists after the first send.
        var request = Assert.Single(app.Store.SwarmRequests);
        // A second send is refused with a message and adds no request.
        Tap(app, "SendSwarmRequest");
        app.Do("tap BtnY");
        app.Until("You already have an open swarm request.");
        Tap(app, "OK");
        Tap(app, "SwarmReceivedCancelRequest");
        Tap(app, "SwarmReceived");

        Assert.DoesNotContain("popup", app.Screen());
        // SwarmReceived sets the request to status 4, and it keeps its owner.
        Assert.Equal((4, UserId(app)), (request.Status, request.UserId));
    }

    [Fact]
    public void SwarmTilesOfANonCollectorAreSendAndAlertsWhichSendsToLocalBeekeepers()
    {
        using var app = new TestApp();
        OpenSwarms(app, "PRO-2099", "AlertsReceived");

        Assert.Contains("PleaseContactLocalBeeKeepers", app.Until("page SwarmMessage"));
        Tap(app, "OK");
        var screen = app.Do("back");
        // After back, the buttons shown are exactly these two tiles in this order, read from the
        // first quoted text on each Button line.
        Assert.Equal(["SendSwarmAlert", "AlertsReceived"], screen.Split('\n').Where(l => l.Contains("Button")).Select(l => l.Split('"')[1]));
    }

    /// <summary>What the phone printed while the action ran (dialer, maps app).</summary>
    static string Said(Action action)
    {
        // Console.Out is restored in the finally block even if the action throws, so later output
        // is not swallowed.
        var old = Console.Out;
        var said = new StringWriter();
        Console.SetOut(said);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return said.ToString();
    }
}
