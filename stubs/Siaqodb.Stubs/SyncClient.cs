// Stands in for the sync client of the sync-provider library: the background run behind
// SiaqodbOffline.Synchronize(). One run = collect dirty rows and pending deletes of the known types,
// POST them with the anchor and scope parameters to {serviceUri}{scope}/sync (JSON), then apply the
// reply in one store transaction: mark uploaded rows clean, drop uploaded tombstones, apply
// downloaded rows by key, save the new anchor. Dates on the wire: yyyy-MM-ddTHH:mm:ss.fffffff.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sqo;

namespace SiaqodbSyncProvider
{
    internal static class SyncClient
    {
        internal const string WireDateFormat = "yyyy-MM-ddTHH:mm:ss.fffffff";

        static readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);   // one run at a time
        static readonly HttpClient http = new HttpClient();

        /// <summary>Entity (de)serialisation on the wire: public properties, fixed date format.</summary>
        internal static readonly JsonSerializer Wire = JsonSerializer.Create(new JsonSerializerSettings
        {
            DateFormatString = WireDateFormat,
            DateParseHandling = DateParseHandling.None,
            Culture = CultureInfo.InvariantCulture,
            Converters = { new PlainDecimalConverter() },
        });

        /// <summary>What a run needs, taken on the caller's thread so later calls on the provider
        /// (AddTypeForSync, AddScopeParameters) do not race with the worker.</summary>
        internal sealed class Request
        {
            public SiaqodbOffline Db;
            public SynchronizationContext Context;
            public Uri ServiceUri;
            public string Scope;
            public Type[] Types;
            public Dictionary<string, string> Parameters;
            public Store Store;       // acquired by Synchronize(), released here
            public Exception Error;   // set when the request could not be taken (no provider)
        }

        internal static async Task RunAsync(Request rq)
        {
            Exception error = rq.Error;
            if (error == null)
            {
                await gate.WaitAsync().ConfigureAwait(false);
                try { await RunOnceAsync(rq, rq.Store).ConfigureAwait(false); }
                catch (Exception ex) { error = ex; }
                finally { gate.Release(); }
            }
            rq.Store?.Release();
            rq.Db.RaiseCompleted(rq.Context, error);
        }

        static async Task RunOnceAsync(Request rq, Store store)
        {
            // 1. Collect.
            List<DirtyRow> dirty = store.DirtyRows(rq.Types);
            var known = rq.Types.ToDictionary(t => t.FullName);
            List<Tombstone> tombs = store.Tombstones().Where(x => known.ContainsKey(x.Type)).ToList();

            var changes = new JArray();
            foreach (DirtyRow d in dirty)
                changes.Add(new JObject
                {
                    ["type"] = d.Type.FullName,
                    ["key"] = JObject.FromObject(d.Key, Wire),
                    ["deleted"] = false,
                    ["values"] = JObject.FromObject(d.Row, Wire),
                });
            foreach (Tombstone ts in tombs)
                changes.Add(new JObject
                {
                    ["type"] = ts.Type,
                    ["key"] = JObject.FromObject(ts.Key, Wire),
                    ["deleted"] = true,
                });
            var body = new JObject
            {
                ["scope"] = rq.Scope,
                ["clientId"] = store.ClientId,
                ["anchor"] = store.GetAnchor(rq.Scope),
                ["parameters"] = JObject.FromObject(rq.Parameters),
                ["types"] = new JArray(rq.Types.Select(t => new JObject
                {
                    ["name"] = t.FullName,
                    ["keys"] = new JArray(Store.KeyProperties(t).Select(p => p.Name)),
                })),
                ["changes"] = changes,
            };

            rq.Db.RaiseProgress(rq.Context, "Uploading " + changes.Count + " changes...");

            // 2. Exchange.
            var url = new Uri(rq.ServiceUri, Uri.EscapeDataString(rq.Scope) + "/sync");
            string replyText;
            using (var content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json"))
            using (HttpResponseMessage reply = await http.PostAsync(url, content).ConfigureAwait(false))
            {
                replyText = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!reply.IsSuccessStatusCode)
                    throw new HttpRequestException("Sync service answered " + (int)reply.StatusCode + " " + reply.ReasonPhrase + ": " + replyText, null, reply.StatusCode);
            }
            JObject answer;
            using (var reader = new JsonTextReader(new System.IO.StringReader(replyText)) { DateParseHandling = DateParseHandling.None })
                answer = JObject.Load(reader);

            // Downloaded rows by type (types this database does not know are ignored).
            var download = new Dictionary<Type, List<(SiaqodbOfflineEntity, bool)>>();
            int down = 0;
            foreach (JObject c in (answer["changes"] as JArray ?? new JArray()).OfType<JObject>())
            {
                if (!known.TryGetValue((string)c["type"] ?? "", out Type type)) continue;
                bool deleted = (bool?)c["deleted"] ?? false;
                JToken values = deleted ? c["key"] : c["values"];
                if (!(values is JObject)) continue;
                var row = (SiaqodbOfflineEntity)values.ToObject(type, Wire);
                if (!download.TryGetValue(type, out var list)) download[type] = list = new List<(SiaqodbOfflineEntity, bool)>();
                list.Add((row, deleted));
                down++;
            }

            rq.Db.RaiseProgress(rq.Context, "Applying " + down + " downloaded changes...");

            // 3. Apply, as one transaction under the store lock.
            lock (store.Sync)
            {
                Transaction t = store.BeginTransaction();
                try
                {
                    foreach (DirtyRow d in dirty) store.MarkClean(d.Type, d.Oid, d.Stamp, t);
                    store.DropTombstones(tombs.Select(x => x.Canonical), t);
                    foreach (var kv in download) store.ApplyRemote(kv.Key, kv.Value, t);
                    store.SetAnchor(rq.Scope, (string)answer["anchor"], t);
                    t.Commit();
                }
                catch
                {
                    t.Rollback();
                    throw;
                }
            }

            rq.Db.RaiseProgress(rq.Context, "Synchronization completed (" + changes.Count + " up / " + down + " down)");
        }

        /// <summary>Scope parameter values that read as a date in the current culture (the app
        /// passes DateTime.ToString()) go on the wire in the fixed format; others as given.</summary>
        internal static string NormaliseParameter(string value)
        {
            if (value == null || bool.TryParse(value, out _) || decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out _)
                || decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
                return value;
            return DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime d)
                ? d.ToString(WireDateFormat, CultureInfo.InvariantCulture) : value;
        }
    }
}
