/*
 * Holds one shared, encrypted Siaqodb offline database in static fields, configured for sync
 * against the TORVANEX scope. GetInstance sets the static SiaqodbConfigurator options and calls
 * BuildInstance, which creates the SiaqodbOffline, opens it through OpeneDatabase and fills the
 * sync settings in AssignParam. The instance is rebuilt on a first-time sync, when this class's or
 * Common's reference is null, or when a different scope is requested. OpenSiaqodbOnly closes those
 * offline handles and opens a plain Siaqodb on the same directory, cached in its own field.
 */
using System;
using SiaqodbSyncProvider;
using System.IO;
using Sqo;
using Microsoft.Synchronization.ClientServices;
using Microsoft.Synchronization;
using Java.IO;
using Microsoft.Synchronization.ClientServices.Custom;
using RalbeTo.ViewModel;
namespace RalbeTo
{
    class SyncFactory
    {
        static SiaqodbSyncProvider.SiaqodbOffline sOffline;
        static SyncScopes currentSyncScope;
        static Siaqodb siaqodbOnly;
        static DateTime transdate ;
        public static SiaqodbSyncProvider.SiaqodbOffline GetInstance(SyncScopes syncScope)
        {
            // Dropping the reference here makes the null check below rebuild the database on a
            // first-time sync.
            if (Common.FirstTimeSync)
            {
                sOffline = null;
            }
            // Common.sOffline is a separate reference, so a null there also forces a rebuild even
            // when this class still holds an instance.
            if (sOffline == null || Common.sOffline == null)
            {
               // create siaqodb configurator settings  
                SiaqodbConfigurator.EncryptedDatabase = true;
                // The configurator settings are static, so they must be set before the database is
                // constructed and opened.
                SiaqodbConfigurator.SetEncryptor(BuildInAlgorithm.AES);
                SiaqodbConfigurator.SetEncryptionPassword("DATABASE_ENCRYPTION_PASSWORD");
                SiaqodbConfigurator.SetLicense("SIAQODB_LICENSE_KEY");
                SiaqodbConfigurator.AutoGrowthSize = 10485760;
                SiaqodbConfigurator.AutoGrowthThresholdPercent = 60;

                // Recording the scope before building keeps the scope check below from closing and
                // rebuilding the instance that was just made.
                currentSyncScope = syncScope;
                BuildInstance(syncScope);
            }
            if (currentSyncScope != syncScope)
            {
                // The open database is closed before the rebuild so the same directory is not
                // opened twice.
                sOffline.Close();
                currentSyncScope = syncScope;
                BuildInstance(syncScope);
            }
            return sOffline;
        }
        public static SiaqodbSyncProvider.SiaqodbOffline GetCurrentInstance()
        {
            return sOffline;
        }
        public static Sqo.Siaqodb GetCurrentInstanceSOnly()
        {
            return siaqodbOnly;
        }

        /// <summary>
        /// Builds only when SyncUrl is set. Otherwise sOffline keeps its previous value and may be
        /// null.
        /// </summary>
        static SiaqodbSyncProvider.SiaqodbOffline BuildInstance(SyncScopes syncScope)
        {
            // Only TORVANEX with a sync URL builds anything; for any other case the method returns
            // whatever sOffline already held.
            if (syncScope == SyncScopes.TORVANEX && Common.SyncUrl != null)
            {

                // With SyncUrl "X" and SynServicePage "Y" this gives "X/Y/".
                string strUrl = Common.SyncUrl + "/" + Common.SynServicePage + "/";

                Java.IO.File file=new  Java.IO.File (Common.DirectoryPath+"/TMEDB","data.mdb"); 

                // When data.mdb is absent, the constructor takes the URL and scope name; when it
                // exists, a parameterless instance is opened first and a provider is attached
                // afterwards.
                if(!file.Exists ())
                {
                    try
                    {
                        sOffline = new SiaqodbSyncProvider.SiaqodbOffline(Common.DirectoryPath + @"/TMEDB", new Uri(strUrl), "TORVANEX");
                        OpeneDatabase();
                    }
                    catch
                    {
                        sOffline = new SiaqodbSyncProvider.SiaqodbOffline();
                        OpeneDatabase();
                    }
                    AssignParam();
                }
                else
                {
                    sOffline = new SiaqodbSyncProvider.SiaqodbOffline();
                    OpeneDatabase();
                    SiaqodbOfflineSyncProvider provider = new SiaqodbSyncProvider.SiaqodbOfflineSyncProvider(sOffline, new Uri(strUrl), "TORVANEX");
                    sOffline.SyncProvider = provider;

                    AssignParam();
                }



            }
            return sOffline;
        }
        public static void OpeneDatabase()
        {
            // OpenSiaqodbOnly opens the same path with the same two numeric arguments.
            sOffline.Open(Common.DirectoryPath + @"/TMEDB", 68157440, 1800);
        }


