using System;
using Xamarin.Forms;
using Plugin.Connectivity;
using RalbeTo.Interfaces;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// App-wide state shared by every page and view model. All members are static; the class stays
    /// instantiable because pages and view models keep a Common field.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// The offline sync store that every view model reads and writes, set from
        /// SyncFactory.GetInstance.
        /// </summary>
        public static SiaqodbSyncProvider.SiaqodbOffline sOffline;

        // Device, account and sync settings.
        public static string IMEINo, DeviceUniqueId, DirectoryPath, SyncUrl, CompanyName, AppVersion, Version;
        public static int ZENVAROAccId, intDistributionCenterId, intSalesRepId, CountForSync, DBSize;
        /// <summary>
        /// Path segment of the sync service, appended to SyncUrl when the store is built.
        /// </summary>
        public static string SynServicePage = "TORVANEXSyncService.svc";
        /// <summary>
        /// Path segment of the sync check page, appended to SyncUrl.
        /// </summary>
        public static string SyncCheckPage = "SyncCheck";
        /// <summary>
        /// Address that device registration requests are mailed to.
        /// </summary>
        public static string MailMessageTo = "support@vendor.example";
        /// <summary>
        /// Title used for the app's own dialogs.
        /// </summary>
        public static string screenTitle = "TORVANEX";

        // User and day. strTransactionDate is the business date as text; readers go through
        // Convert.ToDateTime.
        public static string UserId, strUserName, enterdusername, strTransactionDate, RouteSyncHistoryNo, strVisitHeaderNo,
            strReportedTime, SyncLoadStatus, urlstring, batterypercentage, strDatabasesize, strDatabasesize2;

        // Current outlet. intCustomerId holds the outlet number (OTNo), a string despite its name.
        public static string intCustomerId, CustomerName, OwnerName, strAddress, Town, Market, Route, visitDetailNo, amRemarkId,
            unplannedOTName, unplannedOTAddress, unplannedOTTown, unplannedOutletId;
        public static int? Province, District;

        // Location.
        public static double gLat, glong;
        public static GetGps gpsset;
        public static ILocation loc;
        public static Page NavyPg;

        // Start and end times of the visit's steps.
        public static DateTime businessDevStartDateTime, businessDevEndDateTime, callEndTime, callEvalStartDateTime, callEvalEndDateTime,
            competitiveAnalysisStartDateTime, competitiveAnalysisEndDateTime, creditEvalStartDateTime, creditEvalEndDateTime,
            cusEditStartDateTime, ideaStartDateTime, ideaEndDateTime, InvStartDateTime, InvEndDateTime, openingStartTime,
            outletEndDateTime, posEvalStartDateTime, posEvalEndDateTime, stockCheckStartDateTime, stockCheckEndDateTime,
            surveyStartDateTime, surveyEndDateTime, unplannedstartTime, unplannedendTime, unProductiveCallTime;

        // Sync state flags.
        public static bool FirstTime, FirstTimeSync, InitialSync, Initialcompltd, MidDaySync, MidDaySyncButtonStatus, DayEndSync,
            IsBusySync, syncfail, prevdayend, Syncbutton_Email, SyncStatusForNonCoverage;

        // Visit and screen flags.
        public static bool NewCustomer, flgStatus, flgunplanned, validate, mainm, mainmenu, callEnded, tempideaval, isnew,
            isVisitCompleted, IsCustomerVisited, isCustomerVisitStatusClick, exitFromIdea, exitToCF, chkUpdated, chkDataFetched,
            chkCompetitorUpdated, chkDeleteStickContainer, chkInvUpdated, isEvalSaved, isSavedEval, isCompetitiveSaved, isSavedComp,
            isBusinessDevSaved, isSavedBusiness, isIdeaDone, isImpactSaved, isTotalAgreementSaved, isStockcheckSaved, isStockChanged,
            stockSaved, isCreditChanged, isCreditEvalSaved, creditSaved;

        /// <summary>
        /// Reads the device identifier from the platform IImeiService into IMEINo and
        /// DeviceUniqueId. Both stay as they were when no IImeiService is registered.
        /// </summary>
        public static void GetDeviceInfo()
        {
            IImeiService imeiService = DependencyService.Get<IImeiService>();
            if (imeiService != null)
            {
                IMEINo = imeiService.GetImei();
                DeviceUniqueId = IMEINo;
            }
        }

        /// <summary>
        /// True when the device reports a network connection.
        /// </summary>
        public static bool IsInternet()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        /// <summary>
        /// Lists the stored tables that still hold unsynchronized rows, in
        /// BuggerChecker.OBDirtyTables, before a sync starts.
        /// </summary>
        public static void checkdirtyrecords()
        {
            ZENVAROApp.ViewModel.BuggerChecker.checkdirtyrecordsforbugerchecker();
        }

        /// <summary>
        /// Refreshes the database size in megabytes and the battery level shown with each visit.
        /// </summary>
        public static void getDatabseSize()
        {
            strDatabasesize = (sOffline.DbInfo.UsedSize / 1048576).ToString();
            strDatabasesize2 = (sOffline.DbInfo.UsedSize / 1048576).ToString();
            batterypercentage = Plugin.Battery.CrossBattery.Current.RemainingChargePercent.ToString();
        }
    }
}
