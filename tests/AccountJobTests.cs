// The sign-in, registration, password, profile, device, language and settings jobs (issue 13), run
// through the app's pages against the ApiServer.
using ApiServer;
using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using rentaLix.ViewModels;
using rentaLix.Views;
using Xunit;

namespace fentaTo.Tests;

public class AccountJobTests
{
    // The number on the screen of the first element whose line shows the text.
    static string N(TestApp app, string text) =>
        app.Screen().Split('\n').First(line => line.Contains(text)).Trim().Split(' ')[0];

    /// <summary>
    /// Looks the number up on the current screen first, so the text must be on screen now; First
    /// throws InvalidOperationException when no line contains it. For a line such as `  6 Button
    /// "Next"`, N trims it and takes the part before the first space, giving 6, so the command sent
    /// is tap 6.
    /// </summary>
    static string Tap(TestApp app, string text) => app.Do("tap " + N(app, text));

    /// <summary>
    /// The field is found the same way: a bracketed placeholder such as [Email] finds an empty
    /// entry, and the text an entry shows, such as Entry "mia@example", finds it once it is filled.
    /// </summary>
    static string Type(TestApp app, string field, string value) => app.Do($"type {N(app, field)} {value}");

    /// <summary>
    /// Relies on the log-in page's fixed element numbers: 1 is the user name, 2 the password and 6
    /// the log-in button, while 4 is the check box that one test toggles to forget the name.
    /// Returns the screen after the tap, so callers can look for the popup that follows.
    /// </summary>
    static string LogIn(TestApp app, string user, string password)
    {
        app.Do("type 1 " + user);
        app.Do("type 2 " + password);
        return app.Do("tap 6");
    }

    /// <summary>
    /// Opens the menu and taps the item by its label, then returns the screen that the item opened.
    /// </summary>
    static string Menu(TestApp app, string item)
    {
        app.Do("menu");
        return Tap(app, $"Label \"{item}\"");
    }

    /// <summary>
    /// Settings are reached from the menu through HelpandSupport and its Setting button. The item
    /// there is a button, and the screen after tapping it is returned.
    /// </summary>
    static string Settings(TestApp app, string item)
    {
        Menu(app, "HelpandSupport");
        Tap(app, "Button \"Setting\"");
        return Tap(app, $"Button \"{item}\"");
    }