        public static void AssignParam()
        {
            // This needs SyncProvider to be set, so it runs only after the provider is in place.
            sOffline.SyncProvider.CacheController.ControllerBehavior.SerializationFormat = Microsoft.Synchronization.ClientServices.SerializationFormat.Json;
            // With no transaction date, only the JSON format is set and no scope parameters are
            // added.
            if (Common.strTransactionDate != null && Common.strTransactionDate != "")
            {
                 // Each window counts back from this date: day D gives InvoiceDate D-30,
                 // LoyaltyHistoryDate D-60, EndDate and TransDate D-3, and D-1 for the other dated
                 // parameters.
                 transdate = Convert.ToDateTime(Common.strTransactionDate);
                sOffline.AddScopeParameters("Syncable", "True");
                sOffline.AddScopeParameters("Active", "True");
                sOffline.AddScopeParameters("ZENVAROAccId", Common.ZENVAROAccId.ToString());
                 sOffline.AddScopeParameters("InvoiceDate", transdate.AddDays(-30).ToString());
                sOffline.AddScopeParameters("StockCheckDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("POSDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("SurveyMenuDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("CallEvDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("TrainingCallDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("EndDate", transdate.AddDays(-3).ToString());
                sOffline.AddScopeParameters("TransDate", transdate.AddDays(-3).ToString());
                sOffline.AddScopeParameters("HTransDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("CompetiTransDate", transdate.AddDays(-1).ToString());

                sOffline.AddScopeParameters("Picturedate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("GroupWiseVisitDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("VisitDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("BusinessDevDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("LoyaltyHistoryDate", transdate.AddDays(-60).ToString());
                sOffline.AddScopeParameters("Deleted", "False");
                sOffline.AddScopeParameters("SyncVisitDate", transdate.AddDays(-1).ToString());
                sOffline.AddScopeParameters("InvestmentDate", transdate.AddDays(-1).ToString());
            }       
        }
        public static void CloseDatabase()
        {
            if (sOffline != null)
            {
                sOffline.Close();
                // Clearing the field makes the next GetInstance call build a new instance.
                sOffline = null;
            }
        }
        public static void DeleteDatabase()
        {
            
        }


        /// <summary>
        /// Runs its body only once, while siaqodbOnly is null; on that first call sOffline must not
        /// be null, because it is closed without a check.
        /// </summary>
        internal static Siaqodb OpenSiaqodbOnly()
        {
            if (siaqodbOnly == null)
            {

                sOffline.Close();

                if (Common.sOffline != null)
                {
                    Common.sOffline.Close();
                }
                // Blocks the calling thread for 30000 ms, which is 30 seconds, before the file is
                // reopened.
                Java.Lang.Thread.Sleep(30000);
                // The encryption settings are applied again so the plain Siaqodb opens the same
                // encrypted file.
                SiaqodbConfigurator.EncryptedDatabase = true;

                SiaqodbConfigurator.SetEncryptor(BuildInAlgorithm.AES);
                SiaqodbConfigurator.SetEncryptionPassword("DATABASE_ENCRYPTION_PASSWORD");
                SiaqodbConfigurator.SetLicense("SIAQODB_LICENSE_KEY");
               
                siaqodbOnly = new Siaqodb(Common.DirectoryPath + @"/TMEDB", 68157440, 1800);
            }
            return siaqodbOnly;
        }
    }
}
