/*
 * Tests start-up and sync paths from launch: first-time sync and device lookup, registration of an
 * unknown device by mail, login refusals, the initial sync, routing to the day-end sync, and
 * mid-day and day-end uploads. Each test builds an AppRun configured by androidVersion, deviceId
 * or a seed delegate that rewrites seed rows before launch. The tests then check the screen dump,
 * files in run.Tmedb, device rows, server rows and the mail folder.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RalbeTo.Tests
{
    // First launch to the menu, run from the program's start through the launcher, against the
    // servers' stand-ins.
    public class StartJobTests
    {
        [Fact]
        public void First_launch_looks_the_device_up_writes_Config_and_downloads_the_data()
        {
            // A release with a minor part, as Android 8.1 reports it.
            using var run = new AppRun(androidVersion: "8.1.0");
            // FirstTimeSync must run before Config.txt can be read.
            run.FirstTimeSync();

            // Config.txt is read as XML, and its root holds the sync URL and the account id.
            XElement config = XDocument.Load(Path.Combine(run.Tmedb, "Config.txt")).Root;
            Assert.Equal(run.Server.BaseUrl, (string)config.Element("SyncURL"));
            // The account id 12 is the rep's account, whose outlets are downloaded.
            Assert.Equal("12", (string)config.Element("ID"));
            Assert.Equal("rep1", (string)run.DeviceRows("Settings").Single()["_UserName"]);
            // Only the rep's account: the seed's outlet of account 13 stays on the server.
            Assert.Equal(new[] { "OT001", "OT002", "OT003" }, run.DeviceRows("OutletInfo").Select(r => (string)r["_OTNo"]).OrderBy(n => n));
        }

        [Fact]
        public void An_unknown_device_registers_by_mail_and_the_app_ends()
        {
            // A device id the server does not know leads to registration.
            using var run = new AppRun(deviceId: "000000000000099");
            run.WaitFor("Perform first time Synchronization", 20);
            run.Do("answer Ok", "tap btnRegister", "wait 2");
            Assert.Contains("EnteredName Entry", run.App.Screen);
            // The name entry is shown and not hidden.
            Assert.DoesNotContain("EnteredName Entry text=\"\" hidden", run.App.Screen);
            run.Do("type EnteredName Corner Shop", "tap \"OK\"");
            run.WaitFor("Mail has been sent successfully");
            run.Do("answer Ok");

            Assert.True(run.App.Ended);
            // Registration writes no Config, so the next launch asks again.
            Assert.False(File.Exists(Path.Combine(run.Tmedb, "Config.txt")));
            // Single proves that exactly one mail was written.
            string mail = File.ReadAllText(Directory.GetFiles(run.Server.MailFolder, "*.eml").Single());
            Assert.Contains("Device Registation", mail);
            Assert.Contains("000000000000099", mail);
            Assert.Contains("registration@device-support.example", mail);
        }

        [Fact]
        public void Login_refuses_missing_fields_an_unknown_user_and_a_wrong_password_then_asks_for_the_initial_sync()
        {
            using var run = new AppRun();
            run.FirstTimeSync();

            // An empty user name or password is refused without an alert, and the app stays on
            // cntLogin.
            run.Login("", "pass1");
            run.Login("rep1", "");
            run.AssertPage("cntLogin");
            Assert.DoesNotContain("! alert", run.App.Screen);

            run.Login("nobody", "pass1");
            Assert.Contains("\"Invalid Username\"", run.App.Screen);
            run.Do("answer Ok");
            run.Login("rep1", "wrong");
            Assert.Contains("\"Invalid Password\"", run.App.Screen);
            run.Do("answer Ok");

            // Login with no arguments uses the rep's valid credentials.
            run.Login();
            run.WaitFor("Perform initial synchronization", 10);
            run.AssertPage("cntInitialSync");
        }

        [Fact]
        public void The_initial_sync_opens_the_menu_records_the_sync_and_the_next_login_goes_straight_to_the_menu()
        {
            using var run = new AppRun();
            run.ToMenu();

            Assert.Contains("[1] Corner Stores", run.App.Screen);
            JObject history = run.DeviceRows("RouteSyncHistory").Single();
            // Sync type 1 marks the initial sync. The mid-day test expects 3 and the day-end test
            // 2.
            Assert.Equal(1, (int)history["_SynchType"]);
            Assert.Equal("RSU11", (string)history["_RouteSyncHistoryNo"]);

            // Relaunching over the same data checks that the recorded sync skips the initial sync.
            run.Launch();
            run.WaitFor("== page cntLogin");
            run.Login();
            run.WaitFor("== page MenuPage", 10);
            Assert.DoesNotContain("initial synchronization", run.App.Screen);
        }

        [Fact]
        public void Login_on_a_later_day_sends_the_rep_to_the_day_end_sync()
        {
            using var run = new AppRun(seed: data =>
            {
                // The transaction date is set to the day before, so the login counts as a later
                // day.
                data["rows"]["TORVANEX.Settings"][0]["values"]["TransactionDate"] = "@today-1";
                data["rows"]["TORVANEX.RouteSyncSchedule"][0]["values"]["InitSych"] = 1;
                data["rows"]["TORVANEX.DisplayTypeByGroup"][0]["values"]["DisplayGroup"] = "Initial";
            });
            run.FirstTimeSync();
            run.Login();
            run.WaitFor("Day end synchronization incomplete", 10);
            run.AssertPage("cntSync");
        }

        [Fact]
        public void Mid_day_sync_uploads_an_AM_remark_made_since_the_initial_sync()
        {
            using var run = new AppRun();
            run.ToMenu();
            // Saving the remark returns to the menu, where an alert is answered before the mid-day
            // sync.
            run.Do("page 1", "tap btnAMremak", "wait 1", "type AMRemark1 Shelves restocked", "tap \"save.png\"", "wait 1");
            run.WaitFor("== page MenuPage", 10);
            run.Do("answer Ok", "page 1", "tap btnSync", "wait 1", "tap btnMidSync");
            // Waits up to 60 seconds for the upload to finish.
            run.WaitFor("== page cntSync", 60);

            JObject remark = run.ServerRows("AMRemark").Single();
            Assert.Equal("Shelves restocked", (string)remark["Remark"]);
            Assert.Equal("RMU11", (string)remark["RemarkId"]);
            Assert.Contains(run.ServerRows("RouteSyncHistory"), h => (int)h["SynchType"] == 3);
        }

        [Fact]
        public void Day_end_sync_uploads_purges_the_older_transaction_data_locally_and_ends_the_app()
        {
            using var run = new AppRun(seed: data =>
            {
                // Replaces the seed's remarks with one dated two days back.
                data["rows"]["TORVANEX.AMRemark"] = new JArray(new JObject
                {
                    ["values"] = new JObject { ["RemarkId"] = "RMU1OLD", ["VisitDate"] = "@today-2", ["UserId"] = "U1", ["Remark"] = "old", ["ZENVAROAccId"] = 12 },
                });
                // Business development is kept for 30 days after its sync.
                data["rows"]["TORVANEX.BusinessDevelopment"] = new JArray(
                    new JObject { ["values"] = BusinessDevelopment("BDU1RECENT", "@today-5") },
                    new JObject { ["values"] = BusinessDevelopment("BDU1OLD", "@today-40") });
            });
            run.ToMenu();
            // The old remark reaches the device before the day end.
            Assert.Single(run.DeviceRows("AMRemark"));
            run.Do("page 1", "tap btnSync", "wait 1", "page 1", "tap btnEndSync");
            // Day end can take long, so this waits up to 200 seconds.
            run.WaitFor("Application will shutdown", 200);
            run.Do("answer OK");

            Assert.True(run.App.Ended);
            Assert.Contains(run.ServerRows("RouteSyncHistory"), h => (int)h["SynchType"] == 2);
            Assert.True(File.Exists(Path.Combine(run.Tmedb, "TransDataDeleted.txt")));
            Assert.Empty(run.DeviceRows("AMRemark"));
            // Only the row synced 40 days back is purged. The one from 5 days back stays.
            Assert.Equal("BDU1RECENT", (string)run.DeviceRows("BusinessDevelopment").Single()["_BusinessDevId"]);
            // The purge is local: the server keeps the old remark.
            Assert.Single(run.ServerRows("AMRemark"));
        }

        /// <summary>
        /// Builds a business-development row whose Date and SyncVisitDate are both the given synced
        /// value.
        /// </summary>
        static JObject BusinessDevelopment(string id, string synced) => new JObject
        {
            ["BusinessDevId"] = id, ["CustomerId"] = "OT001", ["ActivityId"] = 1, ["Date"] = synced, ["SyncVisitDate"] = synced,
            ["UserId"] = "U1", ["Active"] = true, ["ZENVAROAccId"] = 12,
        };

        [Fact]
        public void Maintenance_login_refuses_a_wrong_password()
        {
            using var run = new AppRun();
            run.FirstTimeSync();
            // A wrong password for the maintenance user is refused, and the app stays on the login
            // page.
            run.Login("madmin", "1234567890");
            Assert.Contains("\"Invalid Password\"", run.App.Screen);
            run.AssertPage("cntLogin");
        }
    }
}
