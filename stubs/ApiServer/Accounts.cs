// Stands in for the app's backend: registration with an access code, sign-in with two-step codes,
// passwords, the profile, device sessions, the app version and the reference look-ups.
using System.Security.Cryptography;
using static ApiServer.Api;

namespace ApiServer;

static class Accounts
{
    public static void Map(RouteGroupBuilder g)
    {
        g.Post("common/UserAuthentication", c =>
        {
            var (u, refused) = SignIn(c);
            if (refused != null)
                return refused;
            if (u.TwoStep != 0)
                c.S.Print("one-time code", u.UserName, Digits(), TimeSpan.FromMinutes(10));
            return Ok(new { u.RoleID, IsVerificationCodeSent = u.TwoStep != 0, IsTwoStepVerificationEnabled = u.TwoStep != 0, CodeSentOn = u.TwoStep, MobileNo = u.Mobile1, email = u.Email });
        }, true);

        g.Post("admin/OtpVerification", c =>
        {
            var code = c.S.ValidCode("one-time code", c.Str("UserName"), c.Str("Otp"));
            if (code == null)
                return Fail(1, "The code is wrong or has expired.");
            code.Used = true;
            return Ok(true);
        }, true);

        g.Post("account/checklogin", c =>
        {
            var (u, refused) = SignIn(c);
            if (refused != null)
                return refused;
            var apiary = c.S.Apiaries.Find(a => a.OwnerId == u.Id);
            return Ok(new
            {
                Roleid = u.RoleID, ContactNo = u.Mobile1, User_Idx = u.Id, access_token = c.S.NewToken(u.Id, 0),
                Approvedswarmcollector = u.SwarmCollector, u.FullName, Lat = apiary?.Lat ?? 0, Lang = apiary?.Lng ?? 0,
                u.CanTestNotification, u.IsPasswordChanged, u.UserName, IsCommonPassword = false, u.IsSignUpCompleted
            });
        }, true);

        g.Post("account/NewAccessToken", c =>
        {
            var (u, refused) = SignIn(c);
            return refused ?? Ok(c.S.NewToken(u.Id, c.Token?.UserId == u.Id ? c.Token.SessionId : 0));
        }, true);

        g.Get("Common/Check2StepVerification", c => c.User.TwoStep == 0 ? Ok(true) : Fail(1, "Two-step verification is on."));
        g.Get("Common/Enable2StepVerificationCode", c =>
        {
            c.User.TwoStep = (byte)(c.Int("rdoVerification") is 1 or 2 ? c.Int("rdoVerification") : 3);
            return Ok(true);
        });
        g.Get("Common/IsTwoStepEnabled", c =>
        {
            c.User.TwoStep = 0;
            return Ok(true);
        });

        g.Get("AccountNew/GetUserDetailsByAccessCode", c =>
            c.S.AccessCodes.Find(a => Eq(a.Code, c.Str("AccessCode"))) is AccessCode a
                ? Ok(new { a.RoleID, AccessCode = a.Code })
                : Fail(1, "This access code is not valid."), true);

        g.Post("Account/Update_UserDetails", c =>
        {
            var code = c.S.AccessCodes.Find(a => Eq(a.Code, c.Str("AccessCode")));
            if (code == null || code.RoleID != c.Int("RoleID"))
                return Fail(1, "This access code is not valid.");
            if (Blank(c.Str("FName")) || Blank(c.Str("LName")) || !(c.Str("Email") ?? "").Contains('@'))
                return Fail(1, "A first name, a last name and an email address are needed.");
            var u = new User
            {
                Id = c.S.NewId(), UserName = NewUserName(c.S, c.Str("FName") + c.Str("LName")), AccessCode = code.Code, RoleID = code.RoleID,
                Expiry = code.End, SwarmCollector = code.SwarmCollector, CanTestNotification = code.CanTestNotification,
                Password = RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ", 3) + RandomNumberGenerator.GetString("abcdefghijkmnpqrstuvwxyz", 3) + Digits()[..3]
            };
            Profile(u, c);
            u.IsSignUpCompleted = !Blank(u.ZipCode);
            c.S.Users.Add(u);
            c.S.Print("password", u.UserName, u.Password, TimeSpan.FromDays(3650));
            return Ok(new { Username = u.UserName });
        }, true);

        g.Get("Account/FetchUserData", c => Ok(View(c.S, c.User)));

        g.Post("Account/Update_UserData", c =>
        {
            if (Blank(c.Str("ZipCode")))
                return Fail(1, "A postcode is needed.");
            Profile(c.User, c);
            c.User.IsSignUpCompleted = true;
            return Ok(true);
        });

        g.Post("account/Update_UserProfileForApp", c =>
        {
            if (Blank(c.Str("FName")) || Blank(c.Str("LName")) || !(c.Str("Email") ?? "").Contains('@'))
                return Fail(1, "A first name, a last name and an email address are needed.");
            if (!Phone(c.Str("Mobile1")))
                return Fail(3, "Enter a mobile number of 10 to 12 digits.");
            if (!Blank(c.Str("Mobile2")) && !Phone(c.Str("Mobile2")))
                return Fail(4, "Enter a mobile number of 10 to 12 digits.");
            Profile(c.User, c);
            return Ok(View(c.S, c.User));
        });

        g.Post("common/UpdateUserPassword", c =>
        {
            var u = c.S.ByName(c.Str("UserName"));
            if (u == null || u.Password != c.Str("OldPassword"))
                return Fail(1, "The current password is wrong.");
            if (Blank(c.Str("NewPassword")) || c.Str("NewPassword") == u.Password)
                return Fail(1, "Choose a new password that differs from the current one.");
            u.Password = c.Str("NewPassword");
            u.IsPasswordChanged = true;
            return Ok(true);
        }, true);

        g.Post("common/DeleteAccount", c =>
        {
            c.User.Deleted = true;
            foreach (var s in c.S.Sessions.Where(s => s.UserId == c.User.Id))
                LogOut(c.S, s);
            foreach (var t in c.S.Tokens.Where(t => t.Value.UserId == c.User.Id).ToList())
                c.S.Tokens.Remove(t.Key);
            return Ok(true);
        });

        g.Post("Account/RenewSubscription", c => Fail(1, "A subscription cannot be renewed here."), true);

        g.Get("common/GetCountryListForApp", c => Ok(c.S.Countries.Select(x => new { Text = x.Name, Value = x.Id.ToString() })), true);
        g.Get("common/GetCountryCodeList", c =>
            Ok(c.S.Countries.Where(x => x.Id == c.Int("CountryID")).Select(x => new { x.Id, Text = x.Dial, Value = x.Id.ToString(), chked = false, SelectedValue = x.Id.ToString() })), true);
        g.Get("common/GetAppLanguageList", c =>
            Ok(c.S.Languages.Select(l => new { l.Id, Text = l.Name, Value = l.Code, chked = false, SelectedValue = l.Id.ToString() })), true);
        g.Get("common/GetWhat3Word", c => Fail(1, "what3words is not available here."), true);

        g.Post("common/Forgotpassword", c =>
        {
            var u = c.S.ByName(c.Str("UserName"));
            if (u == null)
                return Fail(1, "No account has this user name.");
            c.S.Print("reset code", u.UserName, Digits(), TimeSpan.FromHours(1));
            return Ok(true);
        }, true);
        g.Post("common/ForgotpasswordToken", c =>
            c.S.ValidCode("reset code", c.Str("UserName"), c.Str("ToolUserToken")) != null ? Ok(true) : Fail(1, "The code is wrong or has expired."), true);
        g.Post("common/ResetCommonPassword", c =>
        {
            var code = c.S.ValidCode("reset code", c.Str("UserName"), c.Str("VerificationCode"));
            if (code == null || c.S.ByName(code.UserName) is not User u)
                return Fail(1, "The code is wrong or has expired.");
            if (Blank(c.Str("NewPassword")))
                return Fail(1, "A new password is needed.");
            u.Password = c.Str("NewPassword");
            u.IsPasswordChanged = code.Used = true;
            return Ok(true);
        }, true);

        g.Post("Account/CheckLatestAppVersion", c =>
        {
            var current = Ver(c.Str("CurrentVersion"));
            return Ok(new { UpdateAvailable = current != null && current < Ver(c.S.AppVersion.Latest), UpdateRequired = current != null && current < Ver(c.S.AppVersion.Minimum) });
        }, true);

        g.Post("Account/CheckUserTokenNew", c =>
        {
            var token = c.Str("DeviceToken");
            var s = Blank(token) ? null : c.S.Sessions.FindLast(s => !s.LoggedOut && s.DeviceToken == token);
            return Ok(s == null ? new { DeviceToken = "" } : Device(s, false));
        }, true);

        g.Post("common/SaveAppTokenNew", c =>
        {
            string token = c.Str("DeviceToken") ?? "", serial = c.Str("SerialNo") ?? "";
            var s = c.S.Sessions.Find(s => s.UserId == c.User.Id && !s.LoggedOut && s.DeviceToken == token && s.SerialNo == serial);
            if (s == null)
                c.S.Sessions.Add(s = new Session { Id = c.S.NewId(), UserId = c.User.Id, DeviceToken = token, SerialNo = serial });
            s.PhoneModel = c.Str("PhoneModel");
            s.Manufacturer = c.Str("Manufacturer");
            s.DeviceOS = c.Str("DeviceOS");
            s.AppVersion = c.Str("AppVersion");
            s.LoginTime = DateTime.Now;
            c.Token.SessionId = s.Id;
            return Ok(s.Id.ToString());
        });

        g.Get("common/MyActiveDevice", c =>
            Ok(c.S.Sessions.Where(s => s.UserId == c.User.Id && !s.LoggedOut).Select(s => Device(s, s.Id == c.Token.SessionId))));

        g.Get("common/LogOutActiveDevice", c =>
        {
            var s = c.S.Sessions.Find(s => s.Id == c.Int("DeviceToken_idx") && !s.LoggedOut);
            if (s == null)
                return Fail(1, "This device is not signed in.");
            LogOut(c.S, s);
            return Ok(true);
        }, true);
    }

