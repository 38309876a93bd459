/*
 * Implements the app's device-service interface on Android and registers it with Xamarin.Forms
 * DependencyService. It reports device identifiers, the app version, memory and storage sizes and
 * cellular network details, builds a zip of the local database folder, and sends mail with
 * optional attachments. Most size readers share one pattern: take a byte or kilobyte count, divide
 * it by powers of 1024, and label it with the first unit whose value is above one, using a
 * two-decimal format. The instance keeps state between calls: GetDirectory must set DbPath before
 * the zip methods or a database mail run, and the last signal level is kept in a field.
 */
using System;
using Xamarin.Forms;
using Android.Widget;
using RalbeTo.Droid;
using System.IO;
using Android.OS;
using Java.Text;
using System.Net;
using System.Collections.Generic;
using System.Net.Mail;
using System.Linq;
using Android.Provider;
using System.Text;
using System.Security.Cryptography;
using Plugin.DeviceInfo;
using Android.Telephony;
using Android.Content;

[assembly: Dependency(typeof(ImeiService))]
namespace RalbeTo.Droid
{
    public class ImeiService : IImeiService
    {
        /// <summary>
        /// Written by GetSignalStrength with each level it returns, or with a single space after a
        /// failure.
        /// </summary>
        string lastValue1 = "";

        /// <summary>
        /// Set only by GetDirectory. ZipFile and ZipFileWithoutRaw build the TMEDB and archive
        /// paths from it, and SendMessage looks for the database archive under it, so GetDirectory
        /// must run before any of them.
        /// </summary>
        public string DbPath;

        private TelephonyManager _telephonyManager;
        /// <summary>
        /// Holds the ASU level of the last registered LTE or WCDMA cell seen. It starts at 0 and
        /// keeps its value between calls.
        /// </summary>
        private int v;

        public string GetImei()
        {
            // Only the major part of a dotted version string such as "9.0" is compared. From version 10 on,
            // the Android ID is returned instead of the IMEI, so callers get a different kind of
            // identifier depending on the OS version.
            if (Convert.ToInt32(CrossDeviceInfo.Current.Version.Split('.')[0]) > 9)
                return Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            else
            {
                // On Android 9 and below, the IMEI of the first SIM slot (index 0) is read through
                // TelephonyManager, which needs the phone-state permission that MainActivity
                // requests.
                TelephonyManager telephonyManager = (TelephonyManager)Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.TelephonyService);
                return telephonyManager.GetImei(0);
            }
        }

        public string GetMaxMemory()
        {
            String memory = "";
            long size;

            DecimalFormat formatter = new DecimalFormat("#.##");
            // MaxMemory is the largest heap, in bytes, that the Java runtime will try to use, not
            // the device's RAM.
            size = Java.Lang.Runtime.GetRuntime().MaxMemory();

            double megAvailable = size / 1048576.0;
            double gigAvailable = size / 1073741824.0;

            // A unit is chosen only when its value is strictly above 1. Exactly 1073741824 bytes
            // gives gigAvailable 1, falls to the MB branch and prints "1024 MB"; 268435456 bytes
            // prints "256 MB". The "#.##" pattern rounds to two decimals and drops trailing zeros,
            // so 1.5 prints as "1.5 GB".
            if (gigAvailable > 1)
            {
                memory = formatter.Format(gigAvailable).ToString() + " GB";
            }
            else
            if (megAvailable > 1)
            {
                memory = formatter.Format(megAvailable).ToString() + " MB";
            }
            else
            {
                // Only sizes of 1 MB or less reach this branch, and here size itself is formatted
                // rather than a divided value.
                memory = formatter.Format(size).ToString() + " KB";
            }

            // After the value is measured, these three lines force a full blocking collection,
            // compact the large object heap once and wait for finalizers; they do not change the
            // returned string.
            System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            return memory;
        }

        public string GetDirectory()
        {
            // The Personal special folder is the app's private documents folder. Storing it in
            // DbPath as a side effect lets the zip and mail methods find the database files.
            var dbpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            this.DbPath = dbpath.ToString();

            return dbpath;
        }

