// Stands in for the object database's storage engine. One Store per folder, shared by every
// instance opened on it (reference counted) and guarded by one lock. Files in the folder:
// "<Type.FullName>.json" per stored type ({"type","nextOid","rows":[fields...]}, private fields
// of the whole class hierarchy) and the manifest "data.mdb" (client id, type list, sync anchors,
// pending tombstones). Type files are loaded on first use and rewritten (temp file + rename)
// when changed. The internal members under "sync hooks" are for the sync client.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Synchronization.ClientServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SiaqodbSyncProvider;
using Sqo.Transactions;

namespace Sqo
{
    /// <summary>Writes decimals as they print (41, not 41.0), so a stored counter reads back
    /// with the same scale, as the database's binary format keeps it.</summary>
    internal sealed class PlainDecimalConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(decimal) || objectType == typeof(decimal?);
        public override bool CanRead => false;
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => throw new NotSupportedException();
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteRawValue(((decimal)value).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    internal sealed class Store
    {
        internal const string ManifestName = "data.mdb";
        const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Store> open = new Dictionary<string, Store>();
        static readonly JsonSerializer rowJson = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            DateParseHandling = DateParseHandling.None,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
            Converters = { new PlainDecimalConverter() },
        });
        static readonly JsonSerializerSettings manifestJson = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        internal readonly object Sync = new object();
        internal readonly string Folder;
        readonly Dictionary<Type, Table> tables = new Dictionary<Type, Table>();
        readonly Manifest manifest;
        bool manifestDirty;
        int refs;

        sealed class Table
        {
            internal Type Type;
            internal int NextOid;
            internal readonly SortedDictionary<int, SiaqodbOfflineEntity> Rows = new SortedDictionary<int, SiaqodbOfflineEntity>();
            internal bool Dirty;
        }

        sealed class Manifest
        {
            public int Version = 1;
            public string ClientId = Guid.NewGuid().ToString("N");
            public Dictionary<string, string> Types = new Dictionary<string, string>();
            public Dictionary<string, string> Anchors = new Dictionary<string, string>();
            public List<Tombstone> Tombstones = new List<Tombstone>();
        }

        Store(string folder)
        {
            Folder = folder;
            string m = Path.Combine(folder, ManifestName);
            manifest = File.Exists(m) ? JsonConvert.DeserializeObject<Manifest>(File.ReadAllText(m), manifestJson) : new Manifest();
            Save();
        }

        internal static string FullPath(string path) => Path.GetFullPath(path).TrimEnd('/', '\\');

        internal static Store Acquire(string folder)
        {
            lock (open)
            {
                if (!open.TryGetValue(folder, out Store s)) open[folder] = s = new Store(folder);
                s.refs++;
                return s;
            }
        }

        /// <summary>One more holder (e.g. a sync worker that must outlive Close); pair with Release.</summary>
        internal void AddRef() { lock (open) refs++; }

        internal void Release()
        {
            lock (open)
                if (--refs == 0) open.Remove(Folder);
        }

        internal static long FolderSize(string folder)
            => folder != null && Directory.Exists(folder)
                ? new DirectoryInfo(folder).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;

        static string TypeName(Type t) => t.FullName + ", " + t.Assembly.GetName().Name;
        string FileOf(Type t) => Path.Combine(Folder, t.FullName + ".json");

