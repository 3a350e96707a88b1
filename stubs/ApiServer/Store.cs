// Stands in for the app's backend: the ApiServer's whole state, in memory. The reference data
// comes from data.json; everything else is what the app posts.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using static ApiServer.Api;

namespace ApiServer;

/// <summary>
/// Keeps all backend state in memory as lists and dictionaries that Load fills from JSON, with
/// public fields included and names matched case-insensitively. NewId hands out ids for every kind
/// of record from one counter. Because lastId is private, Load leaves it at zero, so the first id
/// after Load is 1. Codes the server issues are written to standard output and kept as Printouts.
/// ValidCode accepts only the user's latest code of that kind, and only while it is unused and
/// unexpired, comparing it with the trimmed input. Tokens are random 16-byte hex strings that map
/// to a user and a session. Km gives the great-circle distance using an Earth diameter of 12742 km.
/// </summary>
public record AccessCode(string Code, int RoleID, DateTime End, bool SwarmCollector, bool CanTestNotification);
public record Country(int Id, string Name, string Dial);
public record Language(int Id, string Name, string Code);
public record Named(int Id, string Name);
public record Queen(int Id, string Key, Dictionary<string, string> Names);
public record Substance(string Name, string CASRN, string ECNumber, string PPDB_Link, Dictionary<string, int> Ratings);
public record Pesticide(int SourceID, int TypeID, string Name, string Company, string ActiveIngredients, string Description, List<Substance> Substances);
public record AppVersion(string Latest, string Minimum);

public class User
{
    public int Id, RoleID, CountryId;
    public string UserName, Password, AccessCode, FName, LName, Email, strDOB, AddressLine1, Mobile1, Mobile2, ZipCode, Sex;
    public DateTime Expiry;
    public bool IsPasswordChanged, IsSignUpCompleted, SwarmCollector, CanTestNotification, Deleted;
    public byte TwoStep;
    public string FullName => $"{FName} {LName}".Trim();
}

public class Token { public int UserId, SessionId; }

public class Session
{
    public int Id, UserId;
    public string DeviceToken, SerialNo, PhoneModel, Manufacturer, DeviceOS, AppVersion;
    public DateTime LoginTime;
    public bool LoggedOut;
}

/// <summary>What the server printed: an issued password, a one-time code or a reset code.</summary>
public class Printout
{
    public string Kind, UserName, Code;
    public DateTime Expires;
    public bool Used;
}

public class Apiary
{
    public int Id, OwnerId;
    public string Name;
    public decimal? Lat, Lng;
}

public class Hive
{
    public int Id, OwnerId, ApiaryId, HiveTypeID, Colonies, Sup, PictureId;
    public string QrCodeData, QueenDOB = "";
    public byte? Temperament;
    public DateTime? LastInspection;
    public string Number => QrCodeData[(QrCodeData.LastIndexOf('/') + 1)..];
}

/// <summary>A posted record (inspection, note, loss, treatment, picture, weather, support...) as the app sent it.</summary>
public class LogEntry
{
    public int Id, UserId, HiveId, ApiaryId;
    public string Kind, Text;
    public DateTime Date;
    public JsonObject Body;
}

public class ToDo
{
    public int Id, HiveId;
    public string Text;
    public DateTime Due;
    public bool Done;
}

public class Mail
{
    public int Id, FromId, ToId;
    public string Title, Body, PesticideName;
    public DateTime Date;
    public bool IsRead, DeletedByFrom, DeletedByTo;
    public byte? TypeID;
    public int? PrimaryID;
}

public class Swarm
{
    public int Id, NotifierId, Status;
    public int? CollectorID;
    public string Name, Telphone, PName, PTelephone, ZipCode, Description;
    public decimal Lat, Lng;
    public DateTime Date;
    public DateTime? CollectionDate;
    public List<int> Images = [];
}

public class SwarmCollectionRequest
{
    public int Id, UserId, Status;
    public int? SatisfiedBy;
    public DateTime Date;
}

public class Spray
{
    public int Id, OwnerId, PesticideId, Time;
    public DateTime Date;
    public decimal Hectares, Lat, Lng;
}

public class Hornet
{
    public int Id, UserId;
    public decimal Lat, Lng;
    public string CompassDegree, Description;
    public bool LocationOnly, Notified, VideoDone, AudioDone;
    public byte[] Image;
    public List<byte[]> Video = [], Audio = [];
    public DateTime Date;
}

