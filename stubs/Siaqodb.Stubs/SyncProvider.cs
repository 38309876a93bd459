// Stands in for the sync-client library: the offline database with change tracking
// (SiaqodbSyncProvider) and the client-services types it exposes (Microsoft.Synchronization.*).
// Synchronize() runs the HTTP sync client (SyncClient.cs) in the background; the internal members
// marked "sync hooks" here and in Store.cs are what it uses.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Synchronization.ClientServices;
using Newtonsoft.Json;
using Sqo;

namespace SiaqodbSyncProvider
{
    /// <summary>Base class of every stored entity.</summary>
    public class SiaqodbOfflineEntity
    {
        private bool isDirty;        // set when changed through SiaqodbOffline, cleared when synced
        private int _idMetaHash;     // 0 until the server knows the row, then a hash of its key
        private int sqoOid;          // row identity in its type file
        private long sqoStamp;       // bumped on every tracked change

        [JsonIgnore]
        public bool IsDirty { get { return isDirty; } set { isDirty = value; } }

        internal int MetaHash { get { return _idMetaHash; } set { _idMetaHash = value; } }
        internal int Oid { get { return sqoOid; } set { sqoOid = value; } }
        internal long Stamp { get { return sqoStamp; } set { sqoStamp = value; } }
        internal SiaqodbOfflineEntity Clone() => (SiaqodbOfflineEntity)MemberwiseClone();
    }

    /// <summary>A database whose stores/updates mark rows dirty and whose deletes leave tombstones,
    /// for upload by the sync provider.</summary>
    public class SiaqodbOffline : Siaqodb
    {
        public SiaqodbOffline() { }

        public SiaqodbOffline(string path, Uri serviceUri, string scopeName) : base(path, DefaultMaxSize, 0)
        {
            SyncProvider = new SiaqodbOfflineSyncProvider(this, serviceUri, scopeName);
        }

        public SiaqodbOfflineSyncProvider SyncProvider { get; set; }

        internal override bool TracksChanges => true;

        SiaqodbOfflineSyncProvider Provider
            => SyncProvider ?? throw new InvalidOperationException("No SyncProvider is attached.");

        public void AddTypeForSync<T>() where T : SiaqodbOfflineEntity
        {
            List<Type> known = Provider.CacheController.ControllerBehavior.KnownTypes;
            if (!known.Contains(typeof(T))) known.Add(typeof(T));
        }

        public void AddScopeParameters(string name, string value) { Provider.ScopeParameters[name] = value; }

        public event EventHandler<SyncProgressEventArgs> SyncProgress;
        public event EventHandler<SyncCompletedEventArgs> SyncCompleted;

        /// <summary>Returns at once and never throws. The run (SyncClient.cs) goes on the thread pool,
        /// one at a time; SyncProgress (2-3 times) and then SyncCompleted (once, Error = null on
        /// success) are posted to the caller's SynchronizationContext.</summary>
        public void Synchronize()
        {
            var rq = new SyncClient.Request { Db = this, Context = SynchronizationContext.Current };
            try
            {
                SiaqodbOfflineSyncProvider p = Provider;
                rq.ServiceUri = p.ServiceUri ?? throw new InvalidOperationException("The SyncProvider has no service address.");
                rq.Scope = p.ScopeName;
                rq.Types = p.CacheController.ControllerBehavior.KnownTypes.ToArray();
                rq.Parameters = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> kv in p.ScopeParameters)
                    rq.Parameters[kv.Key] = SyncClient.NormaliseParameter(kv.Value);   // in the caller's culture
                rq.Store = AcquireStoreForSync();   // held until the run ends, even if Close() comes first
            }
            catch (Exception ex) { rq.Error = ex; }
            Task.Run(() => SyncClient.RunAsync(rq));
        }

        // ---------------- sync hooks ----------------

        /// <summary>The store, held for a background run so that Close() meanwhile does not unload
        /// it; call Release() on it when done.</summary>
        internal Store AcquireStoreForSync()
        {
            Store s = S;
            s.AddRef();
            return s;
        }

        internal void RaiseProgress(SynchronizationContext context, string message)
            => Post(context, () => SyncProgress?.Invoke(this, new SyncProgressEventArgs(message)));

        internal void RaiseCompleted(SynchronizationContext context, Exception error)
            => Post(context, () => SyncCompleted?.Invoke(this, new SyncCompletedEventArgs(error)));

        /// <summary>Posts to the captured context, or runs on the calling worker when there is none
        /// (so events keep their order).</summary>
        static void Post(SynchronizationContext context, Action action)
        {
            if (context != null) context.Post(_ => action(), null);
            else action();
        }
    }

    /// <summary>Sync settings of one database: service address, scope, parameters, known types.</summary>
    public class SiaqodbOfflineSyncProvider
    {
        public SiaqodbOfflineSyncProvider(SiaqodbOffline db, Uri serviceUri, string scopeName)
        {
            Database = db;
            ServiceUri = serviceUri;
            ScopeName = scopeName;
        }

        public CacheController CacheController { get; } = new CacheController();

        internal SiaqodbOffline Database { get; }
        internal Uri ServiceUri { get; }
        internal string ScopeName { get; }
        internal Dictionary<string, string> ScopeParameters { get; } = new Dictionary<string, string>();
    }

    public class SyncProgressEventArgs : EventArgs
    {
        public SyncProgressEventArgs(string message) { Message = message; }
        public string Message { get; }
    }

    public class SyncCompletedEventArgs : EventArgs
    {
        public SyncCompletedEventArgs(Exception error) { Error = error; }
        /// <summary>Null on success.</summary>
        public Exception Error { get; }
    }
}

namespace Microsoft.Synchronization.ClientServices
{
    /// <summary>Marks a sync key property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute { }

    public enum SerializationFormat { Json }

    public class CacheController
    {
        public CacheControllerBehavior ControllerBehavior { get; } = new CacheControllerBehavior();
    }

    public class CacheControllerBehavior
    {
        /// <summary>Kept only; the wire format is always JSON.</summary>
        public SerializationFormat SerializationFormat { get; set; }
        public List<Type> KnownTypes { get; } = new List<Type>();
    }
}

namespace Microsoft.Synchronization
{
    /// <summary>Placeholder: files import this namespace and use nothing from it.</summary>
    public static class SynchronizationPlaceholder { }
}

namespace Microsoft.Synchronization.ClientServices.Custom
{
    /// <summary>Placeholder: one file imports this namespace and uses nothing from it.</summary>
    public static class CustomPlaceholder { }
}