    // What the phone printed (the browser, the store, settings screens) while the action ran.
    static string Printed(Action action)
    {
        var screen = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(screen); }
        return printed.ToString();
    }

    /// <summary>
    /// Takes the first line that starts with page, wherever it stands in the screen text; First
    /// throws when there is none.
    /// </summary>
    static string PageOf(string screen) => screen.Split('\n').First(line => line.StartsWith("page "));

    /// <summary>
    /// Takes the newest code of that kind the store printed, so a code sent earlier in the test is
    /// not reused; Last throws when none was printed.
    /// </summary>
    static string Code(TestApp app, string kind) => app.Store.Printed.Last(p => p.Kind == kind).Code;

    // The phone's preferences file in the app's data folder (passwords belong in the keystore).
    static string PreferencesFile() => File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "preferences.json"));

    [Fact]
    public void AutoSignInAtLaunchOpensTheRoleStartPageOnlineAndOffline()
    {
        using var app = new TestApp();
        app.SignIn("INSPECTOR-2099");
        // The sign-in password must not be in the preferences file, because the stub keeps secure
        // storage in its own securestorage.json beside it.
        Assert.DoesNotContain("Hive2099x", PreferencesFile());

        // After a restart the app first shows OneTimeLoginPage and then signs in by itself; the
        // text Until returns on the way to the start page must not mention LoginPage.
        app.Restart();
        Assert.IsType<OneTimeLoginPage>(app.Phone.FirstPage);
        Assert.DoesNotContain("LoginPage", app.Until("page AdministratorPage"));

        // With the phone's network switched off, the stored sign-in still reaches the start page.
        app.Restart(network: false);
        app.Until("page AdministratorPage");

        // With the phone online but Backend(false), the automatic sign-in does not get through and
        // the app ends on LoginPage.
        app.Backend(false);
        app.Restart();
        app.Until("page LoginPage");
    }

    [Fact]
    public void AutoSignInWhoseDownloadLosesTheConnectionOpensTheStartPageAndKeepsThePhonesData()
    {
        using var app = new TestApp();
        var user = app.Store.ByName(app.SignIn("PRO-2099"));
        // Taken before Restart, so only a session the restart creates has a later LoginTime; the
        // session that SignIn made is older.
        var started = DateTime.Now;
        app.Restart();
        // The connection goes once the device is signed in again, before the data is downloaded.
        for (var end = DateTime.Now.AddSeconds(30); DateTime.Now < end; Thread.Sleep(1))
            lock (app.Store)
                if (app.Store.Sessions.Any(s => s.UserId == user.Id && s.LoginTime > started))
                {
                    // The backend is cut as soon as the new session shows up. If none appears
                    // within the 30 seconds, the loop ends with the backend still up.
                    app.Backend(false);
                    break;
                }
        app.Until("page HomePage");
        // Four items still in the local database show that the phone's data was kept.
        Assert.Equal(4, rentaLix.App.Database.Table<rentaLix.Model.ItemModelNew>().CountAsync().Result);
    }

    [Fact]
    public void AutoSignInWaitsOnTheUpdatePromptLaterGoesOnAndARequiredUpdateOnlyOpensTheStore()
    {
        using var app = new TestApp();
        app.SignIn("PRO-2099");
        // This update is optional: auto sign-in waits on the prompt until Later is tapped, then
        // reaches HomePage.
        app.Store.AppVersion = new AppVersion("1.1", "1.0");
        app.Restart();
        Tap(app, "Button \"Later\"");
        app.Until("page HomePage");

        // Raising the second number to match the first makes the update required. Later is gone,
        // UpdateNow only prints that the store opens, and the app stays on OneTimeLoginPage.
        app.Store.AppVersion = new AppVersion("1.1", "1.1");
        app.Restart();
        var screen = app.Until("Button \"UpdateNow\"");
        Assert.DoesNotContain("Later", screen);
        Assert.Contains("[phone] opens https://play.google.com/store/apps/details?id=com.beewatch.dornetor", Printed(() => Tap(app, "Button \"UpdateNow\"")));
        Assert.StartsWith("page OneTimeLoginPage", app.Screen());

        app.Store.AppVersion = null; // the version check fails
        app.Restart();
        app.Until("page HomePage");
    }

    [Fact]
    public void LogInWithTheRememberedNameOpensTheStartPageWithTheMenu()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        Menu(app, "Logout");
        app.Do("tap Yes");

        var screen = app.Until("page LoginPage");
        Assert.Contains($"Entry \"{user}\"", screen);
        // No password is typed: the prefilled name and a tap on 6 are enough to sign in. The menu
        // page comes first, with HomePage behind it.
        screen = app.Do("tap 6");
        Assert.StartsWith("page ContentPage \"Menu\"", screen);
        Assert.Contains("Label \"ScanHiveNew\"", screen);
        Assert.StartsWith("page HomePage", app.Do("back"));
    }

    [Fact]
    public void LogInRefusesBlankFieldsAWrongPasswordAndNoNetworkAndForgetsTheNameWithoutRememberMe()
    {
        using var app = new TestApp();
        var user = app.Register("PRO-2099");
        app.Until("page LoginPage");

        // Tapping 6 with both fields blank shows the blank-field message. OK closes that one,
        // while back closes the popups after it.
        Assert.Contains("Message Label \"UsernameandPasswordshould\"", app.Do("tap 6"));
        Tap(app, "Button \"OK\"");
        Assert.Contains("Message Label \"The user name or the password is wrong.\"", LogIn(app, user, "Wrong1234"));
        app.Do("back");
        // network off switches the stub phone's connection off, so the log-in tap shows the No
        // Internet heading.
        app.Do("network off");
        Assert.Contains("Heading Label \"No Internet\"", app.Do("tap 6"));
        app.Do("back");
        app.Do("network on");

        // Toggling element 4, the remember-me box, makes the later log-out leave the name field
        // empty, which shows up as its [UserName] placeholder.
        app.Do("check 4");
        LogIn(app, user, "Hive2099x");
        app.Until("page ContentPage \"Menu\"");
        Tap(app, "Label \"Logout\"");
        app.Do("tap Yes");
        Assert.Contains("Entry [UserName]", app.Until("page LoginPage"));
    }

    [Fact]
    public void TwoStepCodeAtLogInIsAskedForAndAWrongCodeIsRefused()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        // TwoStep 3 turns two-step verification on for the account, and 0 is off, as the settings
        // test shows. The mobile number is set so that the prompt names it.
        app.Store.ByName(user).TwoStep = 3;
        app.Store.ByName(user).Mobile1 = "07700900123";
        Menu(app, "Logout");
        app.Do("tap Yes");
        app.Until("page LoginPage");

        var screen = app.Do("tap 6");
        Assert.Contains("A6digitCodeMobileEmail test@example.org andmobilenumber 07700900123", screen);
        Assert.Contains("validationtext Label \"PleaseEnterVerificationCode\"", Tap(app, "Button \"Confirm\""));
        // ET_otp is addressed by name rather than number. 000000 is refused, and the newest
        // printed one-time code is then accepted.
        app.Do("type ET_otp 000000");
        Assert.Contains("validationtext Label \"OTPWrong\"", Tap(app, "Button \"Confirm\""));
        app.Do("type ET_otp " + Code(app, "one-time code"));
        Tap(app, "Button \"Confirm\"");
        app.Until("page ContentPage \"Menu\"");
    }

    [Fact]
    public void ExpiredSubscriptionAsksToRenewAndTheRenewalIsRefused()
    {
        using var app = new TestApp();
        var user = app.Register("PRO-2020");
        app.Until("page LoginPage");
        // The PRO-2020 account's expiry is already past (checked below), so even the right
        // password ends at the expired message.
        Assert.Contains("Message Label \"Your_subscription_has_been_expired\"", LogIn(app, user, "Hive2099x"));

        app.Do("tap Yes");
        Assert.Contains("EmailError Label", Tap(app, "Button \"Renew\""));
        app.Do("type Email someone@example");
        // The email error stays while other fields are typed and clears only once the address is
        // valid.
        Assert.Contains("EmailError Label", app.Do("type AccessCode PRO-2099"));
        app.Do("type Email test@example.org");
        var screen = Tap(app, "Button \"Renew\"");

        // The server refuses the renewal, and the account's expiry stays in the past.
        Assert.Contains("ErrLabel Label \"A subscription cannot be renewed here.\"", screen);
        Assert.True(app.Store.ByName(user).Expiry < DateTime.Today);
        Assert.StartsWith("page LoginPage", app.Do("back"));
    }

    [Fact]
    public void FirstSignInChangesTheIssuedPasswordOnlyForAStrongMatchingOne()
    {
        using var app = new TestApp();
        // password: null leaves the password to the store, and the test reads it back from there
        // to sign in.
        var user = app.Register("PRO-2099", password: null);
        app.Until("page LoginPage");
        LogIn(app, user, app.Store.ByName(user).Password);
        Assert.Contains($"Label \"{user}\"", Tap(app, "Button \"OK\""));

        Type(app, "[NewPassword]", "weakpass");
        Type(app, "[ConfirmPassword]", "weakpass");
        // A weak but matching pair is refused, and the page stays open.
        Assert.Contains("Label \"Weak\"", Tap(app, "Button \"Save\""));
        Assert.StartsWith("page FirstTimeChangePassword", app.Screen());
        app.Do("type 2 Better2099");
        // Changing one masked field so it differs from the other shows the mismatch label. Once
        // both hold the same strong value, the save goes through and the server keeps that
        // password.
        Assert.Contains("Label \"PasswordAndConfirmPasswordShouldMatch\"", Type(app, "Entry \"********\"", "Better2098"));
        app.Do("type 2 Better2098");
        Assert.Contains("Message Label \"PasswordChangedSuccessfully\"", Tap(app, "Button \"Save\""));

        Assert.Equal("Better2098", app.Store.ByName(user).Password);
        Tap(app, "Button \"OK\"");
        app.Do("tap 6");
        app.Until("page ContentPage \"Menu\"");
    }

    [Fact]
    public void SignUpProfileIsCompletedWithAPostcodeAndACountry()
    {
        using var app = new TestApp();
        var user = app.Register("TREATER-2099");
        var account = app.Store.ByName(user);
        account.IsSignUpCompleted = false;
        account.ZipCode = null;
        account.CountryId = 99; // no longer in the country list
        app.Until("page LoginPage");
        // Because the account is marked unfinished, log-in opens CompleteSignUpPopup instead of
        // the start page.
        Assert.Contains("popup CompleteSignUpPopup", LogIn(app, user, "Hive2099x"));

        Assert.Contains("Message Label \"EnterPostCode\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");
        app.Do("type PostCode BT1 1AA");
        app.Do("tap Country");
        // Ireland is item 1 and is stored as country 2; the other tests use item 0, United
        // Kingdom, as 1 and item 2, Spain, as 3.
        Tap(app, "item 1 \"Ireland\"");
        // Checking FeMale stores Sex as Female.
        app.Do("check FeMale");
        Assert.Contains("Message Label \"AccountUpdatedSuccessfuly\"", Tap(app, "Button \"Save\""));
        Tap(app, "Button \"OK\"");

        app.Until("page HomePage");
        Assert.True(account.IsSignUpCompleted);
        Assert.Equal(("BT1 1AA", 2, "Female"), (account.ZipCode, account.CountryId, account.Sex));
    }

    [Fact]
    public void RegisteringWithAnAccessKeyIssuesAPasswordThatSignsIn()
    {
        using var app = new TestApp();
        app.Until("page LoginPage");
        app.Do("type 1 hana");
        Tap(app, "Button \"ChangeLanguage\"");
        Tap(app, "Label \"Close\"");
        Tap(app, "Button \"Signup\"");
        app.Do("type 1 COLLECTOR-2099");
        Tap(app, "Button \"Next\"");
        Type(app, "[FirstName]", "Mia");
        Type(app, "[LastName]", "Stone");
        // The date of birth is typed as day, month and year digits, so 24121990 is stored as
        // 24-Dec-1990.
        app.Do("type birthdate 24121990");
        Type(app, "[Email]", "mia@example.org");
        Tap(app, "[SelectCountry]");
        Tap(app, "item 0 \"United Kingdom\"");
        Type(app, "[MobileNumber]", "07700900123");
        Type(app, "[PostCode]", "SW1A 1AA");
        Assert.Contains("Message Label \"Yourusercredentials\"", Tap(app, "Button \"Signup\""));

        var user = app.Store.Users.Last();
        // COLLECTOR-2099 gives RoleID 14 and the SwarmCollector flag, and United Kingdom, item 0,
        // gives country 1.
        Assert.Equal(("Mia", "Stone", "24-Dec-1990", 1, 14, true), (user.FName, user.LName, user.strDOB, user.CountryId, user.RoleID, user.SwarmCollector));
        Assert.Contains($"Entry \"{user.UserName}\"", Tap(app, "Button \"OK\""));
        // The issued password is read from what the store printed. Signing in with it leads to
        // FirstTimeChangePassword.
        app.Do("type 2 " + Code(app, "password"));
        app.Do("tap 6");
        Tap(app, "Button \"OK\"");
        Assert.StartsWith("page FirstTimeChangePassword", app.Screen());
    }

    [Fact]
    public void RegistrationChecksTheKeyTheNamesTheDateOfBirthTheEmailAndTheMobile()
    {
        using var app = new TestApp();
        app.Until("page LoginPage");
        Tap(app, "Button \"Signup\"");
        // On the sign-up page, element 1 is the access code and 2 its Next button. An empty code
        // and an unknown one are both refused.
        Assert.Contains("Label \"Please enter Access Code\"", app.Do("tap 2"));
        app.Do("type 1 NOSUCH-1");
        Assert.Contains("Message Label \"This access code is not valid.\"", app.Do("tap 2"));
        Tap(app, "Button \"OK\"");
        app.Do("type 1 PRO-2099");
        app.Do("tap 2");

        var screen = Tap(app, "Button \"Signup\"");
        Assert.Contains("Label \"EnterFirstName\"", screen);
        Assert.Contains("Label \"EnterLastName\"", screen);
        // Read as day, month and year, 05132001 has month 13 and is refused; 0101 followed by next
        // year is a future date.
        Assert.Contains("Label \"DateOfBirthIncorrect\"", app.Do("type birthdate 05132001"));
        Assert.Contains("Label \"EnterPastDate\"", app.Do("type birthdate 0101" + (DateTime.Today.Year + 1)));
        Type(app, "[FirstName]", "Mia");
        Type(app, "[LastName]", "Stone");
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("ar-SA"); // a phone in Arabic (Saudi Arabia), its own calendar
        // 05032001, the fifth of March 2001, must still pass as a past date while the thread
        // culture uses another calendar.
        screen = app.Do("type birthdate 05032001");
        Assert.DoesNotContain("EnterPastDate", screen);
        Assert.Contains("Label \"PleaseenteryourvalidEmail\"", Type(app, "[Email]", "mia@example"));
        Type(app, "Entry \"mia@example\"", "mia@example.org");
        Type(app, "[MobileNumber]", "12345");
        Assert.Contains("Label \"MobileNumbervalid\"", Tap(app, "Button \"Signup\""));
        CultureInfo.DefaultThreadCurrentCulture = null;
        // None of the refused attempts created the user, and Cancel asks for confirmation before
        // leaving.
        Assert.DoesNotContain(app.Store.Users, u => u.FName == "Mia");
        Assert.Contains("popup ConfirmPopupYesNo", Tap(app, "Button \"Cancel\""));
    }

    [Fact]
    public void RegistrationShowsAFailedCountryListOrDiallingCodeAndLoadsTheListAgainAtTheTap()
    {
        using var app = new TestApp();
        var countries = app.Store.Countries;
        // With Countries null the store has no list to serve, so entering a valid key ends in an
        // alert.
        app.Store.Countries = null;
        app.Until("page LoginPage");
        Tap(app, "Button \"Signup\"");
        app.Do("type 1 PRO-2099");
        Assert.Contains("popup AlertPop_Up", app.Do("tap 2"));
        Tap(app, "Button \"OK\"");
        app.Store.Countries = countries;
        // Tapping the country field after the failure loads the list again, now that the store has
        // it.
        Tap(app, "[SelectCountry]");
        Tap(app, "[SelectCountry]");
        // Choosing a country with Backend(false) shows an alert, yet the field still shows
        // Ireland.
        app.Backend(false);
        var screen = Tap(app, "item 1 \"Ireland\"");
        Assert.Contains("popup AlertPop_Up", screen);
        Assert.Contains("Entry \"Ireland\"", screen);
    }

    [Fact]
    public void AForgottenPasswordIsResetWithTheMailedCode()
    {
        using var app = new TestApp();
        var user = app.Register("PRO-2099");
        app.Until("page LoginPage");
        Tap(app, "Button \"Forgotpassword\"");
        // Next with no user name is refused.
        Assert.Contains("Message Label \"Usrenamecantbe\"", Tap(app, "Button \"Next\""));
        Tap(app, "Button \"OK\"");
        app.Do("type 1 " + user);
        Tap(app, "Button \"Next\"");

        Type(app, "[VerificationCode]", "000000");
        Assert.Contains("Message Label \"The code is wrong or has expired.\"", Tap(app, "Button \"Next\""));
        Tap(app, "Button \"OK\"");
        // The wrong code's entry is found by the text it shows and overwritten with the newest
        // reset code the store printed.
        Type(app, "Entry \"000000\"", Code(app, "reset code"));
        Tap(app, "Button \"Next\"");
        Type(app, "[NewPassword]", "weakpass");
        Type(app, "[ConfirmPassword]", "weakpass");
        Assert.Contains("Message Label \"Passwordistooweak\"", Tap(app, "Button \"Reset\""));
        Tap(app, "Button \"OK\"");
        // Here 1 is the new password field, and the confirm field is found by its masked text.
        app.Do("type 1 Renewed2099");
        Type(app, "Entry \"********\"", "Renewed2099");

        var screen = Tap(app, "Button \"Reset\"");
        // A good reset returns to LoginPage with the name filled in, and tap 6 alone then signs in
        // with the new password.
        Assert.StartsWith("page LoginPage", screen);
        Assert.Contains($"Entry \"{user}\"", screen);
        Assert.Equal("Renewed2099", app.Store.ByName(user).Password);
        app.Do("tap 6");
        app.Until("page ContentPage \"Menu\"");
    }

    [Fact]
    public void LanguageChosenAtLogInIsKeptForTheNextStartAndCanBeChangedBack()
    {
        using var app = new TestApp();
        app.Until("page LoginPage");
        app.Do("type 1 someone");
        Tap(app, "Button \"ChangeLanguage\"");
        // The radio button's number is looked up by its label, where ( ) marks it as not chosen;
        // after the restart, (o) marks the choice that was kept.
        app.Do("check " + N(app, "RadioButton ( ) \"Español\""));
        var screen = Tap(app, "Button \"OK\"");

        Assert.Contains("Entry \"someone\"", screen);
        // The choice is kept in three preferences, with CountryId as a string, and the name typed
        // before the change survives it.
        Assert.Equal(("Español", "es", "2"), (Preferences.Get("Country", ""), Preferences.Get("CountryCode", ""), Preferences.Get("CountryId", "")));
        app.Restart();
        app.Until("page LoginPage");
        Assert.Contains("RadioButton (o) \"Español\"", Tap(app, "Button \"ChangeLanguage\""));
        app.Do("check " + N(app, "RadioButton ( ) \"English\""));
        Tap(app, "Button \"OK\"");
        Assert.Equal("en", Preferences.Get("CountryCode", ""));
    }

    [Fact]
    public void LanguageChosenInSettingsReturnsToTheRoleStartPage()
    {
        using var app = new TestApp();
        app.SignIn("INSPECTOR-2099");
        // The inspector's start page has the Setting button itself, so the route through the menu
        // used by the Settings helper is not needed.
        Tap(app, "Button \"Setting\"");
        Tap(app, "Button \"ChangeLanguage\"");
        app.Do("check " + N(app, "RadioButton ( ) \"Español\""));
        Tap(app, "Button \"OK\"");
        app.Until("page AdministratorPage");
        Assert.Equal("es", Preferences.Get("CountryCode", ""));
    }

    [Fact]
    public void UpdateBannerAtLogInOpensTheStoreOrIsPutOff()
    {
        using var app = new TestApp();
        // Set before Restart, so the log-in page shows the banner without any sign-in.
        app.Store.AppVersion = new AppVersion("1.1", "1.0");
        app.Restart();
        app.Until("Label \"NewAppUpdate\"");

        Assert.Contains("[phone] opens https://play.google.com/store/apps/details?id=com.beewatch.dornetor", Printed(() => Tap(app, "Button \"UpdateNow\"")));
        Assert.DoesNotContain("NewAppUpdate", Tap(app, "Button \"Later\""));
    }

    [Fact]
    public void LogOutEndsTheDeviceSessionAndTheNextStartAsksToSignIn()
    {
        using var app = new TestApp();
        var user = app.SignIn("TREATER-2099");
        var session = app.Store.Sessions.Last();
        Menu(app, "Logout");
        app.Do("tap Yes");

        app.Until("page LoginPage");
        Assert.True(session.LoggedOut);
        // The default x would fail this check if the token were missing, so the key must be there
        // with an empty value.
        Assert.Empty(Preferences.Get("access_token", "x"));
        app.Restart();
        // The user name is still offered after the restart, but the app asks for a sign-in.
        Assert.Contains($"Entry \"{user}\"", app.Until("page LoginPage"));
    }

    [Fact]
    public void LogOutOfflineIsSentWhenALogInPageOpensOnline()
    {
        using var app = new TestApp();
        app.SignIn("TREATER-2099");
        var session = app.Store.Sessions.Last();
        app.Do("network off");
        Menu(app, "Logout");
        app.Do("tap Yes");
        app.Until("page LoginPage");
        // Offline, the log-out reaches LoginPage, but the server's session stays open.
        Assert.False(session.LoggedOut);

        app.Do("network on");
        // Closing the language popup with OK opens a log-in page again, now online, and the
        // pending log-out is sent.
        Tap(app, "Button \"ChangeLanguage\"");
        Tap(app, "Button \"OK\"");
        app.Until("page LoginPage");
        Assert.True(session.LoggedOut);
    }

    [Fact]
    public void ProfileShowsTheAccountAndAnEditIsSavedAndShown()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        Menu(app, "HelpandSupport");
        var screen = Tap(app, "Button \"MyAccount\"");
        Assert.Contains($"Label \"{user}\"", screen);
        Assert.Contains("Label \"test@example.org\"", screen);

        Tap(app, "Button \"EditProfile\"");
        // The last name is typed as smith but is stored and shown as Smith.
        app.Do("type LName smith");
        Tap(app, "[SelectCountry]");
        Tap(app, "item 2 \"Spain\"");
        Type(app, "[MobileNo1]", "0612345678");
        screen = Tap(app, "Button \"UpdateProfile\"");

        Assert.StartsWith("page MyProfilePage", screen);
        Assert.Contains("Label \"Test Smith\"", screen);
        Assert.Contains("Label \"Spain\"", screen);
        // The shown mobile is Spain's dialling code +34 put before the number as typed, leading
        // zero included, while the store keeps the number without the code.
        Assert.Contains("Label \"+340612345678\"", screen);
        Assert.Equal(("Smith", 3, "0612345678"), (app.Store.ByName(user).LName, app.Store.ByName(user).CountryId, app.Store.ByName(user).Mobile1));
    }

    [Fact]
    public void ProfileEditNeedsTheFieldsAndShowsTheServersMobileError()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        Menu(app, "HelpandSupport");
        Tap(app, "Button \"MyAccount\"");
        // With Backend(false) the country list cannot load, so tapping the field shows an alert.
        // Back online the list opens, and choosing a country offline again fails the same way.
        app.Backend(false);
        Tap(app, "Button \"EditProfile\"");
        Assert.Contains("popup AlertPop_Up", Tap(app, "[SelectCountry]"));
        Tap(app, "Button \"OK\"");
        app.Backend(true);
        Tap(app, "[SelectCountry]");
        app.Backend(false);
        Assert.Contains("popup AlertPop_Up", Tap(app, "item 0 \"United Kingdom\""));
        Tap(app, "Button \"OK\"");
        app.Backend(true);
        // type FName with no value empties the field.
        app.Do("type FName");
        Assert.Contains("Label \"EnterFirstName\"", Tap(app, "Button \"UpdateProfile\""));
        app.Do("type FName Test");

        var screen = Tap(app, "Button \"UpdateProfile\"");
        Assert.DoesNotContain("EnterFirstName", screen);
        Assert.Contains("Label \"MobileNumbervalid\"", screen);
        // The entry shows AB1 2CD, and a dash in it makes the postcode invalid until it is typed
        // back.
        Assert.Contains("Label \"PleaseEnterValidPostCode\"", Type(app, "Entry \"AB1 2CD\"", "AB1-2CD"));
        Type(app, "Entry \"AB1-2CD\"", "AB1 2CD");
        Type(app, "[MobileNo1]", "123");
        // With the country chosen offline still in place, saving ends in an alert, and OK leaves
        // no activity indicator behind.
        Assert.Contains("popup AlertPop_Up", Tap(app, "Button \"UpdateProfile\""));
        Assert.DoesNotContain("ActivityIndicator", Tap(app, "Button \"OK\""));
        // Once the country is chosen again online, the save reaches the server. Its mobile message
        // shows on EditAccount, and nothing is stored.
        Tap(app, "Entry \"United Kingdom\"");
        Tap(app, "item 0 \"United Kingdom\"");
        screen = Tap(app, "Button \"UpdateProfile\"");

        Assert.Contains("Label \"Enter a mobile number of 10 to 12 digits.\"", screen);
        Assert.StartsWith("page EditAccount", screen);
        Assert.Null(app.Store.ByName(user).Mobile1);
    }

    [Fact]
    public void DeletingTheAccountTakesTwoConfirmationsAndEndsOnTheLogInPage()
    {
        using var app = new TestApp();
        var user = app.SignIn("BYSTANDER-2099");
        Menu(app, "HelpandSupport");
        Tap(app, "Button \"MyAccount\"");
        Tap(app, "Button \"Delete\"");
        // BtnY on the first popup opens DeleteAccPopup, a second confirmation.
        Assert.Contains("popup DeleteAccPopup", app.Do("tap BtnY"));

        Tap(app, "Button \"Delete\"");
        Assert.Contains("page LoginPage", app.Until("Message Label \"Your_account_deleted\""));
        // After the deletion the window's page is a NavigationPage, the user is gone from the
        // store and the stored Username is empty; the default x would fail the check if the key
        // were missing.
        Assert.IsType<NavigationPage>(Application.Current.Windows[0].Page);
        Assert.Null(app.Store.ByName(user));
        Assert.Empty(Preferences.Get("Username", "x"));
    }

    [Fact]
    public void PasswordChangedInSettingsIsUsedAtTheNextLogIn()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        Settings(app, "ChangePassword");
        Type(app, "[CurrentPassword]", "Hive2099x");
        Type(app, "[NewPassword]", "Changed2099");
        Type(app, "[ConfirmNewpassword]", "Changed2099");
        Assert.Contains("Message Label \"Yourpasswordhasbeenchanged\"", Tap(app, "Button \"ChangePassword\""));

        // OK signs the user out to LoginPage with the name kept. tap 6 then signs in with the new
        // password without it being typed, and that password is not in the preferences file.
        var screen = Tap(app, "Button \"OK\"");
        Assert.StartsWith("page LoginPage", screen);
        Assert.Contains($"Entry \"{user}\"", screen);
        Assert.Equal("Changed2099", app.Store.ByName(user).Password);
        app.Do("tap 6");
        app.Until("page ContentPage \"Menu\"");
        Assert.DoesNotContain("Changed2099", PreferencesFile());
    }

    [Fact]
    public void PasswordChangeInSettingsChecksEmptyFieldsTheCurrentPasswordAMismatchAndStrength()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        var screen = Settings(app, "ChangePassword");
        // Empty fields give all three labels at once.
        screen = Tap(app, "Button \"ChangePassword\"");
        Assert.Contains("Label \"Currentpasswordcantbeempty\"", screen);
        Assert.Contains("Label \"Newpasswordcanempty\"", screen);
        Assert.Contains("Label \"ConfirmPasswordempty\"", screen);

        Type(app, "[CurrentPassword]", "NotMine99");
        Type(app, "[NewPassword]", "weakpass");
        Type(app, "[ConfirmNewpassword]", "weakpass");
        Assert.Contains("Label \"CurrentPasswordisnotvalid\"", Tap(app, "Button \"ChangePassword\""));
        // 1 is the current-password field. With it right, the weak new password is refused next,
        // and changing the masked confirm entry gives the mismatch label.
        app.Do("type 1 Hive2099x");
        Assert.Contains("Message Label \"Passwordistooweak\"", Tap(app, "Button \"ChangePassword\""));
        Tap(app, "Button \"OK\"");
        Type(app, "Entry \"********\"", "Changed2099");
        Assert.Contains("Label \"ConfirmpasswordSame\"", Tap(app, "Button \"ChangePassword\""));
        // None of the refused attempts changed the stored password.
        Assert.Equal("Hive2099x", app.Store.ByName(user).Password);
    }

    [Fact]
    public void TwoStepVerificationIsTurnedOffAndOnInSettings()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        app.Store.ByName(user).TwoStep = 3;
        // Two-step is turned on in the store after sign-in, and the ChangePassword settings page
        // shows it as enabled.
        Assert.Contains("Label \"Two_step_verification_Enabled\"", Settings(app, "ChangePassword"));

        // Each toggle asks for confirmation and BtnY confirms it, so the store goes from 3 to 0
        // and back to 3.
        Tap(app, "Button \"step_verification\"");
        Assert.Contains("Message Label \"Two_step_verification_is_Disabled\"", app.Do("tap BtnY"));
        Assert.Equal(0, app.Store.ByName(user).TwoStep);
        Tap(app, "Button \"OK\"");
        Tap(app, "Button \"step_verification\"");
        Assert.Contains("Message Label \"Two_step_verification_Enabled_successfully\"", app.Do("tap BtnY"));
        Assert.Equal(3, app.Store.ByName(user).TwoStep);
        Assert.Contains("Label \"Two_step_verification_Enabled\"", Tap(app, "Button \"OK\""));
    }

    [Fact]
    public void TwoStepPromptAfterSignInEnablesItOrWhenToldNotAgainStaysAway()
    {
        using var app = new TestApp();
        var first = app.Register("PRO-2099");
        // IsFisrtTime is set to false before each log-in and before the restart. With it false,
        // the sign-in is followed by the two-step offer, and BtnY turns two-step on (3).
        ViewModelBase.IsFisrtTime = false;
        app.Until("page LoginPage");
        LogIn(app, first, "Hive2099x");
        app.Do("tap BtnY");
        Assert.Equal(3, app.Store.ByName(first).TwoStep);

        Menu(app, "Logout");
        app.Do("tap Yes");
        var second = app.Register("PRO-2099");
        ViewModelBase.IsFisrtTime = false;
        app.Until("page LoginPage");
        Assert.Contains("popup ConfirmPopupWithCheckBox", LogIn(app, second, "Hive2099x"));
        // Ticking NotNow_checkBox before BtnN keeps the prompt away after a restart, and two-step
        // stays off.
        app.Do("check NotNow_checkBox");
        app.Do("tap BtnN");
        ViewModelBase.IsFisrtTime = false;
        app.Restart();
        Assert.DoesNotContain("popup", app.Until("page HomePage"));
        Assert.Equal(0, app.Store.ByName(second).TwoStep);
    }

    [Fact]
    public void ActiveDevicesListsTheSessionsAndLogsOutAnotherOrThisOne()
    {
        using var app = new TestApp();
        var user = app.SignIn("PRO-2099");
        // A second session of the same user, added straight to the store, is listed as another
        // device beside CurrentDevice.
        var other = new Session { Id = app.Store.NewId(), UserId = app.Store.ByName(user).Id, DeviceToken = "other", PhoneModel = "other phone", LoginTime = DateTime.Now };
        app.Store.Sessions.Add(other);
        Menu(app, "HelpandSupport");
        var screen = Tap(app, "Button \"ActiveDevice\"");
        Assert.Contains("Label \"other phone\"", screen);
        Assert.Contains("Label \"CurrentDevice\"", screen);

        // The device's log-out button is two element numbers after its label, so with the label at
        // 12 the command is tap 14.
        var logOut = "tap " + (int.Parse(N(app, "Label \"other phone\"")) + 2);
        // Offline, the log-out fails with an alert and the device stays listed. Online, the same
        // tap removes it and marks its session logged out.
        app.Backend(false);
        Assert.Contains("popup AlertPop_Up", app.Do(logOut));
        Assert.Contains("Label \"other phone\"", Tap(app, "Button \"OK\""));
        app.Backend(true);
        Assert.DoesNotContain("other phone", app.Do(logOut));
        Assert.True(other.LoggedOut);
        // The Logout button ends this device's session as well, so all the user's sessions end up
        // logged out and UserID is stored as 0; the default -1 would fail the check if the key
        // were gone.
        Tap(app, "Button \"Logout\"");
        app.Until("page LoginPage");
        Assert.All(app.Store.Sessions.Where(s => s.UserId == other.UserId), s => Assert.True(s.LoggedOut));
        Assert.Equal(0, Preferences.Get("UserID", -1));
    }

    [Fact]
    public void DarkDisplayIsOfferedWithoutASystemThemeAndKeptForTheNextStart()
    {
        // THEME=Unspecified makes the stub's RequestedTheme Unspecified, which is when the dark
        // switch is offered. The finally block clears it so later tests get Light again.
        Environment.SetEnvironmentVariable("THEME", "Unspecified");
        try
        {
            using var app = new TestApp();
            app.SignIn("PRO-2099");
            Settings(app, "DisplayMode");
            app.Do("check Switch");
            Assert.Equal(AppTheme.Dark, Application.Current.UserAppTheme);

            // The dark choice survives a restart.
            app.Restart();
            app.Until("page HomePage");
            Assert.Equal(AppTheme.Dark, Application.Current.UserAppTheme);
        }
        finally
        {
            Environment.SetEnvironmentVariable("THEME", null);
        }
    }

    [Fact]
    public void SettingsCheckAndOpenTheGpsAndNotificationSettings()
    {
        using var app = new TestApp();
        app.SignIn("TREATER-2099");
        // Without THEME the stub reports Light, so DisplayMode is not offered, and checking
        // location accuracy shows the beGPSonly message.
        Assert.DoesNotContain("DisplayMode", Settings(app, "CheckLocationAccuarcy"));
        Assert.Contains("Message Label \"beGPSonly\"", app.Screen());
        Tap(app, "Button \"OK\"");
        Assert.Contains("Message Label \"Notificationisenabled\"", Tap(app, "Button \"CheckNotification\""));
        Tap(app, "Button \"OK\"");

        // Both Change buttons open settings screens through the stub launcher, and Printed catches
        // the lines it writes.
        Assert.Contains("[phone] opens android.settings.LOCATION_SOURCE_SETTINGS", Printed(() => Tap(app, "Button \"ChangeLocationAccuarcy\"")));
        Assert.Contains("[phone] opens android.settings.APP_NOTIFICATION_SETTINGS", Printed(() => Tap(app, "Button \"ChangeNotification\"")));
    }

    [Fact]
    public void UserGuideShowsTheGuideOfTheRoleAndLanguage()
    {
        using var app = new TestApp();
        app.SignIn("INSPECTOR-2099");
        // CountryId is set directly, without the language screen, and the guide URL picks it up.
        Preferences.Set("CountryId", "2");
        var screen = Tap(app, "Button \"UserGuide\"");
        Assert.Contains("url WebView https://login.hivewatch.example/beewatch/#/Home/userguideapp/20/2/0", screen);
    }

    // The tiles and menu items each role sees; the pages named after them are opened through both, where shown.
    [Theory]
    [InlineData("PRO-2099", "ScanHiveNew Apiaries ToDo Map Swarms Reporting HelpandSupport LocalData",
        "Home Reporting ScanHiveNew Apiaries ToDo SendSwarmAlert SwarmRequest Map Message HelpandSupport LocalData Logout",
        "Home:HomePage ScanHiveNew:PelmemexView Apiaries:ApiaryMapPage ToDo:TodoPage Map:MapPage Swarms:SwarmPage Reporting:EnvironmentalPage SendSwarmAlert:SwarmAlert SwarmRequest:SwarmRequest Message:MessagePage HelpandSupport:AdministratorPage LocalData:LocalDataPage")]
    [InlineData("COLLECTOR-2099", "ScanHiveNew Apiaries ToDo Map Swarms Reporting HelpandSupport LocalData",
        "Home Reporting ScanHiveNew Apiaries ToDo Swarms Map Message HelpandSupport LocalData Logout", "")]
    [InlineData("TREATER-2099", "RecordTreatment Map Swarms Reporting HelpandSupport LocalData",
        "Home Reporting RecordTreatment SendSwarmAlert Map Message HelpandSupport LocalData Logout", "RecordTreatment:RecordTreatmentMap")]
    [InlineData("BYSTANDER-2099", "Map SendSwarmAlert ActivitySummary Reporting HelpandSupport",
        "Home Reporting SendSwarmAlert ActivitySummary Map Message HelpandSupport Logout", "Map:WebViewPage ActivitySummary:ActivitySummary")]
    [InlineData("INSPECTOR-2099", null, "Home Inspection HelpandSupport Logout", "Inspection:PelmemexView")]
    [InlineData("SWARMWATCH-2099", null, "Home Swarms Message HelpandSupport LocalData Logout", "")]
    public void MenuItemsAndHomeTilesOfEachRoleOpenTheirPages(string code, string tiles, string menu, string pages)
    {
        // Gives the pages that ask for a position one to read; PhoneGeolocation returns null
        // without it.
        Environment.SetEnvironmentVariable("LOCATION", "51.5,-0.12");
        using var app = new TestApp();
        app.SignIn(code);
        // Order counts here, because the titles are joined with spaces and compared with the whole
        // expected string.
        Assert.Equal(menu, string.Join(' ', Titles(app.Do("menu"))));
        app.Do("back");
        // tiles is null for the roles whose home page is not checked here.
        if (tiles != null)
            Assert.Equal(tiles, string.Join(' ', Titles(Menu(app, "Home"))));

        // Each pair gives a title and the page it opens, as in Map:WebViewPage. A title found in
        // both the tiles and the menu is opened both ways, and an empty pages string checks no
        // page.
        foreach (var page in pages.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':')))
        {
            if (tiles?.Split(' ').Contains(page[0]) == true)
            {
                Menu(app, "Home");
                Assert.StartsWith("page " + page[1], PageOf(Tap(app, $"Label \"{page[0]}\"")));
            }
            if (menu.Split(' ').Contains(page[0]))
                Assert.StartsWith("page " + page[1], PageOf(Menu(app, page[0])));
        }
        Environment.SetEnvironmentVariable("LOCATION", null);
    }

    // The titles of the menu items or home tiles on the screen.
    static IEnumerable<string> Titles(string screen)
    {
        // Menu items are the labels whose previous line ends with Grid, and on HomePage every
        // label counts. The title is the text between the first two quotes, so Label "Home" gives
        // Home.
        var lines = screen.Split('\n');
        return lines.Where((line, i) => line.Contains(" Label \"") && (lines[i - 1].EndsWith(" Grid") || lines[0].StartsWith("page HomePage")))
            .Select(line => line.Split('"')[1]);
    }
}
