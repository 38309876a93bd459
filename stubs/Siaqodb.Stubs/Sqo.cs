// Stands in for the public API of the object database (namespace Sqo and its sub-namespaces):
// the database class, transactions, configurator, metadata and attributes the app calls.
// Objects are kept by Store (Store.cs) as JSON files in the database folder. There is no
// encryption and no licence check: SiaqodbConfigurator only keeps the values it is given.
using System;
using System.Collections.Generic;
using SiaqodbSyncProvider;
using Sqo.Exceptions;
using Sqo.Transactions;

namespace Sqo
{
    /// <summary>An object database over one folder. Instances on the same folder share one store.</summary>
    public class Siaqodb
    {
        internal const long DefaultMaxSize = 68157440;
        Store store;
        string folder;
        long maxSize = DefaultMaxSize;

        public Siaqodb() { }
        public Siaqodb(string path, long maxSize, int n) { Open(path, maxSize, n); }

        /// <summary>Attaches to the folder's store (n is ignored). The same path again is a no-op.</summary>
        public void Open(string path, long maxSize, int n)
        {
            string full = Store.FullPath(path);
            this.maxSize = maxSize;
            if (store != null && store.Folder == full) return;
            Close();
            store = Store.Acquire(full);
            folder = full;
        }

        /// <summary>Writes pending changes and detaches; harmless when already closed.</summary>
        public void Close()
        {
            Store s = store;
            if (s == null) return;
            store = null;
            try { s.Save(); } finally { s.Release(); }
        }

        /// <summary>Writes every changed type file and the manifest; nothing to do when closed.</summary>
        public void Flush() { store?.Save(); }

        internal Store S => store ?? throw new SiaqodbException("The database is not open.");

        /// <summary>True on the sync subclass: stores mark rows dirty and deletes leave tombstones.</summary>
        internal virtual bool TracksChanges => false;

        /// <summary>A new list of copies, in insertion (OID) order.</summary>
        public IEnumerable<T> Cast<T>() => S.All<T>();
        public IList<T> LoadAll<T>() => S.All<T>();

        /// <summary>Inserts, or updates the row the object was loaded from; returns its OID.</summary>
        public int StoreObject(object obj) => StoreObject(obj, null);
        public int StoreObject(object obj, ITransaction transaction)
            => S.Put(Entity(obj), Tx(transaction), TracksChanges);

        public void Delete(object obj, ITransaction transaction)
        {
            SiaqodbOfflineEntity e = Entity(obj);
            S.Delete(e.GetType(), e.Oid, Tx(transaction), TracksChanges);
        }

        /// <summary>Deletes every stored row of obj's type whose named fields equal obj's; returns the count.</summary>
        public int DeleteObjectBy(object obj, params string[] fieldNames)
            => S.DeleteBy(Entity(obj), fieldNames, null, TracksChanges);
        public int DeleteObjectBy(string fieldName, object obj) => DeleteObjectBy(obj, new[] { fieldName });

        /// <summary>Overwrites the first stored row whose named fields equal obj's; false when none matches.</summary>
        public bool UpdateObjectBy(object obj, ITransaction transaction, params string[] fieldNames)
            => S.UpdateBy(Entity(obj), fieldNames, Tx(transaction), TracksChanges);

        /// <summary>Changes apply at once (and are visible to readers); Rollback undoes them.</summary>
        public ITransaction BeginTransaction() => S.BeginTransaction();

        public DatabaseInfo DbInfo => new DatabaseInfo(Store.FolderSize(folder), maxSize);

        public IList<MetaType> GetAllTypes() => S.Types();
        public int[] LoadAllOIDs(MetaType type) => S.Oids(type);
        public object LoadValue(int oid, string fieldName, MetaType type) => S.Value(oid, fieldName, type);

        static SiaqodbOfflineEntity Entity(object obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return obj as SiaqodbOfflineEntity
                ?? throw new ArgumentException("Only SiaqodbOfflineEntity objects can be stored: " + obj.GetType());
        }

        Transaction Tx(ITransaction t)
        {
            if (t == null) return null;
            var tx = t as Transaction ?? throw new ArgumentException("Unknown transaction object.");
            if (tx.Store != S) throw new ArgumentException("The transaction belongs to another database.");
            return tx;
        }
    }

    /// <summary>Only keeps the values it is given; no encryption or licensing is modelled.</summary>
    public static class SiaqodbConfigurator
    {
        public static bool EncryptedDatabase { get; set; }
        public static long AutoGrowthSize { get; set; }
        public static int AutoGrowthThresholdPercent { get; set; }
        internal static BuildInAlgorithm Encryptor { get; private set; }
        internal static string EncryptionPassword { get; private set; }
        internal static string License { get; private set; }
        public static void SetEncryptor(BuildInAlgorithm algorithm) { Encryptor = algorithm; }
        public static void SetEncryptionPassword(string password) { EncryptionPassword = password; }
        public static void SetLicense(string license) { License = license; }
    }

    public enum BuildInAlgorithm { AES }

    public class DatabaseInfo
    {
        internal DatabaseInfo(long usedSize, long maxSize) { UsedSize = usedSize; MaxSize = maxSize; }
        /// <summary>Bytes of all files in the database folder.</summary>
        public long UsedSize { get; }
        public long MaxSize { get; }
    }

    /// <summary>A stored type; Name is "FullName, AssemblyName" so Type.GetType resolves it.</summary>
    public class MetaType
    {
        internal MetaType(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Sqo.Transactions
{
    public interface ITransaction
    {
        void Commit();
        void Rollback();
    }
}

namespace Sqo.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class IndexAttribute : Attribute { }

    /// <summary>Names the backing field of a property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UseVariableAttribute : Attribute
    {
        public UseVariableAttribute(string variableName) { VariableName = variableName; }
        public string VariableName { get; }
    }
}

namespace Sqo.Exceptions
{
    /// <summary>Thrown for calls on a database that is not open.</summary>
    public class SiaqodbException : InvalidOperationException
    {
        public SiaqodbException(string message) : base(message) { }
    }
}

namespace Sqo.Metadata
{
    /// <summary>Placeholder: one file imports this namespace and uses nothing from it.</summary>
    public static class MetadataPlaceholder { }
}