        Table Get(Type t)
        {
            if (tables.TryGetValue(t, out Table tb)) return tb;
            // This stub keeps only non-abstract SiaqodbOfflineEntity types and gives null for any
            // other type, so the write paths throw for it; the Siaqodb engine itself stores
            // objects of ordinary classes too.
            if (t == null || !typeof(SiaqodbOfflineEntity).IsAssignableFrom(t) || t.IsAbstract) return null;
            tb = new Table { Type = t };
            string file = FileOf(t);
            if (File.Exists(file))
                using (var r = new JsonTextReader(File.OpenText(file)) { DateParseHandling = DateParseHandling.None })
                {
                    r.Read();
                    while (r.Read() && r.TokenType == JsonToken.PropertyName)
                    {
                        string name = (string)r.Value;
                        r.Read();
                        if (name == "nextOid") tb.NextOid = Convert.ToInt32(r.Value);
                        else if (name == "rows")
                            while (r.Read() && r.TokenType != JsonToken.EndArray)
                            {
                                var e = (SiaqodbOfflineEntity)rowJson.Deserialize(r, t);
                                tb.Rows[e.Oid] = e;
                            }
                        else r.Skip();
                    }
                }
            tables[t] = tb;
            return tb;
        }

        Table GetForWrite(Type t) => Get(t) ?? throw new ArgumentException("Not a storable type: " + t);

        /// <summary>Writes changed type files and the manifest; recreates the folder if it was deleted.</summary>
        internal void Save()
        {
            lock (Sync)
            {
                Directory.CreateDirectory(Folder);
                foreach (Table tb in tables.Values.Where(x => x.Dirty))
                {
                    WriteAtomic(FileOf(tb.Type), w =>
                    {
                        w.WriteStartObject();
                        w.WritePropertyName("type"); w.WriteValue(TypeName(tb.Type));
                        w.WritePropertyName("nextOid"); w.WriteValue(tb.NextOid);
                        w.WritePropertyName("rows"); w.WriteStartArray();
                        foreach (SiaqodbOfflineEntity e in tb.Rows.Values) rowJson.Serialize(w, e);
                        w.WriteEndArray();
                        w.WriteEndObject();
                    });
                    tb.Dirty = false;
                    if (!manifest.Types.ContainsKey(tb.Type.FullName))
                    {
                        manifest.Types[tb.Type.FullName] = TypeName(tb.Type);
                        manifestDirty = true;
                    }
                }
                string m = Path.Combine(Folder, ManifestName);
                if (manifestDirty || !File.Exists(m))
                {
                    WriteAtomic(m, w => JsonSerializer.Create(manifestJson).Serialize(w, manifest));
                    manifestDirty = false;
                }
            }
        }

        static void WriteAtomic(string file, Action<JsonTextWriter> write)
        {
            string tmp = file + ".tmp";
            using (var w = new JsonTextWriter(File.CreateText(tmp))) write(w);
            File.Move(tmp, file, true);
        }

        // Autocommit (no transaction, or one already finished) persists at once; otherwise log the undo.
        void Log(Transaction t, Action undo) { if (t != null && !t.Finished) t.Undo.Add(undo); }
        void Done(Transaction t) { if (t == null || t.Finished) Save(); }

        internal List<T> All<T>()
        {
            lock (Sync)
            {
                Table tb = Get(typeof(T));
                return tb == null ? new List<T>() : tb.Rows.Values.Select(r => (T)(object)r.Clone()).ToList();
            }
        }

        internal int Put(SiaqodbOfflineEntity obj, Transaction t, bool track)
        {
            lock (Sync)
            {
                int oid = PutRow(GetForWrite(obj.GetType()), obj, t, track).Oid;
                Done(t);
                return oid;
            }
        }

        // Inserts (new OID written back into obj) or replaces the row with obj's OID; stores a copy.
        SiaqodbOfflineEntity PutRow(Table tb, SiaqodbOfflineEntity obj, Transaction t, bool track)
        {
            tb.Rows.TryGetValue(obj.Oid, out SiaqodbOfflineEntity old);
            if (old == null) obj.Oid = ++tb.NextOid;
            Tombstone superseded = null;
            if (track)
            {
                obj.IsDirty = true;
                obj.Stamp = (old?.Stamp ?? 0) + 1;
                // An upsert of a key replaces a pending delete of that key (delete + re-insert).
                string c = Canonical(tb.Type, KeyOf(obj));
                superseded = manifest.Tombstones.FirstOrDefault(x => x.Canonical == c);
                if (superseded != null) { manifest.Tombstones.Remove(superseded); manifestDirty = true; }
            }
            SiaqodbOfflineEntity row = obj.Clone();
            tb.Rows[row.Oid] = row;
            tb.Dirty = true;
            Log(t, () =>
            {
                if (old == null) tb.Rows.Remove(row.Oid); else tb.Rows[old.Oid] = old;
                tb.Dirty = true;
                if (superseded != null) { manifest.Tombstones.Add(superseded); manifestDirty = true; }
            });
            return row;
        }

