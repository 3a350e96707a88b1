/*
 * Drives a simulated phone through offline uploads, messaging, support requests and push
 * notifications, then checks the results in the server-side store. Each test builds a TestApp,
 * signs in, and seeds the store under a lock on app.Store. It then sends text commands through
 * app.Do and reads the screen dumps, where each line begins with the number used as a tap target.
 * Offline writes rows straight into the app's local database and registers them in the local index
 * that the upload screens list. Mail seeds messages, Number pulls a line's number out of a dump,
 * and Until polls a second Phone for up to 30 seconds.
 */
using System.Text.RegularExpressions;
using ApiServer;
using Host;
using Map = Maui.GoogleMaps.Map;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.Views;
using Xunit;

namespace fentaTo.Tests;

/// <summary>Jobs 58-63: offline upload, messages, support and push notifications.</summary>
public class MessageJobTests
{
    [Fact]
    public void OfflineRecordsListedOnLocalDataGoEachToTheirCallAndLeaveTheList()
    {
        using var app = new TestApp();
        // LOCATION is process-wide, so it is set only while the apiary is created and cleared
        // again once the save has gone through.
        Environment.SetEnvironmentVariable("LOCATION", "51.5,-0.12");
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        var apiary = new Apiary { Id = app.Store.NewId(), OwnerId = user.Id, Name = "Home yard" };
        // Store collections are changed under the same lock the Mail and Offline-side helpers use.
        lock (app.Store)
            app.Store.Apiaries.Add(apiary);
        // With the network off, the new apiary is kept in the local database, which the
        // SavedSuccessfullyLocalDatabase dialog confirms before its OK is tapped.
        app.Do("network off");
        app.Do("tap 2");
        app.Do("tap " + Number(app.Until("Button \"CreateApiary\""), "Button \"CreateApiary\""));
        app.Do("type ApiaryName North Field");
        app.Do("tap 6");
        Environment.SetEnvironmentVariable("LOCATION", null);
        app.Do("tap " + Number(app.Until("SavedSuccessfullyLocalDatabase"), "Button \"OK\""));
        // These rows bypass the UI; each type string is the label the LocalData list shows for it.
        Offline(new ApiaryInspectionModel { UniqueID = Guid.NewGuid(), ApiaryID = apiary.Id, Description = "Calm bees" }, "Inspection");
        Offline(new LostColonies { UniqueID = Guid.NewGuid(), ApiaryID = apiary.Id, Description = "Lost one" }, "Colony Loss");
        Offline(new ApiaryTreatmentModel { UniqueID = Guid.NewGuid(), ApiaryID = apiary.Id, ProductTypeID = 2, Description = "Thymol strips" }, "Treatment");
        app.Do("back");
        app.Do("tap " + Number(app.Until("page HomePage"), "Label \"LocalData\""));
        var listed = app.Until("Button \"UploadDataOnServer\"");
        // The pattern needs the "New Apiary" line to be followed by the apiary's name on the next
        // line, so the record made through the UI is listed with its name.
        Assert.Matches("New Apiary\"\n.*\"North Field\"", listed);
        Assert.Contains("\"Colony Loss\"", listed);

        // The first upload attempt, made while still offline, must stop at the connection dialog
        // and leave the list untouched.
        app.Do("tap " + Number(listed, "UploadDataOnServer"));
        app.Do("tap " + Number(app.Until("Checkyourinternetconnection"), "Button \"OK\""));
        app.Do("network on");
        app.Do("tap " + Number(app.Screen(), "UploadDataOnServer"));

        // NoDataInLocal appears only once every indexed record has been sent and removed from the
        // list.
        app.Until("NoDataInLocal");
        Assert.Contains(app.Store.Apiaries, a => a.OwnerId == user.Id && a.Name == "North Field");
        // Order() sorts the entries, so the check does not depend on the order in which the
        // uploads reached the server.
        Assert.Equal(["Colony loss: Lost one", "Inspection: Calm bees", "Treatment: Thymol: Thymol strips"],
            app.Store.Entries.Where(e => e.ApiaryId == apiary.Id).Select(e => e.Kind + ": " + e.Text).Order());
    }

