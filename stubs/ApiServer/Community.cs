// Stands in for the app's backend: swarm alerts and collections, swarm requests, hornet reports with
// their media, the activity summary, messages between users (a treatment notice offers its location
// and risk, a swarm alert its picture), support messages and feedback, and the swarms' pictures at
// the app's image address.
using static ApiServer.Api;

namespace ApiServer;

static class Community
{
    public static void Map(RouteGroupBuilder g)
    {
        g.Post("pesticide/SwarmAlertNotification", c => Alert(c, false));
        g.Post("pesticide/SwarmAlertNotificationTest", c => Alert(c, true));
        g.Get("beekeeper/SwarmAlerts", c =>
        {
            if (!c.User.SwarmCollector)
                return Fail(1, "Only swarm collectors receive swarm alerts.");
            var pending = c.S.Swarms.Any(s => s.Status == 2 && s.CollectorID == c.User.Id);
            return Ok(Page(c, Inbox(c).Where(m => m.TypeID == 3), 20).Select(m => new
            {
                MailID = m.Id, SwarmID = m.PrimaryID ?? 0, m.Title, m.Body, m.IsRead, Date = m.Date, strSendDate = m.Date.ToString(DT), m.TypeID, m.PrimaryID,
                ShortBody = m.Body?.Length > 60 ? m.Body[..60] + "..." : m.Body, SenderID = m.FromId, CollectorPending = pending,
                CollectionStatus = c.S.Swarms.Find(s => s.Id == m.PrimaryID)?.Status
            }));
        });
        g.Get("pesticide/SwarmAlertDetails", c =>
            c.S.Swarms.Find(s => s.Id == c.Int("SwarmID")) is Swarm s ? Ok(View(s)) : Fail(1, "This swarm is not known."));
        g.Post("beekeeper/CollectSwarm", c =>
        {
            var s = c.S.Swarms.Find(s => s.Id == c.Int("SwarmID") && s.Status is 1 or 3);
            if (!c.User.SwarmCollector || s == null)
                return Fail(1, "This swarm cannot be collected.");
            if (c.S.Swarms.Any(x => x.Status == 2 && x.CollectorID == c.User.Id))
                return Fail(1, "Finish your current collection first.");
            (s.Status, s.CollectorID, s.CollectionDate) = (2, c.User.Id, DateTime.Now);
            return Ok(true);
        });
        g.Get("pesticide/PendingSwarmDetailsNew", c =>
            c.S.Swarms.Find(s => s.Status == 2 && s.CollectorID == c.User.Id) is Swarm s ? Ok(View(s)) : Fail(1, "You have no current collection."));
        g.Post("beekeeper/CompleteSwarm", c =>
        {
            if (Pending(c, c.Int("SwarmID")) is not Swarm s || c.Int("CollectorStatus") is not (3 or 4))
                return Fail(1, "This is not your current collection.");
            (s.Status, s.Description, s.CollectionDate) = (c.Int("CollectorStatus"), c.Str("Description"), DateTime.Now);
            return Ok(true);
        });
        // The collector hands the swarm back: it is new again and the other collectors are alerted.
        g.Post("pesticide/ReNotifySwarm", c =>
        {
            if (Pending(c, c.Int("SwarmID")) is not Swarm s)
                return Fail(1, "This is not your current collection.");
            (s.Status, s.CollectorID) = (1, null);
            AddImage(c, s);
            Notify(c.S, s, c.S.Collectors.Where(u => u.Id != c.User.Id));
            return Ok(true);
        });

        g.Get("beekeeper/SwarmRequest", c =>
        {
            if (OpenRequest(c) != null)
                return Fail(1, "You already have an open swarm request.");
            c.S.SwarmRequests.Add(new SwarmCollectionRequest { Id = c.S.NewId(), UserId = c.User.Id, Date = DateTime.Now });
            return Ok(true);
        });
        g.Post("beekeeper/SwarmRequestComplete", c =>
        {
            var r = OpenRequest(c);
            if (r == null || c.Int("ReceivedOrCancel") is not (4 or 5))
                return Fail(1, "You have no open swarm request.");
            r.Status = c.Int("ReceivedOrCancel");
            return Ok(true);
        });
        // Open requests nearest the swarm first (a requester is placed at their first apiary); PageNo picks one, none left is Data null.
        g.Get("pesticide/GetSwarmRequestInArea", c =>
        {
            if (c.S.Swarms.Find(s => s.Id == c.Int("SwarmID")) is not Swarm s)
                return Fail(1, "This swarm is not known.");
            var near = c.S.SwarmRequests.Where(r => r.Status == 0 && r.SatisfiedBy == null && r.UserId != c.User.Id).Select(r =>
            {
                var a = c.S.Apiaries.Find(a => a.OwnerId == r.UserId && a.Lat != null && a.Lng != null);
                var u = c.S.UserOf(r.UserId);
                var km = a == null ? double.MaxValue : Store.Km(s.Lat, s.Lng, a.Lat.Value, a.Lng.Value);
                return (km, Row: new
                {
                    SwarmCollectionRequestID = r.Id, UserID = r.UserId, DISTANCE = a == null ? 0 : Math.Round((decimal)km, 1),
                    Latitude = a?.Lat, Longitude = a?.Lng, u.FName, u.AddressLine1, u.Mobile1
                });
            }).OrderBy(x => x.km).ToList();
            return Ok(c.Int("PageNo") >= 0 && c.Int("PageNo") < near.Count ? near[c.Int("PageNo")].Row : null);
        });
        g.Post("pesticide/SwarmRequestSatisfied", c =>
        {
            var r = c.S.SwarmRequests.Find(r => r.Id == c.Int("SwarmCollectorID") && r.Status == 0 && r.SatisfiedBy == null);
            if (r == null || !c.S.Swarms.Any(s => s.Id == c.Int("SwarmID")))
                return Fail(1, "This request is no longer open.");
            r.SatisfiedBy = c.Int("SwarmID");
            return Ok(true);
        });
        g.Post("beekeeper/OtherSwarms", c =>
        {
            c.Log("Other swarm", 0, 0, c.Str("Description"));
            return Ok(true);
        });

        g.Post("hornet/AddHornetPath", c =>
        {
            if ((c.Dec("Latitude") ?? 0) == 0 || (c.Dec("Longitude") ?? 0) == 0)
                return Fail(1, "A location is needed.");
            var h = new Hornet
            {
                Id = c.S.NewId(), UserId = c.User.Id, Lat = c.Dec("Latitude").Value, Lng = c.Dec("Longitude").Value, CompassDegree = c.Str("CompassDegree"),
                LocationOnly = c.Bool("LocationOnly"), Description = c.Str("Description"), Image = c.Bytes("CaptureImage"), Date = DateTime.Now
            };
            c.S.Hornets.Add(h);
            return Ok(h.Id);
        });
        g.Post("hornet/HornetVideo", c => Chunk(c, true));
        g.Post("hornet/HornetSound", c => Chunk(c, false));
        g.Get("hornet/NotifyAsianHornet", c =>
        {
            if (c.S.Hornets.Find(h => h.Id == c.Int("HornetTrackingID") && h.UserId == c.User.Id) is not Hornet h)
                return Fail(1, "This report is not known.");
            h.Notified = true;
            return Ok(true);
        });
        g.Post("bystander/ActivitySummary", c =>
        {
            var hornets = c.S.Hornets.Where(h => h.UserId == c.User.Id).Select(h =>
            {
                var (lat, lng) = h.LocationOnly ? (0m, 0m) : Ahead(h.Lat, h.Lng, h.CompassDegree);
                return (h.Date, Row: (object)new
                {
                    ActivityType = "Asian hornet", ID = h.Id, ActivityTypeID = 2, Latitude = h.Lat.ToString(Inv), Longitude = h.Lng.ToString(Inv),
                    Location = $"{h.Lat.ToString(Inv)}, {h.Lng.ToString(Inv)}", Notes = h.Description, h.CompassDegree, CalculateLatitude = lat,
                    CalculateLongitude = lng, User_Idx = h.UserId, CreatedDate = h.Date, strFromDate = h.Date.ToString(DT),
                    IsImageExits = h.Image != null, ImageUrl = h.Image == null ? null : $"{c.Site}api/hornet/HornetImage?id={h.Id}"
                });
            });
            var swarms = c.S.Swarms.Where(s => s.NotifierId == c.User.Id).Select(s => (s.Date, Row: (object)new
            {
                ActivityType = "Swarm", ID = s.Id, ActivityTypeID = 1, Latitude = s.Lat.ToString(Inv), Longitude = s.Lng.ToString(Inv), Location = s.ZipCode,
                Notes = s.Description, User_Idx = s.NotifierId, CreatedDate = s.Date, strFromDate = s.Date.ToString(DT)
            }));
            // The app asks for page n of 20 with RecordPerPage grown to 20 (n + 1), and appends.
            return Ok(hornets.Concat(swarms).OrderByDescending(x => x.Date).Take(c.Int("RecordPerPage")).Skip(c.Int("PageIndex") * 20).Select(x => x.Row));
        });
        g.MapGet("hornet/HornetImage", (int id, Store s) =>
        {
            lock (s)
                return s.Hornets.Find(h => h.Id == id)?.Image is byte[] image ? Results.Bytes(image, image[0] == 0x89 ? "image/png" : "image/jpeg") : Results.NotFound();
        });

        g.Get("common/GetUnreadMessageCount", c => Ok(Inbox(c).Count(m => !m.IsRead).ToString()));
        g.Get("common/GetDeviceMessages", c =>
        {
            var inbox = c.Int("type") == 0;
            var mails = inbox ? Inbox(c) : c.S.Mails.Where(m => m.FromId == c.User.Id && !m.DeletedByFrom).OrderByDescending(m => m.Date);
            return Ok(Page(c, mails, 12).Select(m => new
            {
                MailID = m.Id, m.Title, m.Body, ShortBody = m.Body?.Length > 60 ? m.Body[..60] + "..." : m.Body, m.IsRead, SendDate = m.Date,
                strSendDate = m.Date.ToString(DT), SendBy = c.S.NameOf(m.FromId), SendTo = m.ToId, SenderID = m.FromId, DisplaySendBy = c.S.NameOf(m.FromId),
                DisplaySendTo = c.S.NameOf(m.ToId), FullName = c.S.NameOf(inbox ? m.FromId : m.ToId), IsInbox = inbox, m.TypeID, m.PrimaryID,
                m.PesticideName, SwarmID = m.TypeID == 3 ? m.PrimaryID ?? 0 : 0, IsVisible = m.TypeID == 4,
                ImageUrl = m.TypeID == 3 && c.S.Swarms.Find(s => s.Id == m.PrimaryID)?.Images is [var image, ..] ? c.Site + "download/common/RenderImage?id=swarmnotipicture_" + image : null
            }));
        });
        g.Get("Admin/UpdateMessageReadStatus", c =>
        {
            if (c.S.Mails.Find(m => m.Id == c.Int("MailID") && m.ToId == c.User.Id) is not Mail m)
                return Fail(1, "This message is not yours.");
            m.IsRead = true;
            return Ok(true);
        });
        // The id is "1" (inbox) or "2" (sent) followed by the MailID.
        g.Post("common/DeleteMessage", c =>
        {
            var id = c.Str("id") ?? "";
            var m = id.Length < 2 ? null : c.S.Mails.Find(m => m.Id == ToInt(id[1..]) && (id[0] == '1' ? m.ToId : id[0] == '2' ? m.FromId : -1) == c.User.Id);
            if (m == null)
                return Fail(1, "This message is not yours.");
            if (id[0] == '1')
                m.DeletedByTo = true;
            else
                m.DeletedByFrom = true;
            return Ok(true);
        });
        // Support messages go to "Support" (user 0), so they show in the sender's sent list.
        g.Post("common/SupportMessage", c =>
        {
            if (Blank(c.Str("Description")))
                return Fail(1, "Please describe the issue.");
            c.Log("Support", 0, 0, c.Str("Description"));
            c.S.Mails.Add(new Mail
            {
                Id = c.S.NewId(), FromId = c.User.Id, ToId = 0, Date = DateTime.Now, Body = c.Str("Description"),
                Title = c.Int("Subject") == 3 ? "Feedback" : "Issue"
            });
            return Ok(true);
        });
        g.Post("Tool/SendUserFeedBack", c =>
        {
            if (Blank(c.Str("FeedBack")))
                return Fail(1, "Please write your feedback.");
            c.Log("Feedback", 0, 0, c.Str("FeedBack"));
            return Ok(true);
        });
    }

