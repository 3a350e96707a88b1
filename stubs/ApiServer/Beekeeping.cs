// Stands in for the app's backend: apiaries, hives and their QR codes, inspections and the bee
// inspector's visits, to-dos, temperament, weather, colony losses, treatments, spray schedules and
// the pesticide traffic lights. Its forecast source is a plain stand-in: the current weather
// anywhere is the readings the WEATHER setting gives (a JSON object of WeatherData's fields).
using System.Text.Json.Nodes;
using static ApiServer.Api;

namespace ApiServer;

static class Beekeeping
{
    static readonly string[] Times = ["Morning", "Afternoon", "Evening", "Night"];
    static readonly string[] Lights = ["Human", "Honeybee", "Birds", "Fish", "Invertebrates", "Bumblebee"];
    const double NoticeKm = 5;

    public static void Map(RouteGroupBuilder g)
    {
        g.Get("beekeeper/FetchmyApiaries", c => Ok(c.S.Apiaries.Where(a => a.OwnerId == c.User.Id).Select(a =>
        {
            var hives = c.S.Hives.Where(h => h.ApiaryId == a.Id).ToList();
            return new { a.Id, ApiaryID = a.Id, ApiaryName = a.Name, NoOfColonies = hives.Sum(h => h.Colonies), TotalHives = hives.Count, lat = a.Lat, lng = a.Lng };
        })));
        g.Get("beekeeper/BeekeeperMapPoints", c => Ok(ApiaryPoints(c)));

        g.Post("beekeeper/AddOrUpdateApiary", c =>
        {
            if (Blank(c.Str("ApiaryName")))
                return Fail(1, "An apiary needs a name.");
            var a = c.Int("ApiaryID") == 0 ? new Apiary { Id = c.S.NewId(), OwnerId = c.User.Id } : c.S.OwnApiary(c.Int("ApiaryID"), c.User);
            if (a == null)
                return Fail(1, "This apiary is not yours.");
            if (!c.S.Apiaries.Contains(a))
                c.S.Apiaries.Add(a);
            (a.Name, a.Lat, a.Lng) = (c.Str("ApiaryName").Trim(), c.Dec("lat"), c.Dec("lng"));
            return Ok(a.Id);
        });
        g.Post("beekeeper/DeleteApiary", c =>
        {
            var a = c.S.OwnApiary(c.Int("ApiaryID"), c.User);
            if (a == null || c.S.Hives.Any(h => h.ApiaryId == a.Id))
                return Fail(1, "Only an empty apiary of yours can be deleted.");
            c.S.Apiaries.Remove(a);
            return Ok(true);
        });

        g.Post("beekeeper/FetchUsersColnies", c =>
        {
            var size = c.Int("RecordPerPage") > 0 ? c.Int("RecordPerPage") : 50;
            return Ok(c.S.Hives.Where(h => h.OwnerId == c.User.Id && h.ApiaryId == c.Int("ApiaryID") && (h.Colonies > 0 || c.Bool("WithZeroColony")))
                .Skip(c.Int("PageNo") * size).Take(size).Select(c.S.HiveView));
        });
        g.Get("beekeeper/HivesQRCodeList", c => Ok(c.S.Hives.Where(h => h.OwnerId == c.User.Id).Select(c.S.HiveView)));
        g.Get("common/GetHiveTypeList", c => Ok(c.S.HiveTypes.Select(t => new { Text = t.Name, Value = t.Id.ToString(), Disabled = false })), true);

        // 0: the caller's hive in an apiary; 1: new or not yet linked (the app adds it); 2, 3: not the caller's to use.
        g.Get("beekeeper/CheckQrCode", c =>
        {
            var code = OwnCode(c, c.Str("QrCodeData"));
            if (code.EndsWith('/'))
                return Fail(3, "This is not a hive code.");
            var h = c.S.FindHive(code, null);
            if (h != null && h.OwnerId != c.User.Id)
                return Fail(2, "This hive belongs to another beekeeper.");
            if (h == null && !Eq(code[..code.LastIndexOf('/')], c.User.UserName))
                return Fail(2, "This hive code was issued to another beekeeper.");
            if (h == null)
                c.S.Hives.Add(h = new Hive { Id = c.S.NewId(), OwnerId = c.User.Id, QrCodeData = code.Trim() });
            return h.ApiaryId == 0 ? Answer(1, "This hive is not in an apiary yet.", c.S.HiveView(h)) : Ok(c.S.HiveView(h));
        });
        g.Post("beekeeper/LinkQrCodeToApiary", c =>
        {
            var h = c.S.OwnHive(c.Int("HiveID"), c.User);
            var a = c.S.OwnApiary(c.Int("ApiaryID"), c.User);
            if (h == null || a == null)
                return Fail(1, "Choose one of your apiaries for one of your hives.");
            (h.ApiaryId, h.HiveTypeID, h.Sup, h.Colonies, h.QueenDOB) = (a.Id, c.Int("HiveTypeID"), c.Int("Sup"), c.Int("Colonies"), c.Str("QueenDOB") ?? "");
            if ((c.Bytes("HivePictureData") ?? c.Bytes("HivePictureDataStr")) != null)
                h.PictureId = c.Log("Picture", h.Id, a.Id, "Hive picture").Id;
            return Ok(true);
        });
        g.Post("beekeeper/SaveApiaryHivesPicture", c =>
        {
            var h = c.S.OwnHive(c.Int("HiveID"), c.User);
            if (h == null)
                return Fail(1, "This hive is not yours.");
            h.PictureId = c.Log("Picture", h.Id, h.ApiaryId, c.Bytes("HivePictureData") == null ? "No picture" : "Hive picture").Id;
            return Ok(new { HivesPictureHistoryID = h.PictureId, h.Sup });
        });
        g.Post("beekeeper/MoveHiveIndb", c =>
        {
            var a = c.S.OwnApiary(c.Int("ApiaryID"), c.User);
            var hives = (c.Body["HiveDetails"] as JsonArray ?? []).Select(x => c.S.OwnHive(ToInt(x?["HiveID"]?.ToString()), c.User)).ToList();
            if (a == null || hives.Count == 0 || hives.Contains(null))
                return Fail(1, "Choose your hives and one of your apiaries.");
            hives.ForEach(h => h.ApiaryId = a.Id);
            return Ok(true);
        });
        g.Get("beekeeper/ReuseQRCode", c =>
        {
            var h = c.S.OwnHive(c.Int("HiveID"), c.User);
            if (h == null)
                return Fail(1, "This hive is not yours.");
            c.S.Entries.RemoveAll(e => e.HiveId == h.Id);
            c.S.ToDos.RemoveAll(t => t.HiveId == h.Id);
            (h.ApiaryId, h.HiveTypeID, h.Colonies, h.Sup, h.PictureId, h.QueenDOB, h.Temperament, h.LastInspection) = (0, 0, 0, 0, 0, "", null, null);
            return Ok(true);
        });

        g.Get("Inspector/GetHiveOwnerFromHiveScan", c =>
        {
            if (c.User.RoleID != 20)
                return Fail(5, "Only bee inspectors can inspect hives.");
            var h = c.S.FindHive(c.Str("HiveData"), null);
            var a = c.S.Apiaries.Find(a => a.Id == h?.ApiaryId);
            if (a == null)
                return Fail(1, "This hive is not in a registered apiary.");
            var o = c.S.UserOf(h.OwnerId);
            return Ok(new
            {
                UserID = o.Id, o.FullName, o.Mobile1, o.Mobile2, ApiaryName = a.Name, ApiaryID = a.Id, Latitude = a.Lat, Longititude = a.Lng,
                HivesNumber = h.Number, h.Colonies, h.Sup, h.QrCodeData, IsUsed = true, IsLocationExact = true
            });
        });
        g.Get("Inspector/GetHiveDetailsFromHiveScan", c =>
        {
            var h = c.S.FindHive(c.Str("HiveData"), c.S.UserOf(c.Int("UserID")) ?? c.User);
            if (h == null || (h.OwnerId != c.User.Id && c.User.RoleID != 20))
                return Fail(1, "This hive is not known.");
            var history = c.S.Entries.Where(e => e.HiveId == h.Id || (e.HiveId == 0 && e.ApiaryId != 0 && e.ApiaryId == h.ApiaryId))
                .OrderByDescending(e => e.Date).Select(e => new
                {
                    InspectorInspectionID = e.Id, HiveID = h.Id, ApiaryID = e.ApiaryId, ApiaryName = c.S.Apiaries.Find(a => a.Id == e.ApiaryId)?.Name,
                    Description = e.Text, Activity = e.Kind, CreatedBy = e.UserId, CreatedDate = e.Date, strCreatedDate = e.Date.ToString(DT)
                });
            return Ok(new { HiveID = h.Id, HiveNo = h.Number, objInspection = history });
        });
        g.Post("Inspector/SaveHiveInspection", c =>
        {
            if (c.User.RoleID != 20)
                return Fail(5, "Only bee inspectors can inspect hives.");
            var h = c.S.FindHive(c.Str("HiveData"), null);
            if (h == null || h.ApiaryId == 0)
                return Fail(1, "This hive is not in a registered apiary.");
            var pictures = new[] { "Picture1", "Picture2", "Picture3", "Picture4" }.Count(p => c.Bytes(p) != null);
            c.Log("Inspector inspection", h.Id, h.ApiaryId, $"Bee inspector's visit, {pictures} picture(s)");
            return Ok(true);
        });

        g.Post("beekeeper/AddApiaryInspectionPro", c =>
        {
            var (h, apiaryId, refused) = Target(c);
            if (refused != null)
                return refused;
            var e = c.Log("Inspection", h?.Id ?? 0, apiaryId, c.Str("Description"));
            if (h != null)
                (h.Colonies, h.Sup, h.LastInspection) = (c.Int("CurrentColonies"), c.Int("Sup"), e.Date);
            ReInspect(c, h, c.Int("ReInspection"), c.Str("Description"));
            return Ok(e.Id);
        });
        g.Get("beekeeper/ApiaryQueens", c => Ok(c.S.Queens.Select(q => new
        {
            ApiaryQueenID = q.Id, KeyName = q.Key, QueenType = 3,
            QueenName = q.Names.GetValueOrDefault(c.Str("language")?.Trim().ToLowerInvariant() ?? "") ?? q.Names.GetValueOrDefault("en") ?? q.Key
        })), true);
        g.Post("beekeeper/HiveQuickInspectionWithNote", c =>
        {
            var h = c.S.FindHive(OwnCode(c, c.Str("QrCodeData")), null);
            if (h == null || h.OwnerId != c.User.Id)
                return Fail(1, "This hive is not yours.");
            if (c.Bool("IsToDo"))
                ReInspect(c, h, Math.Max(c.Int("NumberofDay"), 0), c.Str("Notes"));
            else
                c.Log("Quick inspection", h.Id, h.ApiaryId, c.Str("Notes"));
            return Ok(true);
        });
        g.Get("beekeeper/ToDoReInspectionList", c =>
        {
            var code = c.Has("HiveData") ? OwnCode(c, c.Str("HiveData")) : null;
            return Ok(c.S.ToDos.Where(t => !t.Done).OrderBy(t => t.Due)
                .Select(t => (t, h: c.S.OwnHive(t.HiveId, c.User)))
                .Where(x => x.h != null && (code == null || Eq(x.h.QrCodeData, code)))
                .Select(x => new
                {
                    PrimaryId = x.t.Id, strReInspectionDate = x.t.Due.ToString(D), Description = x.t.Text, HivesNumber = x.h.Number,
                    ApiaryName = c.S.Apiaries.Find(a => a.Id == x.h.ApiaryId)?.Name, HivesPictureHistoryID = x.h.PictureId
                }));
        });
        g.Post("beekeeper/DeleteToDoReInspection", c =>
        {
            if (c.S.OwnHive(c.Int("HiveId"), c.User) is not Hive h)
                return Fail(1, "This hive is not yours.");
            foreach (var t in c.S.OpenToDos(h.Id))
                t.Done = true;
            return Ok(true);
        });
        g.Get("beekeeper/CheckToDoPending", c =>
            c.S.OwnHive(c.Int("HiveID"), c.User) is Hive h && c.S.OpenToDos(h.Id).Any() ? Ok(true) : Fail(1, "No to-do is pending."));

        g.Post("beekeeper/SaveTemperament", c =>
        {
            var h = c.S.OwnHive(c.Int("HiveID"), c.User);
            if (h == null || c.Int("CurrentSetting") is < 1 or > 3)
                return Fail(1, "Choose a temperament for one of your hives.");
            h.Temperament = (byte)c.Int("CurrentSetting");
            c.Log("Temperament", h.Id, h.ApiaryId, c.Str("CurrentSettingText") ?? new[] { "Good", "Average", "Aggressive" }[h.Temperament.Value - 1]);
            return Ok(true);
        });

        // The forecast source's stand-in: the readings of the WEATHER setting, for any hive or apiary.
        g.Get("beekeeper/GetWeather", c => Environment.GetEnvironmentVariable("WEATHER") is string readings
            ? Ok(JsonNode.Parse(readings)) : Fail(1, "No weather readings are available for this hive."));
        g.Post("beekeeper/SaveWeatherReport", c =>
        {
            var (h, apiaryId, refused) = Target(c);
            if (refused != null)
                return refused;
            c.Log("Weather", h?.Id ?? 0, apiaryId, c.Str("Description"));
            return Ok(true);
        });

        g.Post("beekeeper/AddApiaryLostColony", c =>
        {
            var (h, apiaryId, refused) = Target(c);
            if (refused != null)
                return refused;
            var e = c.Log("Colony loss", h?.Id ?? 0, apiaryId, c.Str("Description"));
            if (h != null)
                (h.Colonies, h.Sup) = (c.Int("CurrentColonies"), c.Dec("Sup") != null ? c.Int("Sup") : h.Sup);
            ReInspect(c, h, c.Int("ReInspection"), c.Str("Description"));
            return Ok(e.Id);
        });

        g.Get("beekeeper/GetProductType", c => Ok(c.S.ProductTypes.Select(p => new { Text = p.Name, Value = p.Id.ToString() })), true);
        g.Post("beekeeper/AddApiaryTreatment", c =>
        {
            var (h, apiaryId, refused) = Target(c);
            if (refused != null)
                return refused;
            if (c.S.ProductTypes.Find(p => p.Id == c.Int("ProductTypeID")) is not Named product)
                return Fail(1, "Choose a treatment product.");
            var hiveId = c.Bool("TreatmentInAllHives") ? 0 : h?.Id ?? 0;
            return Ok(c.Log("Treatment", hiveId, apiaryId, $"{product.Name}: {c.Str("Description")}").Id.ToString());
        });

        g.Get("pesticide/FetchTreatmentTypeUserPesticide", c => Ok(c.S.Pesticides.Select(p => new
        {
            PesticideTypeID = p.TypeID, p.SourceID, UserPesticideId = p.SourceID, p.Name, p.Description, p.Company, p.ActiveIngredients
        })));
        g.Post("pesticide/AddOrUpdateTreatmentSchedule", c =>
        {
            var p = c.S.Pesticides.Find(p => p.SourceID == c.Int("PesticideId"));
            var date = c.Date("TreatmentDate") ?? c.Date("strTreatmentDate");
            if (p == null || date == null || c.Int("TreatmentTime") is < 1 or > 4)
                return Fail(1, "Choose a pesticide, a day and a time of day.");
            var s = c.Int("TreatmentID") == 0 ? new Spray { Id = c.S.NewId(), OwnerId = c.User.Id } : c.S.Sprays.Find(s => s.Id == c.Int("TreatmentID") && s.OwnerId == c.User.Id);
            if (s == null)
                return Fail(1, "This treatment is not yours.");
            (s.PesticideId, s.Date, s.Time, s.Hectares, s.Lat, s.Lng) = (p.SourceID, date.Value.Date, c.Int("TreatmentTime"), c.Dec("Hectares") ?? 0, c.Dec("Lat") ?? 0, c.Dec("Lng") ?? 0);
            if (c.S.Sprays.Contains(s))
                return Ok(true);
            c.S.Sprays.Add(s);
            // Beekeepers with an apiary near the spraying get a notice in their inbox.
            foreach (var a in c.S.Apiaries.Where(a => a.OwnerId != c.User.Id && a.Lat != null && a.Lng != null && Store.Km(a.Lat.Value, a.Lng.Value, s.Lat, s.Lng) <= NoticeKm).DistinctBy(a => a.OwnerId))
                c.S.Mails.Add(new Mail
                {
                    Id = c.S.NewId(), FromId = c.User.Id, ToId = a.OwnerId, Date = DateTime.Now, TypeID = 4, PrimaryID = s.Id, PesticideName = p.Name,
                    Title = "Spray treatment near your apiary",
                    Body = $"{p.Name} will be sprayed on {s.Hectares.ToString("0.##", Inv)} ha on {s.Date.ToString(D)} ({Times[s.Time - 1]}), within {NoticeKm} km of {a.Name}."
                });
            return Ok(true);
        });
        g.Post("pesticide/FetchUserTreatmentSchedule", c =>
            Ok(c.S.Sprays.Where(s => s.OwnerId == c.User.Id).OrderByDescending(s => s.Date).Take(c.Int("RecordPerPage") > 0 ? c.Int("RecordPerPage") : 20).Select(s =>
            {
                var p = c.S.Pesticides.Find(p => p.SourceID == s.PesticideId);
                return new
                {
                    TreatmentID = s.Id, icon = Icon(s), Title = p.Name, NAME = p.Name, p.Description, strTreatmentDate = s.Date.ToString(D),
                    TreatmentDate = s.Date, p.SourceID, TreatmentTime = s.Time, PesticideId = p.SourceID, PesticideTypeID = p.TypeID, s.Hectares, s.Lat, s.Lng
                };
            })));
        g.Post("pesticide/DeleteTreatmentSchedule", c =>
            c.S.Sprays.RemoveAll(s => s.Id == c.Int("TreatmentID") && s.OwnerId == c.User.Id) > 0 ? Ok(true) : Fail(1, "This treatment is not yours."));
        g.Get("pesticide/TreaterMapPoints", c => Ok(c.S.Sprays.Where(s => s.OwnerId == c.User.Id).Select(s => SprayPoint(c.S, s))));
        g.Get("bystander/SprayNotification", c => Ok(c.S.Sprays.Where(s => s.Date >= DateTime.Today).Select(s => SprayPoint(c.S, s))));
        g.Get("beekeeper/BeekeeperTreatmentMapPoints", c =>
            c.S.Sprays.Find(s => s.Id == c.Int("TreatmentID")) is Spray s ? Ok(ApiaryPoints(c).Append(SprayPoint(c.S, s))) : Fail(1, "This treatment is not known."));

        // A pesticide's light per group is the worst (lowest) of its substances' ratings: 1 red, 2 yellow, 3 green.
        g.Get("pesticide/GetTrafficLightValues", c =>
            SprayPesticide(c, "SourceID") is Pesticide p ? Ok(Lights.ToDictionary(k => k, k => p.Substances.Min(x => x.Ratings.GetValueOrDefault(k)))) : Fail(1, "This treatment is not known."));
        // The substances behind the one group the app sent, with that group's light.
        g.Post("beekeeper/GetTrafficLightUrl", c =>
        {
            if (SprayPesticide(c, "TreatmentID") is not Pesticide p)
                return Fail(1, "This treatment is not known.");
            var group = Lights.FirstOrDefault(k => c.Int(k) != 0);
            return Ok(p.Substances.Where(x => group == null || x.Ratings.GetValueOrDefault(group) == c.Int(group)).Select(x =>
            {
                var row = Lights.ToDictionary(k => k, k => (object)x.Ratings.GetValueOrDefault(k));
                (row["Name"], row["CASRN"], row["ECNumber"], row["PPDB_Link"], row["SourceID"]) = (x.Name, x.CASRN, x.ECNumber, x.PPDB_Link, p.SourceID);
                return row;
            }));
        });
    }

