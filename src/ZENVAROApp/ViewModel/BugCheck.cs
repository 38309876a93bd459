/*
 * Writes a diagnostic report to a text file and lists which stored record types still hold
 * unsynced changes. ReportException gathers device, storage, network, battery, culture and
 * database-size values from the IImeiService dependency, Android Build, the device and
 * connectivity plugins and the Siaqodb instance in Common.sOffline. It then moves any earlier
 * report aside, writes labelled sections, and calls checkdirtyrecordsforbugerchecker to refill the
 * shared OBDirtyTables list before appending its names. Any exception inside the report is caught
 * and dropped, so a failure ends the report at that point without reaching the caller.
 */
using Android.OS;
using Plugin.Battery;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Media;
using SiaqodbSyncProvider;
using Sqo;
using Sqo.Attributes;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using RalbeTo;
using RalbeTo.ViewModel;
using Xamarin.Forms;

namespace ZENVAROApp.ViewModel
{
    class BuggerChecker
    {
        /// <summary>
        /// Report file name inside Common.DirectoryPath; the rotated copy uses the same name with a
        /// "Previous_" prefix.
        /// </summary>
        private const string filename = "BuggerChecker.txt";
        /// <summary>
        /// Shared static list rebuilt by checkdirtyrecordsforbugerchecker. It is cleared on each
        /// call, so it holds only the most recent scan's results.
        /// </summary>
        public static ObservableCollection<IsDirtytable> OBDirtyTables = new ObservableCollection<IsDirtytable>();
        /// <summary>
        /// Either argument may be null. extra adds a Source Info section only when it is non-null,
        /// and each exception section is written only when ex and the member it reads are non-null.
        /// All values are read before the directory and file are touched, so a failing lookup stops
        /// the method with nothing written.
        /// </summary>
        internal static void ReportException(Exception ex, string extra)
        {
            try
            {
                // Each call goes through DependencyService.Get, so the platform must register an
                // IImeiService. If Get returns null, the first call throws and the catch below
                // ends the report with nothing written.
                var imei = DependencyService.Get<IImeiService>().GetImei();
                var memory = DependencyService.Get<IImeiService>().GetMemoryInfo();
                var appMemory = DependencyService.Get<IImeiService>().GetAppMemoryConsumption();
                var maxMemory = DependencyService.Get<IImeiService>().GetMaxMemory();
                var AllProcessMemory = DependencyService.Get<IImeiService>().GetDevicestorage();
                string availStorage = DependencyService.Get<IImeiService>().getAvailableInternalMemorySize();
                string totalStorage = DependencyService.Get<IImeiService>().getTotalInternalMemorySize();
                var Network = DependencyService.Get<IImeiService>().GetNetwork();
                var NetworkType = DependencyService.Get<IImeiService>().GetNetworkType();
                var ServiceState = DependencyService.Get<IImeiService>().GetServiceState();
                var signalStrength = DependencyService.Get<IImeiService>().GetSignalStrength();
                // Sizes are divided by 1024 * 1024 to give megabytes, and FreedbSize is the
                // maximum minus the used size in those units; for example, a 100 MB limit with 5
                // MB used reports 95 MB free.
                var DatabaseSize = (((Siaqodb)Common.sOffline).DbInfo.UsedSize); var ss = DatabaseSize / (1024 * 1024);
                var totalDatabaseSize = (((Siaqodb)Common.sOffline).DbInfo.MaxSize); var tt = totalDatabaseSize / (1024 * 1024);
                var FreedbSize = tt - ss;
                var serial = Build.Serial.ToString();
                var manufacturer = Build.Manufacturer.ToString();
                var model = Build.Model.ToString();
                string appVersion = Common.AppVersion;
                var Device_model = Build.Model.ToString();
                var Device_vendor = Build.Manufacturer.ToString();
                var Device_version = Build.Hardware.ToString();
                var Device_firmwareversion = CrossDeviceInfo.Current.Version.ToString();
                var Inte = CrossConnectivity.Current.ConnectionTypes.FirstOrDefault().ToString();
                var inter = CrossConnectivity.Current.IsConnected.ToString();
                var battery = CrossBattery.Current.PowerSource.ToString();
                var batterylevel = CrossBattery.Current.RemainingChargePercent.ToString();
                var device_language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToString();
                var OS = CrossDeviceInfo.Current.Platform.ToString();
                var VersionString = CrossDeviceInfo.Current.Version.ToString();
                var VersionNumber = CrossDeviceInfo.Current.VersionNumber.ToString();
                var IMEI_No = imei;
                var DateTime = System.DateTime.Now.ToString(CultureInfo.CurrentCulture);
                var dateformate = CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
                var NumberFormate = CultureInfo.CurrentUICulture.NumberFormat.CurrencySymbol;
                var CurrentCulture =  CultureInfo.CurrentCulture.ToString();
                var InterfaceLanguage = CultureInfo.CurrentUICulture.EnglishName;
                var currentram = appMemory;
                var peakram =  maxMemory;
                // The working limit is written as this fixed text, not read from the device.
                var ramlimit = "1G";
                var totalram = memory;
                var appdbSize = (ss).ToString();
                var Nnntwork = Network;
                var SingStrgt = signalStrength;
                var mobilntwk = NetworkType;
                var servicesstte = ServiceState;

                // Mkdirs creates the report directory and any missing parent directories, so the
                // first report also works when the path does not exist yet.
                var diretory = new Java.IO.File(Common.DirectoryPath);
                diretory.Mkdirs();
                Java.IO.File file = new Java.IO.File(diretory, filename);
                //if file already exists than rename that file to Previous_BuggerChecker.txt
                if (file.Exists())
                {
                    // Only one earlier report is kept: the old Previous_ file is deleted and the
                    // current file is renamed to take its place. After three reports, the folder
                    // holds the third and the second.
                    Java.IO.File filepre = new Java.IO.File(diretory, "Previous_" + filename);
                    if (filepre.Exists()) filepre.Delete();
                    file.RenameTo(filepre);
                }
                file.CreateNewFile(); file.Mkdir();
                // The FileWriter starts the file empty. Everything below is written in order and
                // is only flushed and closed at the very end.
                Java.IO.FileWriter streamWriter = new Java.IO.FileWriter(file);
                streamWriter.Write("\r\n-------------- Device Infomation --------------\r\n");
                streamWriter.Write("App Version             : " + appVersion + "\r\n");
                streamWriter.Write("Device Name             : " + Device_model + "\r\n");
                streamWriter.Write("Device Manufacturer     : " + Device_vendor + "\r\n");
                streamWriter.Write("Device Hardware Version : " + Device_version + "\r\n");
                streamWriter.Write("Device Firmware Version : " + Device_firmwareversion + "\r\n");
                streamWriter.Write("Network Type            : " + Inte + "\r\n");
                streamWriter.Write("Network Availability    : " + inter + "\r\n");
                streamWriter.Write("Power Source            : " + battery + "\r\n");
                streamWriter.Write("Battery Percentage      : " + batterylevel + "\r\n");
                streamWriter.Write("Device Language         : " + device_language + "\r\n");
                streamWriter.Write("OS                      : " + OS + "\r\n");
                streamWriter.Write("IMEI No                 : " + IMEI_No + "\r\n");
                streamWriter.Write("Date & Time             : " + DateTime + "\r\n");
                streamWriter.Write("Date & Time Format      : " + dateformate + "\r\n");
                streamWriter.Write("Number Format           : " + NumberFormate + "\r\n");
                streamWriter.Write("CurrentCulture          : " + CurrentCulture + "\r\n");
                streamWriter.Write("Interface Language      : " + InterfaceLanguage + "\r\n");
                streamWriter.Write("\r\n--------------- Device Storage ----------------\r\n");
                streamWriter.Write("Used Internal Storage   : " + AllProcessMemory + "\r\n");
                streamWriter.Write("Free Internal Storage   : " + availStorage + "\r\n");
                streamWriter.Write("Total Internal Storage  : " + totalStorage + "\r\n");

                streamWriter.Write("\r\n--------------- Database Storage ----------------\r\n");
                // appdbSize is the used database size in megabytes as text; it is written again
                // under Memory Usage.
                streamWriter.Write("Database Size           : " + appdbSize + "MB\r\n");
                streamWriter.Write("Total Database Size     : " + tt + "MB\r\n");
                streamWriter.Write("Free Database Size      : " + FreedbSize + "MB\r\n");
                streamWriter.Write("\r\n----------------- Memory Usage ----------------\r\n");
                streamWriter.Write("Current Memory Usage    : " + currentram + "\r\n");
                streamWriter.Write("App Peak Memory Usage   : " + peakram + "\r\n");
                streamWriter.Write("App Working Limit       : " + ramlimit + "\r\n");
                streamWriter.Write("Device Total Memory     : " + totalram + "\r\n");
                streamWriter.Write("Database Size           : " + appdbSize + "MB\r\n");
                streamWriter.Write("\r\n----------------- Sim Status ------------------\r\n");
                streamWriter.Write("Network                 : " + Nnntwork + "\r\n");
                streamWriter.Write("Signal Strength         : " + SingStrgt + " asu\r\n");
                streamWriter.Write("Mobile Network Type     : " + mobilntwk + "\r\n");
                streamWriter.Write("Service State           : " + servicesstte + "\r\n");
                streamWriter.Write("\r\n-----------------------------------------------\r\n");
                if (extra != null)
                {
                    streamWriter.Write("Source Info:");
                    streamWriter.Write(extra);
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                // Each section below checks ex for null on its own, so a call that passes only
                // extra still produces a device report with a Source Info section.
                if (ex != null && ex.Message != null)
                {
                    streamWriter.Write("Message:");
                    streamWriter.Write(ex.Message);
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                if (ex != null && ex.StackTrace != null)
                {
                    streamWriter.Write("Stack Trace: \r\n");
                    streamWriter.Write(ex.StackTrace);
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                if (ex != null && ex.Source != null)
                {
                    streamWriter.Write("Source:");
                    streamWriter.Write(ex.Source);
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                if (ex != null && ex.Data != null)
                {
                    streamWriter.Write("Exception Data");
                    streamWriter.Write(ex.Data.ToString());
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                if (ex != null && ex.HelpLink != null)
                {
                    streamWriter.Write("HelpLink:");
                    streamWriter.Write(ex.HelpLink);
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                if (ex != null)
                {
                    streamWriter.Write("Exception ToString: \r\n");
                    streamWriter.Write(ex.ToString());
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                // GetBaseException returns the innermost exception in the InnerException chain, or
                // ex itself when there is none, so this section can repeat the one above it.
                if (ex != null && ex.GetBaseException() != null)
                {
                    streamWriter.Write("Base Exception ToString: \r\n");
                    streamWriter.Write(ex.GetBaseException().ToString());
                    streamWriter.Write("\r\n----------------------------------------------------------------------------------------------\r\n");
                }
                // The scan runs after the exception sections, so an error while scanning ends the
                // report here and skips both the table list and the final flush.
                checkdirtyrecordsforbugerchecker();
                // Only types found dirty get a line, and an empty list writes no heading at all.
                if (OBDirtyTables.Count != 0)
                {
                    streamWriter.Write("\n\n----------- Tables not synchronized -----------\r\n");
                    foreach (IsDirtytable dirtytable in OBDirtyTables)
                    {
                        streamWriter.Write(dirtytable.tablename +"\n" );
                    }
                }
                
                streamWriter.Flush(); streamWriter.Close();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills OBDirtyTables with one entry for each stored type that has at least one dirty
        /// record whose _idMetaHash is null, 0 or empty. Stored types are matched to a runtime Type
        /// by name; types whose name does not resolve are skipped, and so is
        /// SiaqodbSyncProvider.DirtyEntity.
        /// </summary>
        public static void checkdirtyrecordsforbugerchecker()
        {
            // Clearing first stops results from an earlier scan from being reported twice.
            OBDirtyTables.Clear();
            foreach (MetaType type in ((Siaqodb)Common.sOffline).GetAllTypes())
            {

                // Type.GetType returns null when the stored name cannot be resolved, and such
                // stored types are left out of the scan.
                Type t = Type.GetType(type.Name);
                if (t != null)
                {
                    if (t.FullName != "SiaqodbSyncProvider.DirtyEntity")
                    {
                        int[] ids = ((Siaqodb)Common.sOffline).LoadAllOIDs(type);
                        foreach (int id in ids)
                        {
                            // val must be null or an int, because the (int) cast runs before the
                            // ToString check. isDirty must load as a bool for its cast to succeed.
                            object val = ((Siaqodb)Common.sOffline).LoadValue(id, "_idMetaHash", type);
                            bool isdirty = (bool)((Siaqodb)Common.sOffline).LoadValue(id, "isDirty", type);
                            if (val == null || (int)val == 0 || val.ToString() == string.Empty)
                            {
                                // Example: for ids 3, 7 and 9, where 3 has a non-zero hash and 7
                                // has a hash of 0 with isDirty true, id 3 is passed over even if
                                // dirty, 7 adds the type once, and the loop stops before reaching
                                // 9.
                                if (isdirty == true)
                                {
                                    OBDirtyTables.Add(new IsDirtytable { tablename = t.ToString() });
                                    // break ends the scan of this type after its first match, so
                                    // each type appears at most once in the list.
                                    break;
                                }
                            }
                        }
                        ((Siaqodb)Common.sOffline).Flush();
                    }
                }
            }
            
        }

        public static void checkdirtyrecords()
        {
            
        }
        internal static void CheckForPreviousException()
        {
        }
    }

    /// <summary>
    /// Holds one type name for the unsynced-tables list; tablename is set from the resolved Type's
    /// ToString, which gives its full name.
    /// </summary>
    public class IsDirtytable 
    {
        public string tablename { get; set; }
    }

}