    // A real alert goes to every swarm collector; a test alert only to its sender.
    static IResult Alert(Call c, bool test)
    {
        if (test && !c.User.CanTestNotification)
            return Fail(1, "Test alerts are not enabled for this account.");
        var s = new Swarm
        {
            Id = c.S.NewId(), NotifierId = c.User.Id, Status = 1, Date = DateTime.Now, Name = c.Str("Name"), Telphone = c.Str("Telphone"),
            PName = c.Str("PName"), PTelephone = c.Str("PTelephone"), ZipCode = c.Str("ZipCode"), Lat = c.Dec("Latitude") ?? 0, Lng = c.Dec("Longitude") ?? 0
        };
        if (Blank(s.ZipCode) && s.Lat == 0)
            return Fail(1, "A postcode or a location is needed.");
        AddImage(c, s);
        c.S.Swarms.Add(s);
        Notify(c.S, s, test ? [c.User] : c.S.Collectors);
        return Ok(true);
    }

    /// <summary>
    /// A swarm's picture by URL, as an image view loads it (no token), at the app's ImageUrl and a message's: "swarmnotipicture_"
    /// and the picture's id, or the swarm's id for its first picture.
    /// </summary>
    public static void MapDownload(RouteGroupBuilder g) => g.MapGet("common/RenderImage", (string id, Store store) =>
    {
        lock (store)
        {
            var picture = id.StartsWith("swarmnotipicture_") ? ToInt(id["swarmnotipicture_".Length..]) : store.Swarms.Find(s => s.Id == ToInt(id))?.Images.FirstOrDefault() ?? 0;
            return store.Images.TryGetValue(picture, out var image) ? Results.File(image, image[0] == 0x89 ? "image/png" : "image/jpeg") : Results.NotFound();
        }
    });