    [Fact]
    public void SignInUploadsWhatWasSavedOfflineAndKeepsWhatTheServerRefuses()
    {
        using var app = new TestApp();
        // Waits for the login page so the app is running before rows are written to its local
        // database.
        app.Until("page LoginPage");
        Offline(new BeeKeeperModel { UniqueID = Guid.NewGuid(), ApiaryName = "Orchard" }, "New Apiary");
        // ApiaryID 9999 matches no apiary in the store, so this row is meant to be refused. Its
        // own description makes it findable in the list.
        Offline(new LostColonies { UniqueID = Guid.NewGuid(), ApiaryID = 9999, Description = "Not my apiary" }, "Colony Loss", "Not my apiary");

        // Nothing else triggers an upload between here and the next assertion, so sign-in itself
        // has to send the saved rows.
        var user = app.Store.ByName(app.SignIn("PRO-2099"));

        Assert.Contains(app.Store.Apiaries, a => a.OwnerId == user.Id && a.Name == "Orchard");
        app.Do("tap " + Number(app.Screen(), "Label \"LocalData\""));
        var listed = app.Until("\"Not my apiary\"");
        // The accepted "Orchard" row must have left the local list, while the refused one is still
        // shown.
        Assert.DoesNotContain("Orchard", listed);
    }

    [Fact]
    public void AtLaunchOfflineRecordsAreUploadedOnceTheUserSaysYes()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        Offline(new BeeKeeperModel { UniqueID = Guid.NewGuid(), ApiaryName = "Hillside" }, "New Apiary");

        // A second phone launched over the same local data must ask before uploading, and the
        // store stays unchanged until the answer.
        var again = Phone.Start();
        var screen = Until(again, "popup NewConfirmPopupYesNo");
        Assert.Contains("OfflineDataWantUploadServer", screen);
        Assert.DoesNotContain(app.Store.Apiaries, a => a.Name == "Hillside");
        // BtnY is the yes answer in the confirm popup.
        again.Do("tap BtnY");

