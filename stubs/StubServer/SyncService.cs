// Stands in for the company's sync service (the server side of SiaqodbOffline.Synchronize()).
// Rows live in sync-data.json, per type name ("TORVANEX.Config"), each with a version "v", a
// "deleted" flag and its property "values". A request uploads changes (applied by the key property
// names the client gives: upsert or delete, each taking the next version) and downloads the rows of
// the requested types changed since its anchor (no anchor: all rows not deleted), filtered by
// ZENVAROAccId == the ZENVAROAccId parameter where a row has that property, plus the per-type
// "filters" declared in the file. Dates are strings in the fixed format yyyy-MM-ddTHH:mm:ss.fffffff;
// when the file is loaded, "@today", "@today-N", "@today+N" become local midnight of that day and
// other date-looking strings are put in the fixed format. The file is read again when it changes
// on disk, and written (temp file + rename) after every upload.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    internal sealed class SyncService
    {
        internal const string WireDateFormat = "yyyy-MM-ddTHH:mm:ss.fffffff";
        static readonly Regex DateLike = new Regex(@"^\d{4}-\d{2}-\d{2}([T ]\d{2}:\d{2}(:\d{2}(\.\d{1,7})?)?)?$");
        static readonly Regex Today = new Regex(@"^@today([+-]\d+)?$");
        static readonly JsonSerializerSettings FileJson = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, Formatting = Formatting.Indented };

        readonly object gate = new object();
        readonly string file;
        SyncData data;
        DateTime loadedStamp;

        sealed class SyncData
        {
            [JsonProperty("version")] public long Version;
            [JsonProperty("rows")] public Dictionary<string, List<ServerRow>> Rows = new Dictionary<string, List<ServerRow>>();
            [JsonProperty("filters")] public Dictionary<string, List<Filter>> Filters = new Dictionary<string, List<Filter>>();
        }

        sealed class ServerRow
        {
            [JsonProperty("v")] public long V;
            [JsonProperty("deleted")] public bool Deleted;
            [JsonProperty("values")] public JObject Values = new JObject();
        }

        /// <summary>Row property compared with a request parameter; op "=" or ">=".</summary>
        sealed class Filter
        {
            [JsonProperty("property")] public string Property;
            [JsonProperty("op")] public string Op = "=";
            [JsonProperty("parameter")] public string Parameter;
        }

        internal SyncService(string file)
        {
            this.file = file;
            lock (gate) Load();
        }

        void Load()
        {
            data = JsonConvert.DeserializeObject<SyncData>(File.ReadAllText(file), FileJson) ?? new SyncData();
            data.Rows ??= new Dictionary<string, List<ServerRow>>();
            data.Filters ??= new Dictionary<string, List<Filter>>();
            foreach (ServerRow r in data.Rows.Values.SelectMany(x => x))
            {
                r.Values ??= new JObject();
                foreach (JProperty p in r.Values.Properties().ToList())
                    if (p.Value.Type == JTokenType.String) p.Value = ResolveDate((string)p.Value);
            }
            loadedStamp = File.GetLastWriteTimeUtc(file);
        }

        /// <summary>"@today[±N]" → that day at local midnight; a date-looking string → the wire format.</summary>
        internal static string ResolveDate(string s)
        {
            Match m = Today.Match(s);
            if (m.Success)
                return DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0)
                    .ToString(WireDateFormat, CultureInfo.InvariantCulture);
            if (DateLike.IsMatch(s) && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
                return d.ToString(WireDateFormat, CultureInfo.InvariantCulture);
            return s;
        }

        void Save()
        {
            string tmp = file + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(data, FileJson));
            File.Move(tmp, file, true);
            loadedStamp = File.GetLastWriteTimeUtc(file);
        }

        /// <summary>One sync exchange: the request JSON in, the reply JSON out. ArgumentException
        /// means a bad request; anything else is the server's own failure (e.g. a broken data file).</summary>
        internal string Handle(string requestJson)
        {
            JObject rq;
            try
            {
                using (var reader = new JsonTextReader(new StringReader(requestJson)) { DateParseHandling = DateParseHandling.None })
                    rq = JObject.Load(reader);
            }
            catch (JsonException ex) { throw new ArgumentException("The request is not JSON: " + ex.Message); }
            var parameters = ((rq["parameters"] as JObject) ?? new JObject()).Properties()
                .ToDictionary(p => p.Name, p => Text(p.Value));
            var types = ((rq["types"] as JArray) ?? new JArray()).OfType<JObject>()
                .Select(t => (Name: (string)t["name"], Keys: ((t["keys"] as JArray) ?? new JArray()).Select(k => (string)k).ToArray()))
                .Where(t => t.Name != null).ToList();
            var changes = ((rq["changes"] as JArray) ?? new JArray()).OfType<JObject>().ToList();

            lock (gate)
            {
                if (File.GetLastWriteTimeUtc(file) != loadedStamp) Load();

                // 1. Uploads: upsert or delete by the key the client names.
                foreach (JObject c in changes)
                {
                    string type = (string)c["type"];
                    var key = c["key"] as JObject;
                    if (type == null || key == null) throw new ArgumentException("A change needs \"type\" and \"key\".");
                    bool deleted = (bool?)c["deleted"] ?? false;
                    var values = c["values"] as JObject;
                    if (!deleted && values == null) throw new ArgumentException("An upsert needs \"values\".");
                    string[] keyNames = key.Properties().Select(p => p.Name).ToArray();
                    string canonical = Canonical(key, keyNames);
                    if (!data.Rows.TryGetValue(type, out List<ServerRow> rows)) data.Rows[type] = rows = new List<ServerRow>();
                    ServerRow row = rows.FirstOrDefault(r => Canonical(r.Values, keyNames) == canonical);
                    if (row == null) rows.Add(row = new ServerRow { Values = (JObject)(deleted ? key : values).DeepClone() });
                    else if (!deleted) row.Values = (JObject)values.DeepClone();
                    row.Deleted = deleted;
                    row.V = ++data.Version;
                }
                if (changes.Count > 0) Save();

                // 2. Downloads: rows changed since the anchor (an anchor this data never issued counts as none).
                long? since = long.TryParse((string)rq["anchor"], NumberStyles.None, CultureInfo.InvariantCulture, out long a) && a <= data.Version ? a : (long?)null;
                var down = new JArray();
                foreach ((string name, string[] keys) in types)
                {
                    if (!data.Rows.TryGetValue(name, out List<ServerRow> rows)) continue;
                    data.Filters.TryGetValue(name, out List<Filter> filters);
                    foreach (ServerRow r in rows)
                    {
                        if (since == null ? r.Deleted : r.V <= since) continue;
                        if (!Passes(r.Values, filters, parameters)) continue;
                        var key = new JObject(keys.Select(k => new JProperty(k, r.Values[k]?.DeepClone())));
                        down.Add(new JObject
                        {
                            ["type"] = name,
                            ["key"] = key,
                            ["deleted"] = r.Deleted,
                            ["values"] = r.Deleted ? null : r.Values.DeepClone(),
                        });
                    }
                }
                return new JObject
                {
                    ["anchor"] = data.Version.ToString(CultureInfo.InvariantCulture),
                    ["changes"] = down,
                }.ToString(Formatting.None);
            }
        }

        static bool Passes(JObject values, List<Filter> filters, Dictionary<string, string> parameters)
        {
            if (parameters.TryGetValue("ZENVAROAccId", out string acc) && values.TryGetValue("ZENVAROAccId", out JToken rowAcc)
                && rowAcc.Type != JTokenType.Null && Text(rowAcc) != acc)
                return false;
            foreach (Filter f in filters ?? new List<Filter>())
            {
                if (f.Property == null || !parameters.TryGetValue(f.Parameter ?? f.Property, out string want)) continue;
                if (!values.TryGetValue(f.Property, out JToken have) || have.Type == JTokenType.Null) continue;
                int cmp = Compare(Text(have), want);
                if (f.Op == ">=" ? cmp < 0 : cmp != 0) return false;
            }
            return true;
        }

        /// <summary>Numbers by value; anything else (wire-format dates included) ordinally, ignoring case.</summary>
        static int Compare(string a, string b)
            => decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal x)
               && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal y)
                ? x.CompareTo(y) : string.Compare(a, b, StringComparison.OrdinalIgnoreCase);

        static string Canonical(JObject values, string[] keyNames)
            => string.Join("\u001f", keyNames.OrderBy(k => k, StringComparer.Ordinal).Select(k => Text(values[k])));

        static string Text(JToken t)
            => t == null || t.Type == JTokenType.Null ? "" : t is JValue v ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : t.ToString(Formatting.None);
    }
}