    // User and password, then the subscription end (4), then a password still to be changed (6).
    static (User, IResult) SignIn(Call c)
    {
        var u = c.S.ByName(c.Str("Username"));
        if (u == null || u.Password != c.Str("Password"))
            return (null, Fail(1, "The user name or the password is wrong."));
        if (DateTime.Today > u.Expiry.Date)
            return (null, Fail(4, "Your subscription has expired."));
        if (!u.IsPasswordChanged)
            return (null, Fail(6, "Please change the password you were given before you sign in."));
        return (u, null);
    }

    static void Profile(User u, Call c)
    {
        u.FName = c.Str("FName", u.FName);
        u.LName = c.Str("LName", u.LName);
        u.Email = c.Str("Email", u.Email);
        u.strDOB = c.Str("strDOB", u.strDOB);
        u.AddressLine1 = c.Str("AddressLine1", u.AddressLine1);
        u.Mobile1 = c.Str("Mobile1", u.Mobile1);
        u.Mobile2 = c.Str("Mobile2", u.Mobile2);
        u.ZipCode = c.Str("ZipCode", u.ZipCode);
        u.Sex = c.Str("Sex", u.Sex);
        if (c.S.Countries.Any(x => x.Id == c.Int("CountryId")))
            u.CountryId = c.Int("CountryId");
    }