        internal bool Delete(Type type, int oid, Transaction t, bool track)
        {
            lock (Sync)
            {
                bool removed = RemoveRow(GetForWrite(type), oid, t, track);
                Done(t);
                return removed;
            }
        }

        bool RemoveRow(Table tb, int oid, Transaction t, bool track)
        {
            if (!tb.Rows.Remove(oid, out SiaqodbOfflineEntity old)) return false;
            tb.Dirty = true;
            Tombstone ts = null;
            if (track)
            {
                Dictionary<string, object> key = KeyOf(old);
                string c = Canonical(tb.Type, key);
                if (!manifest.Tombstones.Any(x => x.Canonical == c))
                {
                    ts = new Tombstone { Type = tb.Type.FullName, Key = key, Canonical = c };
                    manifest.Tombstones.Add(ts);
                    manifestDirty = true;
                }
            }
            Log(t, () =>
            {
                tb.Rows[oid] = old;
                tb.Dirty = true;
                if (ts != null) { manifest.Tombstones.Remove(ts); manifestDirty = true; }
            });
            return true;
        }

        internal int DeleteBy(SiaqodbOfflineEntity obj, string[] fieldNames, Transaction t, bool track)
        {
            lock (Sync)
            {
                Table tb = GetForWrite(obj.GetType());
                List<int> hits = Matching(tb, obj, fieldNames).Select(r => r.Oid).ToList();
                foreach (int oid in hits) RemoveRow(tb, oid, t, track);
                Done(t);
                return hits.Count;
            }
        }

        internal bool UpdateBy(SiaqodbOfflineEntity obj, string[] fieldNames, Transaction t, bool track)
        {
            lock (Sync)
            {
                Table tb = GetForWrite(obj.GetType());
                SiaqodbOfflineEntity hit = Matching(tb, obj, fieldNames).FirstOrDefault();
                if (hit == null) return false;
                obj.Oid = hit.Oid;
                PutRow(tb, obj, t, track);
                Done(t);
                return true;
            }
        }

        static IEnumerable<SiaqodbOfflineEntity> Matching(Table tb, SiaqodbOfflineEntity obj, string[] fieldNames)
        {
            FieldInfo[] fs = fieldNames.Select(n => Field(tb.Type, n)).ToArray();
            object[] want = fs.Select(f => f.GetValue(obj)).ToArray();
            return tb.Rows.Values.Where(r => fs.Select((f, i) => Equals(f.GetValue(r), want[i])).All(x => x));
        }

        static FieldInfo Field(Type type, string name)
        {
            for (Type x = type; x != null; x = x.BaseType)
            {
                FieldInfo f = x.GetField(name, AllFields);
                if (f != null) return f;
            }
            throw new ArgumentException(type.Name + " has no field " + name);
        }

        internal IList<MetaType> Types()
        {
            lock (Sync) return manifest.Types.Values.Select(n => new MetaType(n)).ToList();
        }

        internal int[] Oids(MetaType type)
        {
            lock (Sync) return Get(Type.GetType(type.Name))?.Rows.Keys.ToArray() ?? new int[0];
        }

        internal object Value(int oid, string fieldName, MetaType type)
        {
            lock (Sync)
            {
                Table tb = Get(Type.GetType(type.Name));
                return tb != null && tb.Rows.TryGetValue(oid, out SiaqodbOfflineEntity row) ? Field(tb.Type, fieldName).GetValue(row) : null;
            }
        }