public class Store
{
    public List<AccessCode> AccessCodes = [];
    public List<Language> Languages = [];
    public List<Country> Countries = [];
    public List<Named> HiveTypes = [], ProductTypes = [];
    public List<Queen> Queens = [];
    public List<Pesticide> Pesticides = [];
    public AppVersion AppVersion;

    public List<User> Users = [];
    public Dictionary<string, Token> Tokens = [];
    public List<Session> Sessions = [];
    public List<Printout> Printed = [];
    public List<Apiary> Apiaries = [];
    public List<Hive> Hives = [];
    public List<LogEntry> Entries = [];
    public List<ToDo> ToDos = [];
    public List<Mail> Mails = [];
    public List<Swarm> Swarms = [];
    public List<SwarmCollectionRequest> SwarmRequests = [];
    public List<Spray> Sprays = [];
    public List<Hornet> Hornets = [];
    public Dictionary<int, byte[]> Images = [];
    int lastId;

    public static Store Load(string path) =>
        JsonSerializer.Deserialize<Store>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true });

    public int NewId() => ++lastId;

    public void Print(string kind, string userName, string code, TimeSpan life)
    {
        Printed.Add(new Printout { Kind = kind, UserName = userName, Code = code, Expires = DateTime.Now + life });
        Console.WriteLine($"{kind} for {userName}: {code}");
    }

    /// <summary>The user's latest code of that kind, if it is the one given, unused and unexpired.</summary>
    public Printout ValidCode(string kind, string userName, string code)
    {
        var p = Printed.LastOrDefault(x => x.Kind == kind && Eq(x.UserName, userName));
        return p != null && !p.Used && p.Expires > DateTime.Now && !Blank(code) && p.Code == code.Trim() ? p : null;
    }

    public string NewToken(int userId, int sessionId)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        Tokens[token] = new Token { UserId = userId, SessionId = sessionId };
        return token;
    }

    public User ByName(string name) => Users.Find(u => !u.Deleted && Eq(u.UserName, name));
    public User UserOf(int id) => Users.Find(u => u.Id == id);
    public string NameOf(int id) => id == 0 ? "Support" : UserOf(id) is User u ? Blank(u.FullName) ? u.UserName : u.FullName : "";
    public Apiary OwnApiary(int id, User u) => Apiaries.Find(a => a.Id == id && a.OwnerId == u.Id);
    public Hive OwnHive(int id, User u) => Hives.Find(h => h.Id == id && h.OwnerId == u.Id);
    public IEnumerable<User> Collectors => Users.Where(u => u.SwarmCollector && !u.Deleted);

    /// <summary>A code with a '/' is a whole QR code; a bare number matches the hive number (of that owner, if given).</summary>
    public Hive FindHive(string code, User owner)
    {
        code = code?.Trim() ?? "";
        return Hives.Find(h => code.Contains('/') ? Eq(h.QrCodeData, code) : Eq(h.Number, code) && (owner == null || h.OwnerId == owner.Id));
    }

    public IEnumerable<ToDo> OpenToDos(int hiveId) => ToDos.Where(t => t.HiveId == hiveId && !t.Done).OrderBy(t => t.Due);

    public static double Km(decimal lat1, decimal lng1, decimal lat2, decimal lng2)
    {
        double r = Math.PI / 180, dLat = (double)(lat2 - lat1) * r, dLng = (double)(lng2 - lng1) * r;
        var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos((double)lat1 * r) * Math.Cos((double)lat2 * r) * Math.Pow(Math.Sin(dLng / 2), 2);
        return 12742 * Math.Asin(Math.Sqrt(a));
    }

    /// <summary>A hive in the shape of the app's HivesQrCodeModel.</summary>
    public object HiveView(Hive h)
    {
        var todo = OpenToDos(h.Id).FirstOrDefault();
        return new
        {
            HiveID = h.Id, h.QrCodeData, HivesNumber = h.Number, ApiaryID = h.ApiaryId,
            ApiaryName = Apiaries.Find(a => a.Id == h.ApiaryId)?.Name,
            HiveTypeID = h.HiveTypeID, HiveType = HiveTypes.Find(t => t.Id == h.HiveTypeID)?.Name, TypeExists = h.HiveTypeID != 0,
            h.Colonies, h.Sup, h.QueenDOB, HivesPictureID = h.PictureId, HivesPictureHistoryID = h.PictureId, h.Temperament,
            strLastInspection = h.LastInspection?.ToString(D), strReInspectionDueDate = todo?.Due.ToString(D),
            Description = todo?.Text, UserID = h.OwnerId, BeeKeeperUserName = UserOf(h.OwnerId)?.UserName
        };
    }
}
