// The service replacement's state: what the app sends it (members, TAC codes, cases, progress, uploads),
// kept in memory and, when a state file is given, saved to it after every change; and its reference data
// (states, districts, announcements, translations, latest builds) read from data.json.
using System.Text.Json;

namespace MivaRio.Server
{
    /// <summary>
    /// Holds the service's members, TAC codes, cases, progress, uploads and two counters; Open
    /// loads them from the state file when it exists, else starts empty, so the first member number
    /// issued is 100001. Save rewrites the whole file as JSON and does nothing when no file was
    /// given.
    /// </summary>
    public class Member
    {
        public string USER_ID { get; set; }
        public string USER_NAME { get; set; }
        public string NAME { get; set; }
        public string IDENTITY_NO { get; set; }
        public string ADDRESS { get; set; }
        public string EMAIL { get; set; }
        public string STATE_CODE { get; set; }
        public string DISTRICT_CODE { get; set; }
        public string MOBILENO { get; set; }
        public string LAT { get; set; }
        public string LNG { get; set; }
    }

    public class Tac
    {
        public string Phone { get; set; }
        public string Code { get; set; }
        public DateTime Expires { get; set; }
    }

    /// <summary>A complaint (3), house-watch request (1) or panic alert (2): the request as the app sent it and its state.</summary>
    public class Transaction
    {
        public string RefNo { get; set; }
        public string Owner { get; set; }
        public int CategoryID { get; set; }
        public int IpkID { get; set; }
        public int IpdID { get; set; }
        public string Reply { get; set; } = "";
        public DateTime RegisterDate { get; set; }
        public string Progress { get; set; }
        public DateTime LastModified { get; set; }
        public Dictionary<string, string> Sent { get; set; }
    }

    public class ProgressEntry
    {
        public string RefNo { get; set; }
        public string Tindakan { get; set; }
        public DateTime FirstAction { get; set; }
        public string Progress { get; set; }
    }

    public class Upload
    {
        public string RefNo { get; set; }
        public string Name { get; set; }
        public string ContentType { get; set; }
        public byte[] Bytes { get; set; }
    }

    public class ReferenceData
    {
        public string LatestBuild { get; set; }
        public string LatestBuildIOS { get; set; }
        public List<JsonElement> States { get; set; }
        public List<JsonElement> Districts { get; set; }
        public List<JsonElement> Announcements { get; set; }
        public List<JsonElement> Translations { get; set; }
    }

    public class Store
    {
        public List<Member> Members { get; set; } = new List<Member>();
        public List<Tac> Tacs { get; set; } = new List<Tac>();
        public List<Transaction> Transactions { get; set; } = new List<Transaction>();
        public List<ProgressEntry> Progress { get; set; } = new List<ProgressEntry>();
        public List<Upload> Uploads { get; set; } = new List<Upload>();
        public int LastMemberNumber { get; set; } = 100000;
        public int LastRefNo { get; set; }

        string file;

        public static Store Open(string file)
        {
            var store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            store.file = file;
            return store;
        }

        public void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(this));
        }
    }
}