       public string Getversion()
        {
            // Reads the version name of the app's own package; flag 0 asks for no extra package
            // details.
            var v = Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0).VersionName;
            return v;
        }

        /// <summary>
        /// Measures how much of the Java heap the app is using right now, with the same unit
        /// selection as GetMaxMemory.
        /// </summary>
        public string GetAppMemoryConsumption()
        {
            String memory = "";
            long size;

            DecimalFormat formatter = new DecimalFormat("#.##");
            // The MemoryInfo object only carries two Java runtime figures here; no ActivityManager
            // query is made.
            Android.App.ActivityManager.MemoryInfo mi = new Android.App.ActivityManager.MemoryInfo();
            mi.AvailMem = Java.Lang.Runtime.GetRuntime().FreeMemory();
            mi.TotalMem = Java.Lang.Runtime.GetRuntime().TotalMemory();
            // TotalMemory minus FreeMemory is the part of the Java heap in use, in bytes. For
            // example, 50331648 total with 16777216 free gives 33554432, reported as "32 MB".
            size = mi.TotalMem - mi.AvailMem;

            double megAvailable = size / 1048576.0;
            double gigAvailable = size / 1073741824.0;

            if (gigAvailable > 1)
            {
                memory = formatter.Format(gigAvailable).ToString() + " GB";
            }
            else
            if (megAvailable > 1)
            {
                memory = formatter.Format(megAvailable).ToString() + " MB";
            }
            else
            {
                memory = formatter.Format(size).ToString() + " KB";
            }

            // The same forced collection as in GetMaxMemory, run after the measurement so it
            // cannot affect the reported value.
            System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            return memory;


        }

        public string GetMemoryInfo()
        {
            Java.IO.RandomAccessFile reader = null;
            string load = null;
            DecimalFormat formatter = new DecimalFormat("#.##");

            double totRam = 0;
            String memory = "";

            // Only the first line is read. On Linux that is the MemTotal line, given in kB, which
            // is why the divisions below start at 1024.
            reader = new Java.IO.RandomAccessFile("/proc/meminfo", "r");
            load = reader.ReadLine();

            // Get the Number value from the string
            Java.Util.Regex.Pattern pattern = Java.Util.Regex.Pattern.Compile("(\\d+)");
            Java.Util.Regex.Matcher matcher = pattern.Matcher(load);
            string value = "";
            // The loop keeps the last run of digits on the line, so for "MemTotal:  3882100 kB"
            // value becomes "3882100". If the line has no digits, value stays empty and
            // Double.Parse throws a FormatException, which propagates to the caller.
            while (matcher.Find())
            {
                value = matcher.Group(1);
            }
            reader.Close();

            totRam = Double.Parse(value);

            double megAvailable = totRam / 1024.0;
            double gigAvailable = totRam / 1048576.0;
            double TeraAvailable = totRam / 1073741824.0;

            // Worked example: 3882100 kB gives megAvailable of about 3791.1 and gigAvailable of
            // about 3.70, so the GB branch returns "3.7 GB".
            if (TeraAvailable > 1)
            {
                memory = formatter.Format(TeraAvailable).ToString() + " TB";
            }
            else
            if (gigAvailable > 1)
            {
                memory = formatter.Format(gigAvailable).ToString() + " GB";
            }
            else
            if (megAvailable > 1)
            {
                memory = formatter.Format(megAvailable).ToString() + " MB";
            }
            else
            {
                memory = formatter.Format(totRam).ToString() + " KB";
            }

            return memory;
        }

        public string GetDevicestorage()
        {
            String memory = "";
            DecimalFormat formatter = new DecimalFormat("#.##");

            // Total and free sizes come from two separate StatFs reads of the data partition, so a
            // write between the two reads shifts the difference.
            long totalSize = getTotalInternalMemorySize1();
            long freeSize = getAvailableInternalMemorySize1();
            

            // Used space in bytes. For example, 68719476736 total with 17179869184 free leaves
            // 51539607552, reported as "48 GB".
            long usedSize = totalSize - freeSize;
            double megAvailable = usedSize / 1048576.0;
            double gigAvailable = usedSize / 1073741824.0;
            // The terabyte divisor is a product of doubles, so it is computed in floating point
            // and cannot overflow long.
            double TeraAvailable = usedSize / (1073741824.0 * 1024.0);

            if (TeraAvailable > 1)
            {
                memory = formatter.Format(TeraAvailable).ToString() + " TB";
            }
            else
            if (gigAvailable > 1)
            {
                memory = formatter.Format(gigAvailable).ToString() + " GB";
            }
            else
            if (megAvailable > 1)
            {
                memory = formatter.Format(megAvailable).ToString() + " MB";
            }
            else
            {
                memory = formatter.Format(usedSize).ToString() + " KB";
            }
            return memory;
        }

        /// <summary>
        /// Formats the free space of the data partition, choosing units the same way as
        /// GetDevicestorage.
        /// </summary>
        public string getAvailableInternalMemorySize()
        {
                String memory = "";
            DecimalFormat formatter = new DecimalFormat("#.##");
            
            StatFs statFs = new StatFs(Android.OS.Environment.DataDirectory.ToString());
            long block = statFs.BlockSizeLong;
            // FreeBlocksLong counts every free block, including blocks reserved for the system, so
            // the result can exceed the space an app may actually write.
            long availableBlocks = statFs.FreeBlocksLong;

            // The block product is computed in long before the division. For example, 3000000 free
            // blocks of 4096 bytes give 12288000000 bytes, reported as "11.44 GB".
            double megAvailable = (availableBlocks * block) / 1048576.0;
            double gigAvailable = (availableBlocks * block) / 1073741824.0;
            double TeraAvailable = (availableBlocks * block) / (1073741824.0 * 1024.0);

            if (TeraAvailable > 1)
            {
                memory = formatter.Format(TeraAvailable).ToString() + " TB";
            }
            else
            if (gigAvailable > 1)
            {
                memory = formatter.Format(gigAvailable).ToString() + " GB";
            }
            else
            if (megAvailable > 1)
            {
                memory = formatter.Format(megAvailable).ToString() + " MB";
            }
            else
            {
                memory = formatter.Format((availableBlocks * block)).ToString() + " KB";
            }
            return memory;
        }

        /// <summary>
        /// Returns the same free byte count without formatting; GetDevicestorage subtracts it from
        /// the total.
        /// </summary>
        public static long getAvailableInternalMemorySize1()
        {

            StatFs statFs = new StatFs(Android.OS.Environment.DataDirectory.ToString());
            long block = statFs.BlockSizeLong;
            long availableBlocks = statFs.FreeBlocksLong;

            return availableBlocks * block;
        }

        public string getTotalInternalMemorySize()
        {
            String memory = "";

            DecimalFormat formatter = new DecimalFormat("#.##");


            StatFs statFs = new StatFs(Android.OS.Environment.DataDirectory.ToString());
            long block = statFs.BlockSizeLong;
            // BlockCountLong is the total block count of the data partition, so total bytes equal
            // block count times block size.
            long totalBlocks = statFs.BlockCountLong;

            double megAvailable = (totalBlocks * block) / 1048576.0;
            double gigAvailable = (totalBlocks * block) / 1073741824.0;
            double TeraAvailable = (totalBlocks * block) / (1073741824.0 * 1024.0);

            if (TeraAvailable > 1)
            {
                memory = formatter.Format(TeraAvailable).ToString() + " TB";
            }
            else
            if (gigAvailable > 1)
            {
                memory = formatter.Format(gigAvailable).ToString() + " GB";
            }
            else
            if (megAvailable > 1)
            {
                memory = formatter.Format(megAvailable).ToString() + " MB";
            }
            else
            {
                memory = formatter.Format((totalBlocks * block)).ToString() + " KB";
            }
            return memory;
        }

        /// <summary>
        /// Returns the total byte count of the data partition without formatting, for use by
        /// GetDevicestorage.
        /// </summary>
        public static long getTotalInternalMemorySize1()
        {


            StatFs statFs = new StatFs(Android.OS.Environment.DataDirectory.ToString());
            long block = statFs.BlockSizeLong;
            long totalBlocks = statFs.BlockCountLong;

            return totalBlocks * block;
        }

        /// <summary>
        /// Turns SendMessage's true or false into a status sentence. The wording depends only on
        /// withDatabase, so a mail that carries only the checker logs still reads "Report".
        /// SendMessage already turns its own exceptions into false, so those failures arrive here
        /// as a "Failed" message.
        /// </summary>
        public string sendMail(List<String> ToList, List<String> CcList, string msgSubject, string msgBody, bool withDatabase, bool withChecker, string DirectoryPath)
        {
            try
            {
                if (SendMessage(ToList, CcList, msgSubject, msgBody, withDatabase, withChecker, DirectoryPath))
                {
                    if (withDatabase)
                    {
                        return "Database has been sent successfully";
                    }
                    else
                    {
                        return "Report has been sent successfully";
                    }

                }
                else
                {
                    if (withDatabase)
                    {
                        return "Failed to send the Database";
                    }
                    else
                    {
                        return "Failed to send the Report";
                    }

                }
            }
            catch (Exception ex)
            {

                throw;
            }



        }

        public bool SendMessage(List<String> ToList, List<String> CcList, string msgSubject, string msgBody, bool withDatabase, bool withChecker, string DirectoryPath)
        {
            try
            {
                MailMessage mailMessage = new MailMessage();
                // Host and port come from the RALBETO_SMTP_HOST and RALBETO_SMTP_PORT environment
                // variables, and each falls back to a fixed default when unset.
                SmtpClient smtpClient = new SmtpClient(System.Environment.GetEnvironmentVariable("RALBETO_SMTP_HOST") ?? "smtpcorp.com");
                mailMessage.From = new MailAddress("sfa@sender.example");
                // An address string that cannot be parsed throws here, and the outer catch turns
                // that into a false result.
                foreach (String toMail in ToList)
                {
                    mailMessage.To.Add(toMail);
                }

                foreach (String CcMail in CcList)
                {
                    mailMessage.CC.Add(CcMail);
                }
                mailMessage.Subject = msgSubject;
                mailMessage.Body = msgBody;
                // The checker log and its previous copy are attached only if they exist in
                // DirectoryPath, so a missing file is skipped and the send still goes ahead.
                if (withChecker)
                {
                    if (CheckFileExists(DirectoryPath + "/BuggerChecker.txt"))
                    {
                        mailMessage.Attachments.Add(new Attachment(DirectoryPath + "/BuggerChecker.txt"));
                    }
                    if (CheckFileExists(DirectoryPath + "/Previous_BuggerChecker.txt"))
                    {
                        mailMessage.Attachments.Add(new Attachment(DirectoryPath + "/Previous_BuggerChecker.txt"));
                    }

                }
                if (withDatabase)
                {
                    // The database archive is looked for under DbPath, not under DirectoryPath. It
                    // exists only after ZipFile or ZipFileWithoutRaw has run.
                    if (CheckFileExists(DbPath + "/ZENVARO_DB.zip"))
                    {
                        mailMessage.Attachments.Add(new Attachment(DbPath + "/ZENVARO_DB.zip"));
                    }
                }


                // A port value that is not numeric makes Convert.ToInt32 throw, which also ends in
                // a false result.
                smtpClient.Port = Convert.ToInt32(System.Environment.GetEnvironmentVariable("RALBETO_SMTP_PORT") ?? "2525");
                smtpClient.Credentials = new NetworkCredential("<SMTP_USER>", "<SMTP_PASSWORD>");
                smtpClient.EnableSsl = true;

                // ServerCertificateValidationCallback is static, so this setting applies to every
                // later connection made through ServicePointManager in the process. It accepts a
                // certificate only when SslPolicyErrors is None.
                ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

                smtpClient.Send(mailMessage);
                return true;
            }
            catch (Exception ex)
            {

                // Every exception from building or sending the message ends here, so callers learn
                // only that sending failed, not why.
                return false;
            }
        }
        /// <summary>
        /// Rebuilds ZENVARO_DB.zip in DbPath from every file in the TMEDB folder. It returns true even
        /// when that folder does not exist, in which case no archive is written.
        /// </summary>
        public bool ZipFile()
        {
            try
            {
                var sdcard = Android.OS.Environment.ExternalStorageDirectory;

                Java.IO.File directory = new Java.IO.File(this.DbPath + "/TMEDB");
                var Root = new Java.IO.File(this.DbPath);
                // Creates DbPath if it is absent so the archive can be written beside TMEDB.
                Root.Mkdirs();
                Java.IO.FileInputStream fi = null;
                if (directory.Exists())
                {
                    Java.IO.File outputName = new Java.IO.File(Root, "ZENVARO_DB.zip");

                    // The old archive is deleted first so the new one holds only the files present
                    // now.
                    if (outputName.Exists())
                    {
                        outputName.Delete();
                    }
                    FileStream fileStream = new FileStream(outputName.ToString(), FileMode.Create);
                    Java.Util.Zip.ZipOutputStream zos = new Java.Util.Zip.ZipOutputStream(fileStream);


                    foreach (String path in Directory.GetFiles(directory.ToString(), "*.*"))
                    {
                            fi = new Java.IO.FileInputStream(path);
                            // Entries are named by file name only, so the archive is flat. This
                            // GetFiles overload searches only the top level of TMEDB, not its
                            // subfolders.
                            Java.Util.Zip.ZipEntry ze = new Java.Util.Zip.ZipEntry(Path.GetFileName(path));
                            // PutNextEntry closes any entry still open, so one CloseEntry after
                            // the loop is enough to finish the last entry.
                            zos.PutNextEntry(ze);

                            byte[] buffer = new byte[1024];
                            int length;
                            // Java's read returns -1 at end of stream, which ends the loop. Each
                            // chunk is written with its real length, so a final partial buffer
                            // adds no padding.
                            while ((length = fi.Read(buffer)) >= 0)
                            {
                                zos.Write(buffer, 0, length);
                            }
                    }

                    zos.CloseEntry();
                    // Only the stream of the last file is closed here. If TMEDB is empty, fi is
                    // null and there is no stream to close.
                    fi?.Close();
                    // Closing the zip stream writes the archive's central directory; the file
                    // cannot be opened as a zip until this runs.
                    zos.Close();
                    fileStream.Close();
                }
                return true;
            }
            catch (Exception ex)
            {

                throw;
            }



        }
        /// <summary>
        /// Checks existence through Java's File. SendMessage calls it on each attachment path
        /// before attaching the file.
        /// </summary>
        public bool CheckFileExists(string fileAndPath)
        {
            try
            {
                var sdcard = Android.OS.Environment.ExternalStorageDirectory;
       
                Java.IO.File file = new Java.IO.File(fileAndPath);
                if (file.Exists())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {

                throw;
            } 

        }
        /// <summary>
        /// Returns void, unlike ZipFile. As there, a missing TMEDB folder leaves any existing
        /// archive untouched.
        /// </summary>
        public void ZipFileWithoutRaw()
        {
            try
            {
                var sdcard = Android.OS.Environment.ExternalStorageDirectory;

                Java.IO.File directory = new Java.IO.File(this.DbPath + "/TMEDB");
                var Root = new Java.IO.File(this.DbPath);
                Root.Mkdirs();
                Java.IO.FileInputStream fi = null;

                if (directory.Exists())
                {
                    Java.IO.File outputName = new Java.IO.File(Root, "ZENVARO_DB.zip");

                    if (outputName.Exists())
                    {
                        outputName.Delete();
                    }
                    FileStream fileStream = new FileStream(outputName.ToString(), FileMode.Create);
                    Java.Util.Zip.ZipOutputStream zos = new Java.Util.Zip.ZipOutputStream(fileStream);

                    foreach (String path in Directory.GetFiles(directory.ToString(), "*.*"))
                    {
                        // The comparison is exact and case-sensitive, so only a file named exactly
                        // rawdata.esqr is left out. Every other file in TMEDB is archived as in
                        // ZipFile, into the same archive name.
                        if (!(Path.GetFileName(path) == "rawdata.esqr"))
                        {
                            fi = new Java.IO.FileInputStream(path);

                            Java.Util.Zip.ZipEntry ze = new Java.Util.Zip.ZipEntry(Path.GetFileName(path));
                            zos.PutNextEntry(ze);

                            byte[] buffer = new byte[1024];
                            int length;
                            while ((length = fi.Read(buffer)) >= 0)
                            {
                                zos.Write(buffer, 0, length);
                            }
                        }
                    }
                    zos.CloseEntry();
                    // If the only file is rawdata.esqr, fi stays null and there is no stream to close.
                    fi?.Close();
                    zos.Close();
                    fileStream.Close();
                }

            }
            catch (Exception ex)
            {

                throw;
            }



        }

        public string ComputeTwoHash(string strIMEI, string strTime)
        {
            // Hashes with SHA-1 the UTF-8 bytes of both strings joined with no separator. The
            // 20-byte digest becomes 28 Base64 characters ending in one "=", which are then
            // lowercased.
            SHA1Managed managed = new SHA1Managed();
            UTF8Encoding encoding = new UTF8Encoding();
            managed.ComputeHash(encoding.GetBytes(strIMEI + strTime));
            return Convert.ToBase64String(managed.Hash).ToLower();
        }
        /// <summary>
        /// Sends a registration notice with mailTo used as both To and CC. No files are attached,
        /// because both flags are false and the directory path is empty.
        /// </summary>
        public string RegisterDevice(String deviceid, string rem, string company, List<String> mailTo)
        {
            try
            {
                // The labels are padded to a fixed width so the values line up in a plain-text
                // mail.
                String body = "Company Name                           :   " + company + System.Environment.NewLine;
                body += "Device Id                              :   " + deviceid + System.Environment.NewLine;
                // DateTime.Now is local time, formatted with the current culture.
                body += "Date & Time                            :   " + DateTime.Now.ToString() + System.Environment.NewLine;
                // A null rem throws here and the catch rethrows it. Mail failures do not throw;
                // they come back as the failure text.
                body += "SPO Acc                                :   " + rem.ToString();

                if (SendMessage(mailTo, mailTo, "Device Registation", body, false, false, ""))
                {
                    return "Mail has been sent successfully";
                }
                else
                {
                    return "Failed to send the Mail";
                }
            }
            catch (Exception ex)
            {

                throw;
            }


        }

        public string GetNetwork()
        {

            string operatorname = "";

            try
            {
                TelephonyManager manager = (TelephonyManager)Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.TelephonyService);
                // If the lookup throws, the empty initial value is returned instead.
                operatorname = manager.NetworkOperatorName;
                return operatorname;
            }
            catch
            {
                return operatorname;
            }
        }

        public string GetSignalStrength()
        {
            String level;
            try
            {
                _telephonyManager = (TelephonyManager)Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.TelephonyService);
                // If AllCellInfo is null, ToList throws and the catch returns a single space.
                var cellInfoList = _telephonyManager.AllCellInfo.ToList();

                if (cellInfoList != null)
                {
                    // Each registered LTE or WCDMA cell overwrites v, so the last one in list
                    // order wins; other cell types are ignored.
                    foreach (var cellInfo in cellInfoList)
                    {
                        if (cellInfo is CellInfoLte)
                        {
                            if (cellInfo.IsRegistered)
                            {
                                var cellSignalStrength = ((CellInfoLte)cellInfo).CellSignalStrength;
                                v = (cellSignalStrength).AsuLevel;
                            }
                        }
                        else if (cellInfo is CellInfoWcdma)
                        {
                            if (cellInfo.IsRegistered)
                            {
                                var cellSignalStrength = ((CellInfoWcdma)cellInfo).CellSignalStrength;
                                v = (cellSignalStrength).AsuLevel;

                            }
                        }
                    }
                }


                // If no registered LTE or WCDMA cell is found, v still holds the previous call's
                // level, or 0 on the first call.
                lastValue1 = level = v.ToString();
                level = level;
            }
            catch
            {
                // A failure yields a single space, not an empty string.
                level = lastValue1 = " ";

            }
            return level;
        }
        public string GetNetworkType()
        {
            string NetType = "";
            try
            {
                TelephonyManager telephonyManager = (TelephonyManager)Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.TelephonyService);
                // Returns the enum name, such as "Lte" or "Unknown"; an exception gives an empty
                // string.
                NetworkType networkType = telephonyManager.NetworkType;

                return networkType.ToString();
            }
            catch
            {
                return NetType;
            }

        }

        public string GetServiceState()
        {
            string stateText ="";
            try
            {
                TelephonyManager telephonyManager = (TelephonyManager)Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.TelephonyService);
                // DataState is the state of the mobile data connection, returned as its enum name
                // such as "Connected" or "Disconnected". A failure gives an empty string.
                DataConnectionStatus serviceState = telephonyManager.DataState;

                return serviceState.ToString();
            }
            catch
            {
                return stateText;
            }



        }
    }
}