    // Both the app's UsersDetailModel and UserDetailsModel are read from this one answer.
    static object View(Store s, User u)
    {
        var country = s.Countries.Find(x => x.Id == u.CountryId);
        return new
        {
            User_Idx = u.Id, u.UserName, u.FName, u.LName, u.strDOB, u.Email, u.AddressLine1, u.Mobile1, u.Mobile2, u.ZipCode, u.Sex,
            u.CountryId, Country = country?.Name, CountryName = country?.Name, CountryCodePreFix = country?.Dial, u.RoleID,
            u.IsSignUpCompleted, strExpiryDate = u.Expiry.ToString(D), u.AccessCode
        };
    }

    static object Device(Session s, bool active) => new
    {
        DeviceToken_idx = s.Id, s.DeviceToken, s.PhoneModel, IsActive = active, UserID = s.UserId, s.SerialNo, s.Manufacturer,
        s.DeviceOS, s.AppVersion, LastLoginTime = s.LoginTime, strLastLoginTime = s.LoginTime.ToString(DT)
    };

    static void LogOut(Store store, Session s)
    {
        s.LoggedOut = true;
        foreach (var t in store.Tokens.Where(t => t.Value.SessionId == s.Id).ToList())
            store.Tokens.Remove(t.Key);
    }

    static string NewUserName(Store s, string name)
    {
        var stem = new string(name.Where(char.IsAsciiLetterOrDigit).ToArray()).ToLowerInvariant();
        stem = stem.Length == 0 ? "user" : stem[..Math.Min(stem.Length, 16)];
        var userName = stem;
        for (var i = 2; s.Users.Any(u => Eq(u.UserName, userName)); i++)
            userName = stem + i;
        return userName;
    }

    static string Digits() => RandomNumberGenerator.GetInt32(1_000_000).ToString("D6");
    static bool Phone(string s) => s?.Trim() is string m && m.Length is >= 10 and <= 12 && m.TrimStart('+').All(char.IsAsciiDigit);

    // Versions are compared with missing parts as 0, so "1.0" equals "1.0.0.0"; an unreadable one gets no prompt.
    static Version Ver(string s) => Version.TryParse(s, out var v) ? new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0)) : null;
}
