// The service replacement: a small working stand-in of the app's back-end service on 127.0.0.1. Each
// endpoint is a POST of JSON to /api/<name> answered with {status, message, noaduan, result}, status being
// the string "true" on success; uploads are multipart; the portal page lists a case's uploaded files.
// SMS and e-mail that the real service would send are printed on the console instead.
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace MivaRio.Server
{
    public class ServiceReplacement
    {
        static readonly JsonSerializerOptions asSent = new JsonSerializerOptions { PropertyNamingPolicy = null };
        static readonly string[] categoryNames = { "", "Balik Kampung", "Panik", "Aduan" };
        static readonly string[] refNoPrefixes = { "", "BK", "PN", "AD" };

        readonly WebApplication web;
        readonly string folder;

        public Store Store { get; }
        /// <summary>The reference data read from data.json.</summary>
        public ReferenceData Data { get; }
        /// <summary>The base address, e.g. http://127.0.0.1:5080.</summary>
        public string Address { get; private set; }
        public static Action<string> Print = Console.WriteLine;

        ServiceReplacement(int port, string stateFile, string folder)
        {
            this.folder = folder;
            Store = Store.Open(stateFile);
            Data = JsonSerializer.Deserialize<ReferenceData>(File.ReadAllText(Path.Combine(folder, "data.json")));
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            web = builder.Build();
            web.MapPost("/api/{endpoint}", (string endpoint, HttpRequest request) => Answer(endpoint, request));
            web.MapGet("/Aduan/ViewAttachment", (string refno) => Results.Content(AttachmentPage(refno), "text/html"));
            web.MapGet("/Aduan/Attachment", (string refno, string name) =>
            {
                var upload = Locked(() => Store.Uploads.FirstOrDefault(u => u.RefNo == refno && u.Name == name));
                return upload == null ? Results.NotFound() : Results.File(upload.Bytes, upload.ContentType, upload.Name);
            });
        }

        /// <summary>Starts the service on the port (0: any free one), keeping its state in the file when one is given.</summary>
        public static ServiceReplacement Start(int port = 0, string stateFile = null, string folder = null)
        {
            var service = new ServiceReplacement(port, stateFile, folder ?? AppContext.BaseDirectory);
            service.web.StartAsync().GetAwaiter().GetResult();
            service.Address = service.web.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Print("Service replacement listening on " + service.Address);
            return service;
        }

        public void Stop() => web.StopAsync().GetAwaiter().GetResult();

        public static void Main(string[] args)
        {
            int port = 5080;
            string stateFile = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--state") stateFile = args[i + 1];
            }
            Start(port, stateFile);
            Thread.Sleep(Timeout.Infinite);
        }

        T Locked<T>(Func<T> read)
        {
            lock (Store) return read();
        }

        static IResult Reply(bool ok, string message = "", object result = null, string noaduan = null) =>
            Results.Json(new { status = ok ? "true" : "false", message, noaduan, result }, asSent);

        static IResult Refuse(string message) => Reply(false, message);

        static string Field(JsonObject body, string name) => body[name]?.ToString() ?? "";

        static DateTime Since(JsonObject body) =>
            DateTime.TryParse(Field(body, "LastUpdate"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date) ? date.Date : DateTime.MinValue;

        async Task<IResult> Answer(string endpoint, HttpRequest request)
        {
            if (endpoint == "uploadMediaNew") return Receive(await request.ReadFormAsync());
            var text = await new StreamReader(request.Body).ReadToEndAsync();
            var body = string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text).AsObject();
            lock (Store)
            {
                var reply = Answer(endpoint, body);
                Store.Save();
                return reply;
            }
        }

        IResult Answer(string endpoint, JsonObject body)
        {
            switch (endpoint)
            {
                case "validateUser":
                    return Member(Field(body, "membername"), Field(body, "memberid")) != null ? Reply(true) : Refuse("Ahli tidak wujud.");
                case "GetUserInfo":
                    var member = Member(Field(body, "MemberName"), Field(body, "MemberID"));
                    return member != null ? Reply(true, "", member) : Refuse("Ahli tidak wujud.");
                case "requestCodeNew": return IssueTac(Field(body, "phoneno"));
                case "registerNew": return Register(body);
                case "updateMember": return Update(body);
                case "semak": return Check(Field(body, "phoneno"), Field(body, "email"));
                case "GetLanguageTranslate": return Changed(Data.Translations, Since(body));
                case "GetAnnouncement": return Changed(Data.Announcements, Since(body));
                case "GetAdvertisement": return Reply(true, "", new object[0]);
                case "GetState": return Reply(true, "", Data.States);
                case "GetStateDistrict": return Reply(true, "", Data.Districts);
                case "getLatestAppVersion": return Reply(true, Data.LatestBuild);
                case "getLatestAppVersionIOS": return Reply(true, Data.LatestBuildIOS);
                case "loadImagePath": return Reply(true, "", Directory.GetFiles(Path.Combine(folder, "Banners")).Select(Path.GetFileName).OrderBy(n => n).ToList());
                case "downloadImagefromPath":
                    var name = Field(body, "filename");
                    var path = Path.Combine(folder, "Banners", name);
                    return name == Path.GetFileName(name) && File.Exists(path) ? Results.Bytes(File.ReadAllBytes(path)) : Results.NotFound();
                case "downloadUploadedImage":
                    var upload = Store.Uploads.FirstOrDefault(u => u.Name == Field(body, "filename"));
                    return upload != null ? Results.Bytes(upload.Bytes, upload.ContentType) : Results.NotFound();
                case "sendAduanNew": return Submit(body, 3, DistrictState(Field(body, "ipdID")));
                case "sendBalikKgNew": return Submit(body, 1, DistrictState(Field(body, "ipdID")));
                case "sendPanic":
                    var state = Data.States.FirstOrDefault(s => Text(s, "keyword") != "" && Text(s, "keyword") == Field(body, "code"));
                    return Submit(body, 2, state.ValueKind == JsonValueKind.Undefined ? 0 : state.GetProperty("IpkId").GetInt32());
                case "GetAduan": return Cases(body, 3);
                case "GetBalikKampung": return Cases(body, 1);
                case "GetPanic": return Cases(body, 2);
                case "GetProgress":
                    return Reply(true, "", Store.Progress.Where(p => p.RefNo == Field(body, "RefNo")).OrderBy(p => p.FirstAction).ToList());
                default: return Results.NotFound();
            }
        }

        static string Text(JsonElement element, string name) => element.GetProperty(name).GetString() ?? "";

        static IResult Changed(List<JsonElement> rows, DateTime since) =>
            Reply(true, "", rows.Where(r => r.GetProperty("LastUpdatedDate").GetDateTime() >= since).ToList());

        Member Member(string name, string number) =>
            Store.Members.FirstOrDefault(m => m.USER_NAME == name.Trim().ToUpperInvariant() && m.USER_ID == number.Trim());

        IResult IssueTac(string phone)
        {
            if (phone.Trim() == "") return Refuse("Sila isikan nombor telefon bimbit.");
            var tac = new Tac { Phone = phone.Trim(), Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6"), Expires = DateTime.Now.AddMinutes(10) };
            Store.Tacs.RemoveAll(t => t.Phone == tac.Phone);
            Store.Tacs.Add(tac);
            Print($"SMS to {tac.Phone}: Kod TAC anda ialah {tac.Code}. Sah selama 10 minit.");
            return Reply(true, "Kod TAC telah dihantar.");
        }

        /// <summary>Uses up the TAC last issued for the phone when it is the one given and still valid.</summary>
        bool TacAccepted(JsonObject body)
        {
            var phone = Field(body, "handphone").Trim();
            var tac = Store.Tacs.FirstOrDefault(t => t.Phone == phone);
            if (tac == null || tac.Code != Field(body, "tacNo").Trim() || tac.Expires < DateTime.Now) return false;
            Store.Tacs.Remove(tac);
            return true;
        }

        static readonly string[] profileFields = { "handphone", "email", "membername", "fullname", "identityno", "address" };

        IResult Register(JsonObject body)
        {
            if (profileFields.Any(f => Field(body, f).Trim() == "")) return Refuse("Sila isikan semua maklumat.");
            var name = Field(body, "membername").Trim().ToUpperInvariant();
            if (Store.Members.Any(m => m.USER_NAME == name)) return Refuse("Nama ahli telah digunakan.");
            if (!TacAccepted(body)) return Refuse("Kod TAC tidak sah.");
            var member = new Member { USER_ID = (++Store.LastMemberNumber).ToString(), USER_NAME = name };
            Store.Members.Add(Fill(member, body));
            return Reply(true, "Permohonan diterima.");
        }

        IResult Update(JsonObject body)
        {
            var member = Store.Members.FirstOrDefault(m => m.USER_ID == Field(body, "memberID").Trim());
            if (member == null) return Refuse("Ahli tidak wujud.");
            if (profileFields.Any(f => f != "membername" && Field(body, f).Trim() == "")) return Refuse("Sila isikan semua maklumat.");
            if (!TacAccepted(body)) return Refuse("Kod TAC tidak sah.");
            Fill(member, body);
            return Reply(true, "Maklumat ahli dikemas kini.");
        }

        static Member Fill(Member member, JsonObject body)
        {
            member.NAME = Field(body, "fullname").Trim().ToUpperInvariant();
            member.IDENTITY_NO = Field(body, "identityno").Trim();
            member.ADDRESS = Field(body, "address").Trim();
            member.EMAIL = Field(body, "email").Trim();
            member.MOBILENO = Field(body, "handphone").Trim();
            member.STATE_CODE = Field(body, "state");
            member.DISTRICT_CODE = Field(body, "daerah");
            member.LAT = Field(body, "latitute");
            member.LNG = Field(body, "logitude");
            return member;
        }

        IResult Check(string phone, string email)
        {
            var member = Store.Members.FirstOrDefault(m => m.MOBILENO == phone.Trim() && string.Equals(m.EMAIL, email.Trim(), StringComparison.OrdinalIgnoreCase));
            if (member == null) return Refuse("Tiada rekod keahlian.");
            Print($"E-mail to {member.EMAIL}: Nama ahli: {member.USER_NAME}, Nombor ahli: {member.USER_ID}");
            return Reply(true, "E-mel telah dihantar.");
        }

        int DistrictState(string districtId)
        {
            var district = Data.Districts.FirstOrDefault(d => d.GetProperty("IpdID").GetInt32().ToString() == districtId);
            return district.ValueKind == JsonValueKind.Undefined ? 0 : district.GetProperty("IpkID").GetInt32();
        }

        IResult Submit(JsonObject body, int category, int stateId)
        {
            var owner = Field(body, "memberid").Trim();
            if (!Store.Members.Any(m => m.USER_ID == owner)) return Refuse("Ahli tidak wujud.");
            var now = DateTime.Now;
            var refNo = refNoPrefixes[category] + now.ToString("yyyyMMdd") + (++Store.LastRefNo).ToString("D5");
            int.TryParse(Field(body, "ipdID"), out var districtId);
            Store.Transactions.Add(new Transaction
            {
                RefNo = refNo, Owner = owner, CategoryID = category, IpkID = stateId, IpdID = districtId,
                RegisterDate = now, Progress = "Diterima", LastModified = now,
                Sent = body.ToDictionary(p => p.Key, p => p.Value?.ToString()),
            });
            Store.Progress.Add(new ProgressEntry { RefNo = refNo, Tindakan = categoryNames[category] + " diterima.", FirstAction = now, Progress = "Diterima" });
            return Reply(true, "", null, refNo);
        }

        IResult Receive(IFormCollection form)
        {
            lock (Store)
            {
                var refNo = form["RefNo"].ToString();
                var transaction = Store.Transactions.FirstOrDefault(t => t.RefNo == refNo);
                if (transaction == null) return Refuse("Rujukan tidak wujud.");
                foreach (var file in form.Files)
                {
                    var bytes = new MemoryStream();
                    file.CopyTo(bytes);
                    Store.Uploads.Add(new Upload { RefNo = refNo, Name = Path.GetFileName(file.FileName), ContentType = file.ContentType, Bytes = bytes.ToArray() });
                }
                if (form.Files.Count > 0) transaction.LastModified = DateTime.Now;
                Store.Save();
                return Reply(true);
            }
        }

        IResult Cases(JsonObject body, int category)
        {
            var since = Since(body);
            return Reply(true, "", Store.Transactions
                .Where(t => t.Owner == Field(body, "MemberID") && t.CategoryID == category && t.LastModified >= since)
                .Select(t =>
                {
                    var uploads = Store.Uploads.Where(u => u.RefNo == t.RefNo).ToList();
                    return new
                    {
                        t.RefNo, t.IpkID, t.IpdID, smsText = t.Sent.GetValueOrDefault("message") ?? "", t.Reply, t.RegisterDate, t.Progress,
                        TypeID = category, TypeName = categoryNames[category], t.CategoryID,
                        mmsName = string.Join(",", uploads.Select(u => u.Name)), mmsType = string.Join(",", uploads.Select(u => u.ContentType)),
                        lateststatusdate = t.LastModified,
                    };
                }).ToList());
        }

        string AttachmentPage(string refNo)
        {
            var names = Locked(() => Store.Uploads.Where(u => u.RefNo == refNo).Select(u => u.Name).ToList());
            var items = names.Select(n => $"<li><a href=\"Attachment?refno={WebUtility.UrlEncode(refNo)}&amp;name={WebUtility.UrlEncode(n)}\">{WebUtility.HtmlEncode(n)}</a></li>");
            return $"<html><body><h1>{WebUtility.HtmlEncode(refNo)}</h1><ul>{string.Join("", items)}</ul></body></html>";
        }
    }
}