    static void Notify(Store store, Swarm s, IEnumerable<User> collectors)
    {
        foreach (var u in collectors.ToList())
            store.Mails.Add(new Mail
            {
                Id = store.NewId(), FromId = s.NotifierId, ToId = u.Id, Date = DateTime.Now, TypeID = 3, PrimaryID = s.Id,
                Title = $"Swarm alert {s.ZipCode}".Trim(), Body = $"A swarm was reported at {s.ZipCode} by {s.PName} ({s.PTelephone})."
            });
    }

    static void AddImage(Call c, Swarm s)
    {
        if (c.Bytes("CaptureImage") is byte[] image)
        {
            var id = c.S.NewId();
            c.S.Images[id] = image;
            s.Images.Add(id);
        }
    }

    static object View(Swarm s) => new
    {
        SwarmID = s.Id, s.CollectorID, CollectionStatus = s.Status, s.CollectionDate, Title = $"Swarm at {s.ZipCode}", SendDate = s.Date, SendBy = "System",
        Body = $"Reported by {s.PName} ({s.PTelephone}).", s.ZipCode, ContactOwnerName = s.Name, OwnerTelephoneNumber = s.Telphone, s.PName, s.PTelephone,
        Latitude = s.Lat, Longitude = s.Lng, s.Description, SwarmType = 0, ImagesList = s.Images
    };

