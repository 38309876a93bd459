/*
 * Calls the view models directly, without the launcher, each test on a fresh store made by
 * NewStore. NewStore writes static Common settings that the view models read, which is why
 * parallel test runs are switched off for the assembly. The tests check database creation, login
 * outcomes and how new numbers are built from Config.
 */
using System;
using System.IO;
using System.Linq;
using RalbeTo.ViewModel;
using TORVANEX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalbeTo.Tests
{
    // The rules the jobs rest on, through the view models as the pages call them, each on a new
    // store in a temporary folder.
    public class ViewModelTests
    {
        /// <summary>
        /// Makes a new temporary folder per call and points the static Common settings at it: a
        /// local sync address, no transaction date, first-time sync, user U1 and account 12.
        /// </summary>
        static string NewStore()
        {
            var dir = Directory.CreateTempSubdirectory("ralbeto-vm").FullName;
            Common.DirectoryPath = dir;
            Common.SyncUrl = "http://127.0.0.1:9";
            Common.strTransactionDate = null;
            Common.FirstTimeSync = true;
            Common.UserId = "U1";
            Common.ZENVAROAccId = 12;
            return dir;
        }

        [Fact]
        public void GetInstance_builds_and_opens_the_database_in_the_TMEDB_folder()
        {
            var dir = NewStore();
            // GetInstance for the TORVANEX scope creates the store under Common.DirectoryPath.
            var db = RalbeTo.SyncFactory.GetInstance(SyncScopes.TORVANEX);
            Assert.NotNull(db);
            db.StoreObject(new Settings { ID = 1, DeviceId = "D1" });
            // Flush comes before the file check so data.mdb exists in the TMEDB folder when it is
            // looked for.
            db.Flush();
            Assert.True(File.Exists(Path.Combine(dir, "TMEDB", "data.mdb")));
            Assert.Single(db.Cast<Settings>());
        }

        [Fact]
        public void Login_refuses_an_unknown_user_and_a_wrong_password_and_accepts_the_stored_pair()
        {
            NewStore();
            var login = new LoginViewModel();
            // Common.sOffline is the store the view models read; this row pairs device D1 with
            // user rep1 and its password.
            Common.sOffline.StoreObject(new Settings { ID = 1, DeviceId = "D1", UserId = "U1", UserName = "rep1", Password = "pass1", TransactionDate = DateTime.Today });

            login.GetSettingDetails("D1");
            Assert.Equal("U1", login.sets.UserId);
            // UserAccessibility gives 0 for an unknown user, 1 for a wrong password, and a value
            // other than 0 or 1 for the stored pair.
            Assert.Equal(0, login.UserAccessibility("nobody", "pass1"));
            Assert.Equal(1, login.UserAccessibility("rep1", "wrong"));
            Assert.NotEqual(0, login.UserAccessibility("rep1", "pass1"));
            Assert.NotEqual(1, login.UserAccessibility("rep1", "pass1"));
        }

        [Fact]
        public void A_new_number_is_prefix_user_and_next_number_and_the_next_number_advances()
        {
            NewStore();
            var pictures = new PictureViewModel();
            // Config holds the prefix "PIC " and next number 41 for user U1.
            Common.sOffline.StoreObject(new Config { ConfigId = 1, UserId = "U1", ZENVAROAccId = 12, PictureNoPrefix = "PIC ", NextPictureNo = 41 });

            pictures.insertPic("remark", "first", 1, new byte[] { 1 }, 0);
            pictures.insertPic("remark", "second", 1, new byte[] { 2 }, 0);

            var stored = Common.sOffline.Cast<Pictures>().ToList();
            // Number 41 with user U1 gives PICU141, then PICU142; the prefix's space does not
            // appear, and after two saves the next number is 43.
            Assert.Equal(new[] { "PICU141", "PICU142" }, stored.Select(p => p.PictureNo));
            Assert.Equal(43, Common.sOffline.Cast<Config>().Single().NextPictureNo);
        }
    }
}