        // ---------------- sync hooks (for the sync client; all take the store lock) ----------------

        internal string ClientId { get { lock (Sync) return manifest.ClientId; } }

        internal Transaction BeginTransaction() => new Transaction(this);

        /// <summary>Last server anchor saved for a scope (null before the first sync).</summary>
        internal string GetAnchor(string scope)
        {
            lock (Sync) return manifest.Anchors.TryGetValue(scope, out string a) ? a : null;
        }

        internal void SetAnchor(string scope, string anchor, Transaction t)
        {
            lock (Sync)
            {
                string old = GetAnchor(scope);
                manifest.Anchors[scope] = anchor;
                manifestDirty = true;
                Log(t, () => { if (old == null) manifest.Anchors.Remove(scope); else manifest.Anchors[scope] = old; manifestDirty = true; });
                Done(t);
            }
        }

        /// <summary>Rows with IsDirty set, per type, with their key values (copies).</summary>
        internal List<DirtyRow> DirtyRows(IEnumerable<Type> types)
        {
            lock (Sync)
                return types.Select(Get).Where(tb => tb != null)
                    .SelectMany(tb => tb.Rows.Values.Where(r => r.IsDirty).Select(r =>
                    {
                        Dictionary<string, object> key = KeyOf(r);
                        return new DirtyRow { Type = tb.Type, Oid = r.Oid, Stamp = r.Stamp, Key = key, Canonical = Canonical(tb.Type, key), Row = r.Clone() };
                    })).ToList();
        }

        /// <summary>Pending local deletes (the list is a copy).</summary>
        internal List<Tombstone> Tombstones() { lock (Sync) return manifest.Tombstones.ToList(); }

        /// <summary>Drops the pending deletes with these canonical keys (after the server acknowledged them).</summary>
        internal void DropTombstones(IEnumerable<string> canonicals, Transaction t)
        {
            lock (Sync)
            {
                var set = new HashSet<string>(canonicals);
                List<Tombstone> gone = manifest.Tombstones.Where(x => set.Contains(x.Canonical)).ToList();
                manifest.Tombstones.RemoveAll(gone.Contains);
                manifestDirty |= gone.Count > 0;
                Log(t, () => { manifest.Tombstones.AddRange(gone); manifestDirty = true; });
                Done(t);
            }
        }

        /// <summary>After upload: marks the row clean and sets its _idMetaHash, unless it was changed
        /// again since it was collected (Stamp differs). Returns whether it was marked.</summary>
        internal bool MarkClean(Type type, int oid, long stamp, Transaction t)
        {
            lock (Sync)
            {
                Table tb = GetForWrite(type);
                if (!tb.Rows.TryGetValue(oid, out SiaqodbOfflineEntity row) || row.Stamp != stamp) return false;
                SiaqodbOfflineEntity copy = row.Clone();
                copy.IsDirty = false;
                copy.MetaHash = MetaHash(Canonical(type, KeyOf(row)));
                PutRow(tb, copy, t, false);
                Done(t);
                return true;
            }
        }

