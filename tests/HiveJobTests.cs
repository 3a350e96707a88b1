// Jobs 21-36: a Pro user's hives — opening one by its QR code or its number, adding, photographing,
// its to-dos, history, inspections, temperament, colony loss, treatment, weather, moving and reusing
// its code, and the records the hive page keeps on the phone offline until they are uploaded.
using ApiServer;
using rentaLix.Model;
using Xunit;

namespace fentaTo.Tests;

public class HiveJobTests
{
    /// <summary>The number the screen gives the first line with the text.</summary>
    static string N(string screen, string text) => screen.Split('\n').First(l => l.Contains(text)).Trim().Split(' ')[0];

    /// <summary>The number of the line after it: an entry under its caption.</summary>
    static string Next(string screen, string text) => (int.Parse(N(screen, text)) + 1).ToString();

    /// <summary>
    /// Sends "tap" with the number of the first screen line containing the text. That number is the
    /// line's first space-separated word after trimming, so "  7 Label \"Colonies\"" gives 7, and
    /// Next on that caption gives 8, the entry below it. What Do returns is read by the tests as
    /// the screen after the tap. If no line contains the text, First throws and the test fails at
    /// that step.
    /// </summary>
    static string Tap(TestApp app, string text) => app.Do("tap " + N(app.Screen(), text));

    /// <summary>
    /// Takes the same lock on app.Store as the other helpers before changing its lists. The owner
    /// is looked up by the name SignIn returned, and every apiary made here gets the same fixed
    /// coordinates.
    /// </summary>
    static Apiary AddApiary(TestApp app, string user, string name)
    {
        lock (app.Store)
        {
            var apiary = new Apiary { Id = app.Store.NewId(), OwnerId = app.Store.ByName(user).Id, Name = name, Lat = 51.5m, Lng = -0.12m };
            app.Store.Apiaries.Add(apiary);
            return apiary;
        }
    }

    /// <summary>A hive in the apiary, with a picture unless told otherwise.</summary>
    static Hive AddHive(TestApp app, string user, Apiary apiary, string number, int colonies = 2, bool picture = true)
    {
        // QrCodeData is the user name, a slash and the hive number, which is exactly the string
        // Scan sends later, so a scan of user + "/0001" finds this hive. The "Apr/2023" queen date
        // is asserted on the information popup. With picture false, PictureId stays 0, and that
        // makes the scan ask for a picture first.
        lock (app.Store)
        {
            var hive = new Hive
            {
                Id = app.Store.NewId(), OwnerId = app.Store.ByName(user).Id, ApiaryId = apiary.Id, QrCodeData = user + "/" + number,
                Colonies = colonies, Sup = 1, HiveTypeID = 1, QueenDOB = "Apr/2023", PictureId = picture ? app.Store.NewId() : 0
            };
            app.Store.Hives.Add(hive);
            return hive;
        }
    }

    /// <summary>
    /// ToList copies the matching entries while the lock is held, so a test compares a fixed list
    /// even if more entries are added afterwards.
    /// </summary>
    static List<LogEntry> Entries(TestApp app, Hive hive, string kind)
    {
        lock (app.Store)
            return app.Store.Entries.Where(e => e.HiveId == hive.Id && e.Kind == kind).ToList();
    }

    /// <summary>
    /// Waits for the screen to show "reading codes" before sending the code, so the scan reaches
    /// the reader that the tap opened rather than the page behind it.
    /// </summary>
    static void Scan(TestApp app, string code)
    {
        Tap(app, "Label \"ScanHiveNew\"");
        app.Until("reading codes");
        app.Do("scan " + code);
    }

    /// <summary>Scans the hive and goes on from its information popup to its task page.</summary>
    static void OpenHive(TestApp app, string user, string number)
    {
        // The popup is waited for and its Continue button found on that same screen, because the
        // button's line number is only valid for the screen it came from.
        Scan(app, user + "/" + number);
        app.Do("tap " + N(app.Until("popup HiveInformationPopup"), "Button \"Continue\""));
        app.Until("page HiveTaskPage");
    }

    /// <summary>A new Pro user's hive 0001 in the apiary Orchard, open on its HiveTaskPage.</summary>
    static Hive OnAHive(TestApp app)
    {
        // Each call signs in with PRO-2099, so every test that uses this starts from a fresh Pro
        // user with one apiary and one hive.
        var user = app.SignIn("PRO-2099");
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001");
        OpenHive(app, user, "0001");
        return hive;
    }