        Until(again, "page HomePage");
        Assert.Contains(app.Store.Apiaries, a => a.OwnerId == user.Id && a.Name == "Hillside");
    }

    [Fact]
    public void InboxAndSentListTheirMessagesTheMenuCountsTheUnreadAndAnOpenedOneCanBeMarkedRead()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        var welcome = Mail(app, 0, user.Id, "Welcome");
        Mail(app, 0, user.Id, "Renewal due");
        Mail(app, user.Id, 0, "My question");

        // The menu's Message label must be followed on the next line by Label "2": the two unread
        // inbox mails, not the one the user sent.
        Assert.Matches("Label \"Message\"\n +\\d+ Label \"2\"", app.Do("menu"));
        app.Do("tap " + Number(app.Screen(), "Label \"Message\""));
        var inbox = app.Until("page MessagePage");
        Assert.Contains("\"Welcome\"", inbox);
        Assert.Contains("\"Renewal due\"", inbox);
        Assert.DoesNotContain("My question", inbox);

        var detail = app.Do("tap " + Number(inbox, "\"Welcome\""));
        Assert.StartsWith("page MessageDetailPage", detail);
        Assert.Contains("\"Welcome body\"", detail);
        // After MarkasRead the detail no longer offers the button, and the store's Mail object
        // itself is flagged read.
        Assert.DoesNotContain("MarkasRead", app.Do("tap " + Number(detail, "MarkasRead")));
        Assert.True(welcome.IsRead);

        app.Do("back");
        var sent = app.Do("tap " + Number(app.Until("page MessagePage"), "Button \"Sent\""));
        Assert.Contains("\"My question\"", sent);
        Assert.DoesNotContain("Welcome", sent);
    }

    [Fact]
    public void TheInboxScrolledToItsEndShowsTheOlderMessages()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        // The 00 format keeps every title at two digits, so "Note 01" never matches inside another
        // title.
        for (var i = 1; i <= 14; i++)
            Mail(app, 0, user.Id, $"Note {i:00}");
        app.Do("menu");
        app.Do("tap " + Number(app.Screen(), "Label \"Message\""));
        // With 14 notes, showing Note 03 but not Note 02 means the first load stops before the two
        // oldest.
        Assert.DoesNotContain("\"Note 02\"", app.Until("\"Note 03\""));

        app.Do("scroll list");
        // After scrolling to the end, all 14 titles are on screen.
        Assert.Equal(14, Regex.Matches(app.Until("\"Note 01\""), "\"Note \\d+\"").Count);
    }

    [Fact]
    public void DeletingAMessageAsksFirstAndRemovesItOnlyFromTheUsersOwnFolder()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        var spam = Mail(app, 0, user.Id, "Old news");
        var question = Mail(app, user.Id, 0, "My question");
        app.Do("menu");
        app.Do("tap " + Number(app.Screen(), "Label \"Message\""));
        var inbox = app.Until("\"Old news\"");

        app.Do("tap " + Number(inbox, "Button \"Delete\""));
        // Answering No must keep the message; the Until on the next line fails otherwise.
        app.Do("tap No");
        app.Do("tap " + Number(app.Until("\"Old news\""), "Button \"Delete\""));
        Assert.DoesNotContain("Old news", app.Do("tap Yes"));
        // Only the recipient's flag is set, so the mail stays in the store for its sender.
        Assert.True(spam.DeletedByTo);

        app.Do("tap " + Number(app.Screen(), "Button \"Sent\""));
        app.Do("tap " + Number(app.Until("\"My question\""), "\"My question\""));
        app.Do("tap " + Number(app.Until("page MessageDetailPage"), "Button \"Delete\""));
        var after = app.Do("tap Yes");
        // Deleting from the detail page returns to MessagePage with the Sent label on a following
        // line.
        Assert.Matches("page MessagePage.*\n.*Label \"Sent\"", after);
        Assert.DoesNotContain("My question", after);
        // From the sent side only DeletedByFrom changes, so the recipient still sees the mail.
        Assert.True(question.DeletedByFrom && !question.DeletedByTo);
    }

    [Fact]
    public void ATreatmentNoticeOpensItsLocationAndRiskAndASwarmAlertItsPicture()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        // The spray carries coordinates so the map can pin it; the pin's Tag is later matched
        // against spray.Id.
        var spray = new Spray { Id = app.Store.NewId(), PesticideId = 101, Date = DateTime.Today, Time = 1, Hectares = 2, Lat = 51.5m, Lng = -0.12m };
        var swarm = new Swarm { Id = app.Store.NewId(), Status = 1, ZipCode = "AB1 2CD", Date = DateTime.Now, Images = [app.Store.NewId()] };
        lock (app.Store)
        {
            app.Store.Sprays.Add(spray);
            app.Store.Swarms.Add(swarm);
            // The swarm's first image id is mapped to these bytes; the picture page's URL must
            // serve them back at the end.
            app.Store.Images[swarm.Images[0]] = [1, 2, 3];
        }
        // The type byte, PrimaryID and pesticide name tie this notice to the spray; the swarm
        // alert uses type 3 with the swarm's id.
        Mail(app, 0, user.Id, "Spray near you", 4, spray.Id, "Deltamethrin 25 EC");
        Mail(app, 0, user.Id, "Swarm alert", 3, swarm.Id);
        app.Do("menu");
        app.Do("tap " + Number(app.Screen(), "Label \"Message\""));

        var notice = app.Do("tap " + Number(app.Until("\"Spray near you\""), "\"Spray near you\""));
        Assert.DoesNotContain("Button \"Image\"", notice);
        app.Do("tap " + Number(notice, "ViewLocation"));
        var map = Assert.IsType<MapPage>(app.Page);
        // Pins are added after the page opens, so this polls for up to 30 seconds before
        // asserting.
        for (var end = DateTime.Now.AddSeconds(30); !map.FindByName<Map>("map").Pins.Any(p => Equals(p.Tag, spray.Id)) && DateTime.Now < end; Thread.Sleep(100)) ;
        Assert.Contains(map.FindByName<Map>("map").Pins, p => Equals(p.Tag, spray.Id));
        app.Do("back");
        // Details opens the traffic-light page titled with the mail's PesticideName. The two backs
        // that follow return to the inbox.
        Assert.StartsWith("page TrafficLightPage \"Deltamethrin 25 EC\"", app.Do("tap " + Number(app.Screen(), "Button \"Details\"")));
        app.Do("back");
        app.Do("back");

        var alert = app.Do("tap " + Number(app.Until("\"Swarm alert\""), "\"Swarm alert\""));
        Assert.DoesNotContain("ViewLocation", alert);
        var image = app.Do("tap " + Number(alert, "Button \"Image\""));
        // The picture's address is read from the dump's ImageUrl line and fetched over HTTP, so
        // the bytes must come back from the server.
        var url = Regex.Match(image, "ImageUrl Image (\\S+)").Groups[1].Value;
        Assert.StartsWith("page ImagePage", image);
        using var http = new HttpClient();
        Assert.Equal([1, 2, 3], http.GetByteArrayAsync(url).Result);
    }

    [Fact]
    public void ASupportMessageNeedsASubjectAndATextThenShowsInTheSentList()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        app.Do("menu");
        app.Do("tap " + Number(app.Screen(), "Label \"Message\""));
        app.Do("tap " + Number(app.Until("page MessagePage"), "NewMessage"));

        // Send is refused first for lacking a subject, then, after Feedback is chosen, for lacking
        // text.
        Assert.Contains("PleaseSelectSubject", app.Do("tap " + Number(app.Screen(), "Button \"Send\"")));
        app.Do("tap " + Number(app.Screen(), "SelectSubject"));
        app.Do("tap " + Number(app.Until("popup TreatmentListPopup"), "\"Feedback\""));
        Assert.Contains("Pleaseenterdescription", app.Do("tap " + Number(app.Screen(), "Button \"Send\"")));
        app.Do("type " + Number(app.Screen(), "Editor") + " the map is slow");
        var back = app.Do("tap " + Number(app.Screen(), "Button \"Send\""));

        // A successful send returns to MessagePage on its Inbox label.
        Assert.Matches("page MessagePage.*\n.*Label \"Inbox\"", back);
        var mail = Assert.Single(app.Store.Mails, m => m.FromId == user.Id);
        // The typed text arrives with a capital first letter, and ToId is 0.
        Assert.Equal(("Feedback", "The map is slow", 0), (mail.Title, mail.Body, mail.ToId));
        Assert.Contains("\"The map is slow\"", app.Do("tap " + Number(back, "Button \"Sent\"")));
    }

    [Fact]
    public void ATappedNotificationOpensTheMessagesOrForASwarmAlertTheAlerts()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("COLLECTOR-2099"));
        // Sign-in must store a device token in the user's session for the pushes below.
        Assert.Contains(app.Store.Sessions, s => s.UserId == user.Id && !string.IsNullOrEmpty(s.DeviceToken));

        app.Do("push body=No mail id message=0");
        // A push without a MailID opens nothing.
        Assert.Equal("no notification", app.Do("open"));
        app.Do("push MailID=7 body=A reply from support message=0");
        app.Do("open");
        Assert.StartsWith("page MessagePage", app.Until("page MessagePage"));
        // message=1 routes the tap to SwarmMessage instead of the message list.
        app.Do("push MailID=8 body=Swarm alert near you message=1 Sound=1");
        app.Do("open");
        Assert.StartsWith("page SwarmMessage", app.Until("page SwarmMessage"));
    }

    static void Offline<T>(T row, string type, string description = null) where T : class
    {
        // The row types share no base here, so UniqueID is read by reflection to link the row with
        // its index entry.
        var id = (Guid?)typeof(T).GetProperty("UniqueID").GetValue(row);
        Assert.Equal(1, rentaLix.App.Database.InsertAsync(row).Result);
        // Without an index entry the row would not appear in the LocalData list. The description
        // defaults to the type label.
        new LocalEnvironmentalHelper().AddLocalDBIndex(new LocalDBIndexModel { IndexID = Guid.NewGuid(), UniqueID = id, Type = type, Description = description ?? type }).Wait();
    }

    static Mail Mail(TestApp app, int from, int to, string title, byte? type = null, int? primary = null, string pesticide = null)
    {
        lock (app.Store)
        {
            // Body is the title plus " body", which the detail test expects as "Welcome body".
            var mail = new Mail { Id = app.Store.NewId(), FromId = from, ToId = to, Title = title, Body = title + " body", Date = DateTime.Now, TypeID = type, PrimaryID = primary, PesticideName = pesticide };
            app.Store.Mails.Add(mail);
            return mail;
        }
    }

    /// <summary>The number of the first line on the screen that holds the text.</summary>
    static string Number(string screen, string text) =>
        screen.Split('\n').First(line => line.Contains(text) && !line.Contains("popup")).Trim().Split(' ')[0];

    /// <summary>The second phone's screen once it shows the text.</summary>
    static string Until(Phone phone, string text)
    {
        // Polls until the text shows or 30 seconds pass, then asserts, so a timeout fails with the
        // last screen.
        var screen = phone.Screen();
        for (var end = DateTime.Now.AddSeconds(30); !screen.Contains(text) && DateTime.Now < end; Thread.Sleep(100))
            screen = phone.Screen();
        Assert.Contains(text, screen);
        return screen;
    }
}