        /// <summary>Applies downloaded rows of one type by key, without making them dirty: inserts or
        /// overwrites (keeping the local OID), or deletes locally (no tombstone). A key whose local
        /// row is dirty or has a pending tombstone is skipped. Returns the number applied.</summary>
        internal int ApplyRemote(Type type, IEnumerable<(SiaqodbOfflineEntity Row, bool Deleted)> rows, Transaction t)
        {
            lock (Sync)
            {
                Table tb = GetForWrite(type);
                var index = new Dictionary<string, SiaqodbOfflineEntity>();
                foreach (SiaqodbOfflineEntity r in tb.Rows.Values) index.TryAdd(Canonical(type, KeyOf(r)), r);
                var pending = new HashSet<string>(manifest.Tombstones.Select(x => x.Canonical));
                int applied = 0;
                foreach ((SiaqodbOfflineEntity row, bool deleted) in rows)
                {
                    string c = Canonical(type, KeyOf(row));
                    index.TryGetValue(c, out SiaqodbOfflineEntity local);
                    if (pending.Contains(c) || (local != null && local.IsDirty)) continue;
                    if (deleted)
                    {
                        if (local == null) continue;
                        RemoveRow(tb, local.Oid, t, false);
                        index.Remove(c);
                    }
                    else
                    {
                        SiaqodbOfflineEntity copy = row.Clone();
                        copy.Oid = local?.Oid ?? 0;
                        copy.Stamp = local?.Stamp ?? 0;
                        copy.IsDirty = false;
                        copy.MetaHash = MetaHash(c);
                        index[c] = PutRow(tb, copy, t, false);
                    }
                    applied++;
                }
                Done(t);
                return applied;
            }
        }

        /// <summary>[Key] property values by property name; DateTime in the wire format.</summary>
        internal static Dictionary<string, object> KeyOf(SiaqodbOfflineEntity e)
            => KeyProperties(e.GetType()).ToDictionary(p => p.Name, p => WireValue(p.GetValue(e)));

        internal static PropertyInfo[] KeyProperties(Type t)
            => t.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.IsDefined(typeof(KeyAttribute), true)).OrderBy(p => p.Name, StringComparer.Ordinal).ToArray();

        internal static object WireValue(object v)
            => v is DateTime d ? d.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture) : v;

        /// <summary>Type full name + key values sorted by property name, joined with U+001F.</summary>
        internal static string Canonical(Type type, IDictionary<string, object> key)
            => string.Join("\u001f", new[] { type.FullName }.Concat(key.OrderBy(k => k.Key, StringComparer.Ordinal)
                .Select(k => Convert.ToString(WireValue(k.Value), CultureInfo.InvariantCulture))));

        /// <summary>Non-zero FNV-1a hash of a canonical key (the _idMetaHash of a synced row).</summary>
        internal static int MetaHash(string canonical)
        {
            uint h = 2166136261;
            foreach (char ch in canonical) h = (h ^ ch) * 16777619;
            return h == 0 ? 1 : (int)h;
        }

        /// <summary>Data contract of stored rows: every instance field of the class hierarchy.</summary>
        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var chain = new List<Type>();
                for (Type x = objectType; x != null && x != typeof(object); x = x.BaseType) chain.Insert(0, x);
                return chain.SelectMany(x => x.GetFields(AllFields))
                    .Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.Ignored = false;
                return p;
            }
        }
    }

    /// <summary>Undo log over one store. Changes apply at once; Rollback restores them in reverse
    /// order. Only the first Commit or Rollback counts.</summary>
    internal sealed class Transaction : ITransaction
    {
        internal readonly Store Store;
        internal readonly List<Action> Undo = new List<Action>();
        internal bool Finished;

        internal Transaction(Store store) { Store = store; }

        public void Commit()
        {
            lock (Store.Sync)
            {
                if (Finished) return;
                Finished = true;
                Undo.Clear();
                Store.Save();
            }
        }

        public void Rollback()
        {
            lock (Store.Sync)
            {
                if (Finished) return;
                Finished = true;
                for (int i = Undo.Count - 1; i >= 0; i--) Undo[i]();
                Undo.Clear();
                Store.Save();
            }
        }
    }

    /// <summary>A pending local delete for upload (persisted in data.mdb).</summary>
    internal sealed class Tombstone
    {
        public string Type;                       // entity type full name
        public Dictionary<string, object> Key;    // [Key] property values, DateTime as wire text
        public string Canonical;
    }

    /// <summary>A dirty row collected for upload.</summary>
    internal sealed class DirtyRow
    {
        public Type Type;
        public int Oid;
        public long Stamp;
        public Dictionary<string, object> Key;
        public string Canonical;
        public SiaqodbOfflineEntity Row;
    }
}