    /// <summary>One of the inspection menu's choices from the hive page.</summary>
    static void Inspect(TestApp app, string choice)
    {
        // Opens the inspection menu and picks one choice by its button text. Callers then wait for
        // whichever page or popup that choice opens.
        Tap(app, "Label \"Inspection\"");
        app.Until("popup FullInspectionPopup");
        Tap(app, $"Button \"{choice}\"");
    }

    [Fact]
    public void ScanningAHiveShowsItsInformationThenOpensItsTasks()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001");
        // Temperament is set straight on the stored hive before the scan; a value of 3 shows as
        // "Aggressive", the same value that checking AGG saves in TemperamentMustBeChosen.
        hive.Temperament = 3;

        Scan(app, user + "/0001");

        var screen = app.Until("popup HiveInformationPopup");
        Assert.Contains("ApNameNdNum Label \"Orchard #0001\"", screen);
        Assert.Contains("QuenDOB Label \"Apr/2023\"", screen);
        Assert.Contains("Temperament Label \"Aggressive\"", screen);
        app.Do("tap " + N(screen, "Button \"Continue\""));
        // The task page title carries the hive number, and the page must offer Reuse_QR_Code.
        screen = app.Until("page HiveTaskPage \"Hive 0001\"");
        Assert.Contains("Label \"Reuse_QR_Code\"", screen);
    }

    [Fact]
    public void ScanRoutesByTheServersAnswer()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        // Hive 0005 is added with zero colonies, so its scan is later routed to AddHivePage
        // instead of the information popup.
        AddHive(app, user, AddApiary(app, user, "Orchard"), "0005", colonies: 0);

        // A code whose part before the slash is not this user's name is refused as another
        // beekeeper's.
        Scan(app, "someoneelse/0001");
        var screen = app.Until("Message Label \"This hive code was issued to another beekeeper.\"");
        app.Do("tap " + N(screen, "Button \"OK\""));
        app.Until("reading codes");
        // The user name with an empty number after the slash is refused as not a hive code. After
        // OK the reader is open again, so the next scan is sent directly.
        app.Do("scan " + user + "/");
        app.Do("tap " + N(app.Until("Message Label \"This is not a hive code.\""), "Button \"OK\""));
        app.Until("reading codes");

        // With the backend off, the same scan gives a "Connection refused" message. Once the
        // backend is back on, the identical scan goes on to the zero-colonies prompt, so the
        // failed attempt leaves nothing behind that blocks a retry.
        app.Backend(false);
        app.Do("scan " + user + "/0005");
        app.Do("tap " + N(app.Until("Message Label \"Connection refused"), "Button \"OK\""));
        app.Backend(true);
        app.Do("scan " + user + "/0005");
        app.Until("Message Label \"ThishivehasZeroColonies\"");
        // Answering yes to the zero-colonies prompt opens AddHivePage with the number in its
        // title, as for a code the server has no hive for. Cancel there goes to PelmemexView.
        app.Do("tap BtnY");
        app.Until("page AddHivePage \"AddHive (0005)\"");
        Tap(app, "Button \"Cancel\"");
        app.Until("page PelmemexView");

        // A code with '&' and '#' in it reaches the server whole.
        AddHive(app, user, AddApiary(app, user, "Meadow"), "7&8#9");
        // "back" leaves PelmemexView so the ScanHiveNew label is on screen again for Scan. The
        // number 7&8#9 would split a query string at '&' or '#', so the popup showing "Meadow
        // #7&8#9" shows the whole code was looked up.
        app.Do("back");
        Scan(app, user + "/7&8#9");
        Assert.Contains("ApNameNdNum Label \"Meadow #7&8#9\"", app.Until("popup HiveInformationPopup"));
    }

    [Fact]
    public void TypingAHiveNumberOpensItPaddedToFourDigits()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        AddHive(app, user, AddApiary(app, user, "Orchard"), "0007");

        // A swipe, not a tap, on ScanHiveNew opens the number popup. Saving it empty shows
        // PleaseEnterHiveNumber, and typing 7 then saving finds hive 0007, so the number is
        // left-padded with zeros to four digits.
        app.Do("swipe " + N(app.Screen(), "Label \"ScanHiveNew\""));
        var screen = app.Until("popup GetHivePopUp");
        screen = app.Do("tap " + N(screen, "Button \"Save\""));
        Assert.Contains("hiveValueError Label \"PleaseEnterHiveNumber\"", screen);
        app.Do("type hiveValue 7");
        Tap(app, "Button \"Save\"");

        Assert.Contains("ApNameNdNum Label \"Orchard #0007\"", app.Until("popup HiveInformationPopup"));
    }

    [Fact]
    public void AddingAScannedHiveLinksItToTheChosenApiary()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        // Meadow is added first. The list item numbers used below are those the screen shows.
        AddApiary(app, user, "Meadow");
        var orchard = AddApiary(app, user, "Orchard");

        Scan(app, user + "/0003");
        app.Until("page AddHivePage \"AddHive (0003)\"");
        Tap(app, "Button \"Save\"");
        app.Until("Message Label \"ApiaryHiverequird\"");
        Tap(app, "Button \"OK\"");
        Tap(app, "Button \"SelectApiary\"");
        Tap(app, "item 1 \"Orchard\"");
        Tap(app, "Button \"SelectHive\"");
        // Dadant, shown as item 2, is saved as HiveTypeID 3. National, shown as item 0 in the
        // offline add, is saved as 1, so the saved type is the item number plus one.
        Tap(app, "item 2 \"Dadant\"");
        // A letter in the Colonies entry is refused on Save with SupersAndColoniesequired.
        app.Do($"type {Next(app.Screen(), "Label \"Colonies\"")} a");
        Assert.Contains("Message Label \"SupersAndColoniesequired\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do("type DobEntry 042023");
        // Typing into the Colonies entry moves focus off DobEntry, which is when "042023" is
        // rewritten as "Apr/2023".
        var screen = app.Do($"type {Next(app.Screen(), "Label \"Colonies\"")} 3");
        Assert.Contains("DobEntry Entry \"Apr/2023\"", screen);
        Tap(app, "Button \"Save\"");
        app.Do("tap " + N(app.Until("Message Label \"DoYouWantTakePicture\""), "BtnN Button \"Skip\""));

        app.Until("page HomePage");
        var hive = app.Store.FindHive(user + "/0003", null);
        // Sup is asserted as 1 even though no supers were typed on the page.
        Assert.Equal((orchard.Id, 3, 3, 1, "Apr/2023"), (hive.ApiaryId, hive.HiveTypeID, hive.Colonies, hive.Sup, hive.QueenDOB));
    }

    [Fact]
    public void QueenDateIsFormattedWhenTheEntryLosesFocusAndMustBeAPastMonth()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        Scan(app, user + "/0003");
        app.Until("page AddHivePage");
        // Types the digits, then types 2 into the entry under the Colonies caption so DobEntry
        // loses focus and is checked and reformatted. The screen returned is the one after that
        // second typing.
        string Dob(string digits)
        {
            app.Do("type DobEntry " + digits);
            return app.Do($"type {Next(app.Screen(), "Label \"Colonies\"")} 2");
        }

        // Month 13 and year 1900 are both refused as invalid. January of next year is a real month
        // but is refused as not past. "032019" becomes "Mar/2019" and clears both messages.
        Assert.Contains("Label \"PleaseentervalidDOB\"", Dob("132020"));
        Assert.Contains("Label \"PleaseentervalidDOB\"", Dob("011900"));
        var screen = Dob("01" + (DateTime.Today.Year + 1));
        Assert.Contains("Label \"EnterPastDate\"", screen);
        screen = Dob("032019");
        Assert.Contains("DobEntry Entry \"Mar/2019\"", screen);
        Assert.DoesNotContain("PleaseentervalidDOB", screen);
        Assert.DoesNotContain("EnterPastDate", screen);
    }

    [Fact]
    public void AHiveWithoutAPictureAsksForOneAndTheHivePageTakesMore()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        // picture: false leaves PictureId at 0, so the scan offers TakePicture before the hive's
        // information popup can be continued.
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001", picture: false);

        Scan(app, user + "/0001");
        Tap(app, "Button \"TakePicture\"");
        app.Do("tap " + N(app.Until("Message Label \"Picturehasbeensaved\""), "Button \"OK\""));
        Tap(app, "Button \"Continue\"");
        app.Until("page HiveTaskPage");
        // After the picture is taken on scan, the hive has a picture id. The TackPicture label on
        // the task page then takes a second one, and each is logged as its own "Hive picture"
        // entry.
        Assert.NotEqual(0, hive.PictureId);
        Tap(app, "Label \"TackPicture\"");

        Assert.Equal(["Hive picture", "Hive picture"], Entries(app, hive, "Picture").Select(e => e.Text));
    }

    [Fact]
    public void SkippingThePictureRecordsThatNoneWasTaken()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001", picture: false);

        Scan(app, user + "/0001");
        // Skipping logs a "No picture" entry and still leaves PictureId nonzero, the same as after
        // a picture is taken.
        Tap(app, "Button \"Skip\"");

        app.Until("popup HiveInformationPopup");
        Assert.Equal("No picture", Entries(app, hive, "Picture").Single().Text);
        Assert.NotEqual(0, hive.PictureId);
    }

    [Fact]
    public void APendingToDoShowsWhenTheHiveOpensAndCloseToDoDeletesIt()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001");
        var todo = new ToDo { HiveId = hive.Id, Text = "Add a super", Due = DateTime.Today.AddDays(2) };
        lock (app.Store)
            app.Store.ToDos.Add(todo);

        Scan(app, user + "/0001");
        var screen = app.Until("popup ToDoPopUp");
        Assert.Contains("Label \"Add a super\"", screen);
        // CloseToDo marks the stored to-do Done and goes on to the information popup.
        app.Do("tap " + N(screen, "Button \"CloseToDo\""));

        app.Until("popup HiveInformationPopup");
        Assert.True(todo.Done);
    }

    [Fact]
    public void HistoryListsWhatWasRecordedOnTheHive()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001");
        // The entry is written straight into the store before the hive is opened. The history page
        // must list its kind, text and date, the date shown as year-month-day with 24-hour time.
        lock (app.Store)
            app.Store.Entries.Add(new LogEntry { Id = app.Store.NewId(), UserId = hive.OwnerId, HiveId = hive.Id, ApiaryId = hive.ApiaryId, Kind = "Inspection", Text = "Brood good", Date = new DateTime(2026, 5, 1, 10, 30, 0) });
        OpenHive(app, user, "0001");

        Tap(app, "Label \"View_History\"");

        var screen = app.Until("Label \"Brood good\"");
        // The history title carries the hive number in square brackets.
        Assert.StartsWith("page HiveHistoryPage \"HiveHistory [0001]\"", screen);
        Assert.Contains("Label \"Inspection\"", screen);
        Assert.Contains("Label \"2026-05-01 10:30\"", screen);
    }

    [Fact]
    public void AFullInspectionSavesTheQueenChecksColoniesPhotoAndReInspection()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);

        Inspect(app, "Inspection");
        // Waits until a fourth list item is on screen, so the queen list has loaded before item 0
        // is tapped. That item is saved as QueenType 1, following the same item-plus-one numbering
        // as the hive types.
        var screen = app.Until("item 3");
        app.Do("tap " + N(screen, "item 0"));
        app.Do($"type {Next(screen, "Label \"Colonies\"")} 3");
        // The ReInspection checkbox is the screen line just above its caption, hence the caption's
        // number minus one.
        app.Do("check " + (int.Parse(N(screen, "Label \"ReInspection\"")) - 1));
        app.Do("type Days 7");
        app.Do($"type {Next(screen, "Label \"Description\"")} Brood good");
        Tap(app, "Label \"Camera\"");
        Tap(app, "Button \"Save\"");

        app.Until("page HiveTaskPage");
        var entry = Entries(app, hive, "Inspection").Single();
        Assert.Equal("Brood good", entry.Text);
        Assert.Equal(1, (int)entry.Body["ApiaryQueen"][0]["QueenType"]);
        Assert.NotNull((string)entry.Body["CaptureImageFirst"]);
        Assert.Equal(3, hive.Colonies);
        // Ticking ReInspection with 7 days creates an open to-do due today plus 7, and the
        // Colonies value 3 is written back to the hive itself.
        Assert.Equal(DateTime.Today.AddDays(7), app.Store.OpenToDos(hive.Id).Single().Due);
    }

    [Fact]
    public void InspectionDaysMustBeOneToTwentyOneWhenTicked()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);
        Inspect(app, "Inspection");
        var screen = app.Until("Button \"Save\"");

        app.Do("check " + (int.Parse(N(screen, "Label \"ReInspection\"")) - 1));
        // With ReInspection ticked, 22 and a non-number are both refused with to21numeric, while 5
        // passes this check.
        app.Do("type Days 22");
        Assert.Contains("Message Label \"to21numeric\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do("type Days x");
        Assert.Contains("Message Label \"to21numeric\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do("type Days 5");
        // "type" with no text clears the Colonies entry, and Save then fails with the heading
        // "Failed" even though the days are valid.
        app.Do($"type {Next(screen, "Label \"Colonies\"")}");
        Assert.Contains("Heading Label \"Failed\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do($"type {Next(screen, "Label \"Colonies\"")} 2");
        // Ticking HoneyHarvest without a value is refused too. After all these refusals no
        // inspection entry exists.
        app.Do("check " + (int.Parse(N(screen, "Label \"HoneyHarvest\"")) - 1));
        Assert.Contains("Message Label \"Please_enter_Honey_Harvest_value\"", Tap(app, "Button \"Save\""));

        Assert.Empty(Entries(app, hive, "Inspection"));
    }

    [Fact]
    public void AQuickInspectionNeedsANote()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);

        Inspect(app, "QuickInspection");
        // Saving with an empty note shows PleaseEnterDescriptionn. Once a note is typed, it
        // becomes the text of a single "Quick inspection" entry.
        var screen = app.Do("tap " + N(app.Until("popup QuickInspectionPopup"), "Button \"Save\""));
        Assert.Contains("ErrorMsg Label \"PleaseEnterDescriptionn\"", screen);
        app.Do("type Des Queen laying well");
        Tap(app, "Button \"Save\"");

        app.Until("page HiveTaskPage");
        Assert.Equal("Queen laying well", Entries(app, hive, "Quick inspection").Single().Text);
    }

    [Fact]
    public void AReInspectionToDoNeedsItsDays()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);

        Tap(app, "Button \"ToDo\"");
        app.Until("Heading Label \"ToDo1\"");
        app.Do("type Des Add a super");
        // A to-do with text but no days is refused with PleaseEnterDays.
        Assert.Contains("ErrorMsg Label \"PleaseEnterDays\"", Tap(app, "Button \"Save\""));
        // Typing "5 days" leaves "5" in the Number entry, so only the digits are kept. The to-do
        // is then due today plus 5.
        Assert.Contains("Number Entry \"5\"", app.Do("type Number 5 days"));
        Tap(app, "Button \"Save\"");

        app.Until("page HiveTaskPage");
        var todo = app.Store.OpenToDos(hive.Id).Single();
        Assert.Equal(("Add a super", DateTime.Today.AddDays(5)), (todo.Text, todo.Due));
    }

    [Fact]
    public void TemperamentMustBeChosen()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);

        Inspect(app, "Temperament");
        // Confirming with nothing checked shows ErrMessage. Checking AGG saves temperament 3 and
        // logs "Aggressive".
        Assert.Contains("ErrMessage Label", Tap(app, "Button \"Confirm\""));
        app.Do("check AGG");
        Tap(app, "Button \"Confirm\"");

        app.Until("page HiveTaskPage");
        Assert.Equal((byte)3, hive.Temperament);
        Assert.Equal("Aggressive", Entries(app, hive, "Temperament").Single().Text);
    }

    [Fact]
    public void AColonyLossIsSavedOnceItsDaysAreInRangeAndConfirmed()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);
        Inspect(app, "ColonyLoss");
        var screen = app.Until("page ColonyLossPage");

        // Clearing Colonies makes Save fail with SupersAndColoniesequired before any other field
        // is checked.
        app.Do($"type {Next(screen, "Label \"Colonies\"")}");
        Assert.Contains("Message Label \"SupersAndColoniesequired\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do($"type {Next(screen, "Label \"Colonies\"")} 1");
        // This checkbox's own line contains "Colonyunsustainable", so its number is used as it is.
        // The Wasps, Other and ReInspection boxes sit one line above their captions.
        app.Do("check " + N(screen, "\"Colonyunsustainable\""));
        app.Do("check " + (int.Parse(N(screen, "Label \"Wasps\"")) - 1));
        app.Do("check " + (int.Parse(N(screen, "Label \"Other\"")) - 1));
        app.Do("check " + (int.Parse(N(screen, "Label \"ReInspection\"")) - 1));
        // Re-inspection days of 25 and 1.5 are both refused; 14 is accepted. Nothing is saved
        // until Yes is tapped in NewConfirmPopup.
        app.Do("type DayEntry 25");
        Assert.Contains("Message Label \"to21numeric\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do("type DayEntry 1.5");
        Assert.Contains("Message Label \"to21numeric\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do("type DayEntry 14");
        Tap(app, "Button \"Save\"");
        app.Do("tap " + N(app.Until("popup NewConfirmPopup"), "Yes Button"));

        app.Until("page HiveTaskPage");
        var body = Entries(app, hive, "Colony loss").Single().Body;
        // The checked causes are joined with a comma, in screen order, as "Wasps,Other". The days
        // are stored as the int ReInspection, and Colonies 1 is written back to the hive.
        Assert.Equal((false, true, "Wasps,Other", 14), ((bool)body["ColonyComplete"], (bool)body["ColonyReduced"], (string)body["Wasps_Rodents"], (int)body["ReInspection"]));
        Assert.Equal(1, hive.Colonies);
    }

    [Fact]
    public void ATreatmentNeedsAProduct()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);
        Inspect(app, "Treatment");
        app.Until("page TreatmentPage");

        // Saving before a product is chosen shows PleaseSelectTreatmentType. The saved text is the
        // product, a colon and a space, then the description.
        Assert.Contains("Label \"PleaseSelectTreatmentType\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"SelectTreatment\"");
        Tap(app, "item 1 \"Thymol\"");
        app.Do($"type {Next(app.Screen(), "Label \"Description\"")} Winter dose");
        Tap(app, "Button \"Save\"");
        app.Do("tap " + N(app.Until("popup NewConfirmPopup"), "Yes Button"));

        app.Until("page HiveTaskPage");
        Assert.Equal("Thymol: Winter dose", Entries(app, hive, "Treatment").Single().Text);
    }

    [Fact]
    public void WeatherShowsTheServersReadingsAndSavesThemWithANote()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);

        Tap(app, "Label \"Weather\"");
        // With WEATHER unset, tapping Weather shows a no-readings message.
        app.Until("Message Label \"No weather readings are available for this hive.\"");
        Tap(app, "Button \"OK\"");
        // The JSON set here is what the next tap shows as readings. The variable belongs to the
        // whole process, so the finally clears it even if the wait fails, and later tests see no
        // readings.
        Environment.SetEnvironmentVariable("WEATHER", "{\"Temperature\":18,\"FeelLike\":16,\"WindSpeed\":7,\"WindDirection\":\"NE\",\"WeatherCondition\":3,\"Humidity\":60}");
        try
        {
            Tap(app, "Label \"Weather\"");
            // The label reads temperature/feels-like °C, then wind speed in mph, with a trailing
            // comma and space.
            app.Until("Temperature Label \"18/16°C, 7 mph, \"");
        }
        finally { Environment.SetEnvironmentVariable("WEATHER", null); }
        app.Do("type Desc Warm and still");
        Tap(app, "Button \"Save\"");
        app.Until("page HiveTaskPage");
        var saved = Entries(app, hive, "Weather").Last();
        // The note and a Temperature of 18 are saved even though WEATHER was cleared before Save
        // was tapped.
        Assert.Equal(("Warm and still", 18), (saved.Text, (double)saved.Body["Temperature"]));
    }

    [Fact]
    public void MovingAHiveOffersTheOtherApiariesAndOpensTheMap()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var meadow = AddApiary(app, user, "Meadow");
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001");
        OpenHive(app, user, "0001");

        Tap(app, "Label \"MoveHiveTo\"");
        var screen = app.Until("popup MoveHive");
        // Only the text before the underlying HiveTaskPage lines is searched, so "Orchard" on the
        // hive page behind the popup doesn't count. The hive's current apiary must not be offered.
        Assert.DoesNotContain("Label \"Orchard\"", screen.Split("page HiveTaskPage")[0]);
        app.Do("tap " + N(screen, "Label \"Meadow\""));
        screen = app.Until("popup NewConfirmPopup");
        // The confirm text names the hive number, its current apiary and the chosen one. Yes moves
        // the hive and opens MapPage.
        Assert.Contains("Doyouwanttomovehive 0001 from Orchard to Meadow?", screen);
        app.Do("tap " + N(screen, "Yes Button"));

        app.Until("page MapPage");
        Assert.Equal(meadow.Id, hive.ApiaryId);
    }

    [Fact]
    public void ReusingAQrCodeClearsTheHiveSoItsNextScanAddsIt()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var hive = AddHive(app, user, AddApiary(app, user, "Orchard"), "0001");
        hive.Temperament = 2;
        OpenHive(app, user, "0001");

        Tap(app, "Label \"Reuse_QR_Code\"");
        app.Do("tap " + N(app.Until("Message Label \"ThisUtilityWillCompletelyRemoveAllHistory\""), "BtnY Button"));

        app.Until("page HomePage");
        // Reusing the code clears the apiary, colonies and temperament of the hive, so the next
        // scan of the same code goes to AddHivePage as if the hive were new.
        Assert.Equal((0, 0, (byte?)null), (hive.ApiaryId, hive.Colonies, hive.Temperament));
        Scan(app, user + "/0001");
        app.Until("page AddHivePage \"AddHive (0001)\"");
    }

    [Fact]
    public void TheNextHiveOpensFromTheHivePageByScanOrByItsNumber()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var orchard = AddApiary(app, user, "Orchard");
        AddHive(app, user, orchard, "0001");
        AddHive(app, user, orchard, "0002");
        OpenHive(app, user, "0001");

        Tap(app, "Label \"ScanHiveNew\"");
        app.Until("reading codes");
        app.Do("scan " + user + "/0002");
        app.Do("tap " + N(app.Until("ApNameNdNum Label \"Orchard #0002\""), "Button \"Continue\""));
        var screen = app.Until("page HiveTaskPage \"Hive 0002\"");
        app.Do("swipe " + N(screen, "Label \"ScanHiveNew\""));
        app.Until("popup GetHivePopUp");
        // Typing four digits opens hive 0001 with no Save tap, whereas the single digit 7 earlier
        // needed Save.
        app.Do("type hiveValue 0001");

        app.Until("ApNameNdNum Label \"Orchard #0001\"");
    }

    [Fact]
    public void NotesAndHistoryOfTheHivePageStayWithItsHiveAfterAnotherIsLookedUp()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var orchard = AddApiary(app, user, "Orchard");
        var hive = AddHive(app, user, orchard, "0001");
        AddHive(app, user, orchard, "0002");
        OpenHive(app, user, "0001");
        // Hive 0002 is only looked up, and "back" returns to the task page of 0001 without opening
        // 0002.
        app.Do("swipe " + N(app.Screen(), "Label \"ScanHiveNew\""));
        app.Do("type hiveValue 0002");
        app.Until("ApNameNdNum Label \"Orchard #0002\"");
        app.Do("back");

        Inspect(app, "QuickInspection");
        app.Do("type Des Calm");
        Tap(app, "Button \"Save\"");
        // The quick inspection and the history page both still belong to 0001 after 0002 was
        // looked up.
        app.Until("page HiveTaskPage \"Hive 0001\"");
        Assert.Equal("Calm", Entries(app, hive, "Quick inspection").Single().Text);
        Tap(app, "Label \"View_History\"");
        Assert.StartsWith("page HiveHistoryPage \"HiveHistory [0001]\"", app.Until("Label \"Calm\""));
    }

    [Fact]
    public async Task OfflineTheHiveRecordsWaitOnThePhoneUnderTheNamesTheUploadTakes()
    {
        using var app = new TestApp();
        var hive = OnAHive(app);
        // With the network off, each save shows SavedSuccessfullyLocalDatabase instead of reaching
        // the server. Saved waits for that message and dismisses it before the next step.
        app.Do("network off");
        void Saved() => app.Do("tap " + N(app.Until("Message Label \"SavedSuccessfullyLocalDatabase\""), "Button \"OK\""));

        Tap(app, "Label \"TackPicture\"");
        Saved();
        Inspect(app, "Temperament");
        app.Do("check GD");
        Tap(app, "Button \"Confirm\"");
        Saved();
        Inspect(app, "QuickInspection");
        app.Do("type Des Calm");
        Tap(app, "Button \"Save\"");
        Saved();
        Tap(app, "Button \"ToDo\"");
        app.Do("type Number 3");
        app.Do("type Des Feed");
        Tap(app, "Button \"Save\"");
        Saved();
        Inspect(app, "Inspection");
        app.Until("item 3");
        Tap(app, "Button \"Save\"");
        Saved();
        Inspect(app, "ColonyLoss");
        Tap(app, "Button \"Save\"");
        app.Do("tap " + N(app.Until("popup NewConfirmPopup"), "Yes Button"));
        Saved();
        Inspect(app, "Treatment");
        Tap(app, "Button \"SelectTreatment\"");
        Tap(app, "item 0 \"Oxalic acid\"");
        Tap(app, "Button \"Save\"");
        app.Do("tap " + N(app.Until("popup NewConfirmPopup"), "Yes Button"));
        Saved();

        var types = (await rentaLix.App.Database.Table<LocalDBIndexModel>().ToListAsync()).Select(i => i.Type);
        // Sorted, so the order of saving doesn't matter. There is one index row per saved record,
        // seven in all, under the names the upload uses, such as "Take Pic" and "Quick Insp".
        Assert.Equal(["Colony Loss", "Inspection", "Quick Insp", "Take Pic", "Temperament", "ToDo", "Treatment"], types.Order());
        // Nothing reached the server while the phone was offline.
        Assert.Empty(app.Store.Entries.Where(e => e.HiveId == hive.Id));

        app.Do("network on");
        app.Do("menu");
        Tap(app, "Label \"LocalData\"");
        Tap(app, "Button \"UploadDataOnServer\"");
        // NoDataInLocal after the upload shows the phone's queue is empty.
        app.Until("Label \"NoDataInLocal\"");
        string[] kinds;
        lock (app.Store)
            kinds = app.Store.Entries.Where(e => e.HiveId == hive.Id).Select(e => e.Kind).Order().ToArray();
        Assert.Equal(["Colony loss", "Inspection", "Picture", "Quick inspection", "Temperament", "Treatment"], kinds);
        Assert.Equal("Feed", app.Store.OpenToDos(hive.Id).Single().Text);
    }

    [Fact]
    public async Task OfflineAToDoThePhoneCannotStoreIsNeitherIndexedNorShownAsSaved()
    {
        using var app = new TestApp();
        OnAHive(app);
        app.Do("network off");
        await rentaLix.App.Database.DropTableAsync<QuickWithNotes>();

        Tap(app, "Button \"ToDo\"");
        app.Do("type Number 3");
        app.Do("type Des Feed");
        Tap(app, "Button \"Save\"");

        app.Until("Message Label \"SomethingWentWrongDataIsNotSaved\"");
        // When the record can't be written, no index row is left behind either, so the upload page
        // has nothing to send.
        Assert.Empty(await rentaLix.App.Database.Table<LocalDBIndexModel>().ToListAsync());
    }

    [Fact]
    public async Task AddingAHiveOfflineKeepsItOnThePhone()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var orchard = AddApiary(app, user, "Orchard");
        Scan(app, user + "/0004");
        app.Until("page AddHivePage");
        // The network is turned off only after AddHivePage has opened, so the apiary list is the
        // one already loaded.
        app.Do("network off");

        Tap(app, "Button \"SelectApiary\"");
        Tap(app, "item 0 \"Orchard\"");
        Tap(app, "Button \"SelectHive\"");
        Tap(app, "item 0 \"National\"");
        Tap(app, "Button \"Save\"");
        app.Do("tap " + N(app.Until("Message Label \"DoYouWantTakePicture\""), "BtnN Button \"Skip\""));

        app.Do("tap " + N(app.Until("Message Label \"SavedSuccessfullyLocalDatabase\""), "Button \"OK\""));
        app.Until("page PelmemexView");
        var saved = await rentaLix.App.Database.Table<HiveQrCode>().FirstAsync();
        // The phone keeps the chosen apiary, the type from item 0, and 1 colony though none was
        // typed. Its index row is linked to the record by UniqueID and named "AddHive".
        Assert.Equal((orchard.Id, 1, 1), (saved.ApiaryID, saved.HiveTypeID, saved.Colonies));
        Assert.Equal("AddHive", (await rentaLix.App.Database.Table<LocalDBIndexModel>().FirstAsync(i => i.UniqueID == saved.UniqueID)).Type);
        // The server's hive for 0004 still has no apiary, so the add exists only on the phone.
        Assert.Equal(0, app.Store.FindHive(user + "/0004", null).ApiaryId);
    }
}