    // The app sends a bare hive number for the caller's own hives; the QR code is "username/number".
    static string OwnCode(Call c, string code) => (code ?? "").Contains('/') ? code.Trim() : c.User.UserName + "/" + code?.Trim();

    // A record is about one of the caller's hives (HiveID) or, for roles without hives, one of their apiaries (ApiaryID).
    static (Hive, int, IResult) Target(Call c)
    {
        if (c.Int("HiveID") != 0)
            return c.S.OwnHive(c.Int("HiveID"), c.User) is Hive h ? (h, h.ApiaryId, null) : (null, 0, Fail(1, "This hive is not yours."));
        return c.S.OwnApiary(c.Int("ApiaryID"), c.User) is Apiary a ? (null, a.Id, null) : (null, 0, Fail(1, "Choose one of your hives or apiaries."));
    }

    static void ReInspect(Call c, Hive h, int days, string text)
    {
        if (h != null && (days > 0 || c.Bool("IsToDo")))
            c.S.ToDos.Add(new ToDo { Id = c.S.NewId(), HiveId = h.Id, Due = DateTime.Today.AddDays(days), Text = Blank(text) ? "Re-inspection" : text });
    }

    static IEnumerable<object> ApiaryPoints(Call c) => c.S.Apiaries.Where(a => a.OwnerId == c.User.Id).Select(a => new
    {
        Title = a.Name, a.Lat, a.Lng, TreatmentID = 0, icon = "apiary.png", Description = $"{c.S.Hives.Count(h => h.ApiaryId == a.Id)} hives"
    });

    static object SprayPoint(Store store, Spray s)
    {
        var p = store.Pesticides.Find(p => p.SourceID == s.PesticideId);
        return new
        {
            Title = p.Name, TreatmentName = p.Name, TreatmentID = s.Id, s.Lat, s.Lng, Hectares = s.Hectares.ToString("0.00", Inv), icon = Icon(s),
            strTreatmentTime = $"{Times[s.Time - 1]} {s.Date.ToString("dd-MMM-yy", Inv)}", p.Description
        };
    }

    static string Icon(Spray s) => s.Date <= DateTime.Today ? "sprayCurrent.png" : s.Date == DateTime.Today.AddDays(1) ? "SprayImminent.png" : "SprayPlanned.png";

    static Pesticide SprayPesticide(Call c, string key) =>
        c.S.Sprays.Find(s => s.Id == c.Int(key)) is Spray s ? c.S.Pesticides.Find(p => p.SourceID == s.PesticideId) : null;
}