    static Swarm Pending(Call c, int id) => c.S.Swarms.Find(s => s.Id == id && s.Status == 2 && s.CollectorID == c.User.Id);
    static SwarmCollectionRequest OpenRequest(Call c) => c.S.SwarmRequests.Find(r => r.UserId == c.User.Id && r.Status == 0);
    static IEnumerable<Mail> Inbox(Call c) => c.S.Mails.Where(m => m.ToId == c.User.Id && !m.DeletedByTo).OrderByDescending(m => m.Date);
    static IEnumerable<T> Page<T>(Call c, IEnumerable<T> items, int size)
    {
        size = c.Int("RecordPerPage") > 0 ? c.Int("RecordPerPage") : size;
        return items.Skip(c.Int("PageIndex") * size).Take(size);
    }

    // Chunks arrive in order from 0; a repeated chunk is ignored, a missing one refused.
    static IResult Chunk(Call c, bool video)
    {
        if (c.S.Hornets.Find(h => h.Id == c.Int("HornetTrackingID") && h.UserId == c.User.Id) is not Hornet h)
            return Fail(1, "This report is not known.");
        var chunks = video ? h.Video : h.Audio;
        if (c.Int("ChunkNumber") > chunks.Count)
            return Fail(1, "A part of the recording is missing.");
        if (c.Int("ChunkNumber") == chunks.Count)
            chunks.Add(c.Bytes("CaptureMedia") ?? []);
        h.VideoDone |= video && c.Bool("IsDataFinished");
        h.AudioDone |= !video && c.Bool("IsDataFinished");
        return Ok(true);
    }

    // The point 1 km from the sighting along the compass bearing the bystander saw the hornet fly.
    static (decimal, decimal) Ahead(decimal lat, decimal lng, string degrees)
    {
        if (ToDec(degrees) is not decimal d)
            return (0, 0);
        double b = (double)d * Math.PI / 180, step = 1 / 111.32;
        return ((decimal)((double)lat + step * Math.Cos(b)), (decimal)((double)lng + step * Math.Sin(b) / Math.Cos((double)lat * Math.PI / 180)));
    }
}
