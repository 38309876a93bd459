/*
 * Runs the menu's pages and the visit pages end to end through AppRun, checking screen text and
 * stored rows as the stock and impact tests do. Some tests start a call on menu row 1 with
 * MakeCall; others use the buttons on the menu's page 1 or the outlet list on page 0. The new ids
 * checked here follow prefix, user U1 and number, and Config's next number ends one past the
 * number used. WritePhoto supplies the file the camera returns, so the picture test can check how
 * it is stored. The maintenance tests change the server's devices file or enter wrong passwords
 * and then check what was or was not sent and deleted.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using Xunit;

namespace RalbeTo.Tests
{
    // The menu's own pages and the visit pages (total agreement, pictures, AM remark, non-coverage
    // and visit status, unplanned outlet, maintenance), run from the program's start through the
    // launcher, against the servers' stand-ins. The menu's rows: [0] Unplanned Outlet,
    // [1] Corner Stores (OT001), [2] Lake View Mart (OT002), [3] Hill Top Traders (OT003).
    public class VisitJobTests
    {
        [Fact]
        public void Total_agreement_saves_an_answer_per_question_with_new_ids_marks_the_visit_and_reset_deletes_the_answers()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.MakeCall(1);
            // Question 1 takes item 1 (Yes) and question 2 item 3 (Not Applicable); b2 saves, and
            // the run waits a second before the screen is read.
            run.Do("tap \"Exit\"", "answer Yes", "tap btnTotAgree", "pick 1anslistp 1", "pick 2anslistp 3", "tap b2", "wait 1");

            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            run.AssertPage("CustomerMenu");
            var answers = run.DeviceRows("CallEvaluationAnswers").OrderBy(a => (int)a["_QuestionId"]).ToList();
            // Each question gets its own id, CEU11 and CEU12, in question order.
            Assert.Equal(new[] { "CEU11 Yes", "CEU12 Not Applicable" }, answers.Select(a => a["_CalEvalId"] + " " + a["_Answer"]));
            Assert.All(answers, a => Assert.Equal("GVDU11", (string)a["_VisitDetailNo"]));
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsTotalAgreementDone"]);

            run.Do("answer Ok", "tap btnTotAgree");
            // Reopening shows the saved answers, with question 2 at index 3.
            Assert.Contains("2anslistp Picker items=[Select one,Yes,No,Not Applicable] selected=3", run.App.Screen);
            // b1 with Yes resets: the picker returns to 0 and every answer is marked inactive.
            run.Do("tap b1", "answer Yes");
            Assert.Contains("2anslistp Picker items=[Select one,Yes,No,Not Applicable] selected=0", run.App.Screen);
            Assert.All(run.DeviceRows("CallEvaluationAnswers"), a => Assert.False((bool)a["_Active"]));
        }

        [Fact]
        public void A_photo_is_stored_as_a_640_by_480_jpeg_picture_with_its_category_title_and_description()
        {
            // The categories arrive out of id order; the picker lists them by id.
            using var run = new AppRun(seed: data => data["rows"]["TORVANEX.PictureCategory"] = new JArray(data["rows"]["TORVANEX.PictureCategory"].Reverse()));
            // The photo is written before the app runs so the camera can hand it back.
            WritePhoto(run.CameraImage);
            run.ToMenu();
            // Picker item 2 is category id 2 because the picker lists categories by id.
            run.Do("page 1", "tap btnPictures", "tap btnCam", "wait 1", "pick cbxEdit 2", "type TxEntery Promo stand", "type En_Remark Front window", "tap btnSave");

            Assert.Contains("\"Successfully saved\"", run.App.Screen);
            JObject picture = run.DeviceRows("Pictures").Single();
            Assert.Equal("PICU11", (string)picture["_PictureNo"]);
            Assert.Equal(2, (int)picture["_PicCategoryId"]);
            Assert.Equal("Promo stand", (string)picture["_PictureTitle"]);
            Assert.Equal("Front window", (string)picture["_Remarks"]);
            // The picture is stored as base64 text; decoding it shows the 800×600 PNG came back as
            // a 640×480 JPEG.
            using (SKCodec codec = SKCodec.Create(new MemoryStream(Convert.FromBase64String((string)picture["_Picture"]))))
            {
                Assert.Equal(SKEncodedImageFormat.Jpeg, codec.EncodedFormat);
                Assert.Equal((640, 480), (codec.Info.Width, codec.Info.Height));
            }
            // The first picture used number 1, so the next picture number is 2.
            Assert.Equal(2, (int)run.DeviceRows("Config").Single()["_NextPictureNo"]);
        }

        [Fact]
        public void The_AM_remark_is_saved_with_a_new_id_shown_again_on_reopening_and_a_second_save_updates_it()
        {
            using var run = new AppRun();
            run.ToMenu();
            // save.png stores the remark under a new id.
            run.Do("page 1", "tap btnAMremak", "type AMRemark1 Shelves restocked", "tap \"save.png\"");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            JObject remark = run.DeviceRows("AMRemark").Single();
            Assert.Equal("RMU11", (string)remark["_RemarkId"]);
            Assert.Equal(DateTime.Today, (DateTime)remark["_VisitDate"]);

            run.Do("answer Ok", "page 1", "tap btnAMremak");
            // Reopening the page shows the saved remark.
            Assert.Contains("AMRemark1 Entry text=\"Shelves restocked\"", run.App.Screen);
            run.Do("type AMRemark1 Shelves restocked twice", "tap \"save.png\"");
            Assert.Contains("\"Successfully Updated\"", run.App.Screen);
            remark = run.DeviceRows("AMRemark").Single();
            // The second save keeps the id RMU11 and a single row, changing only the text.
            Assert.Equal("RMU11", (string)remark["_RemarkId"]);
            Assert.Equal("Shelves restocked twice", (string)remark["_Remark"]);
        }

        [Fact]
        public void Non_coverage_stores_todays_group_reason_and_visit_status_stores_an_unproductive_visit_with_the_outlets_reason()
        {
            using var run = new AppRun();
            run.ToMenu();
            // A save without a reason is refused and leaves nothing behind for the next save.
            run.Do("page 1", "tap btnNoncoverage", "tap btnSave");
            Assert.Contains("\"Please select a reason\"", run.App.Screen);
            // Picker item 2 is Public holiday, stored as reason id 2 under group 1.
            run.Do("answer Ok", "pick cmbStatusList 2", "type txtRemark Roads flooded", "tap btnSave");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            JObject status = run.DeviceRows("GroupVisitStatus").Single();
            Assert.Equal("GVU11", (string)status["_VisitId"]);
            Assert.Equal(1, (int)status["_GroupId"]);
            Assert.Equal(2, (int)status["_ReasonId"]);
            Assert.Equal("Roads flooded", (string)status["_Remark"]);
            // Reopened, the page shows today's status and takes no second one.
            run.Do("answer Ok", "page 1", "tap btnNoncoverage");
            Assert.Contains("cmbStatusList Picker items=[Select One,Bad weather,Public holiday] selected=2", run.App.Screen);
            // With today's status stored, Save stays disabled.
            Assert.Contains("btnSave Button text=\"\" disabled", run.App.Screen);

            // Back with Yes returns to the menu; on page 0, Visit Status is tapped on outlet row
            // 2, Lake View Mart (OT002).
            run.Do("back", "answer Yes", "page 0", "tap listViewPOT[2].Visit Status");
            run.AssertPage("cntVisitStatusLP");
            run.Do("pick lstReason1 1", "type txtBxRemark Owner away", "tap btnSave");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            // This save returns to the menu page, not a customer menu.
            run.AssertPage("MenuPage");
            JObject visit = run.DeviceRows("GroupVisitDetail").Single();
            Assert.Equal("GVDU11", (string)visit["_VisitDetailNo"]);
            Assert.Equal("OT002", (string)visit["_OTNo"]);
            Assert.Equal(1, (int)visit["_ReasonId"]);
            Assert.Equal("Owner away", (string)visit["_Remark"]);
            Assert.False((bool)visit["_Productive"]);
            // The stored start and end times of this unproductive visit are the same.
            Assert.Equal((DateTime)visit["_CallStartTime"], (DateTime)visit["_CallEndTime"]);
            // The visit used number 1, so the next visit detail number is 2.
            Assert.Equal(2, (int)run.DeviceRows("Config").Single()["_NextGroupVisitDetaiId"]);
        }

        [Fact]
        public void An_unplanned_outlet_stores_a_visit_with_new_visit_and_outlet_numbers_and_opens_its_customer_menu()
        {
            using var run = new AppRun();
            run.ToMenu();
            // Row 0 is Unplanned Outlet; a name and an address are typed before Next.
            run.Do("row listViewPOT 0", "type txtBxunplannedOutlet Road Kiosk", "type txtBxunplannedOutletAddress 7 Station Road", "tap btnnext");

            run.AssertPage("CustomerMenu");
            // The customer menu opens titled with the new outlet's name.
            Assert.Contains("txtCustomernameTitle Label text=\"Road Kiosk\"", run.App.Screen);
            JObject visit = run.DeviceRows("UnplannedVisitDetail").Single();
            Assert.Equal("UVDU11", (string)visit["_UnplannedVisitDetailNo"]);
            Assert.Equal("UOU11", (string)visit["_UnplannedOTNo"]);
            Assert.Equal("Road Kiosk", (string)visit["_OTName"]);
            Assert.Equal("7 Station Road", (string)visit["_OTAddress"]);
            JObject config = run.DeviceRows("Config").Single();
            // Visit and outlet numbers each used 1, so both counters now stand at 2.
            Assert.Equal(2, (int)config["_NextUnplannedVisitDetaiId"]);
            Assert.Equal(2, (int)config["_NextUnplannedOTNo"]);
        }

        [Fact]
        public void A_save_with_a_required_answer_missing_is_refused_and_stores_nothing()
        {
            using var run = new AppRun();
            WritePhoto(run.CameraImage);
            run.ToMenu();

            // A category and remark are given but no title.
            run.Do("page 1", "tap btnPictures", "tap btnCam", "wait 1", "pick cbxEdit 1", "type En_Remark Front window", "tap btnSave");
            Assert.Contains("\"Please enter title\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("Pictures"));
            run.Do("answer Ok", "back", "answer Yes");

            // Each refused page is left with back and Yes before the next page is tried.
            run.Do("tap btnNoncoverage", "tap btnSave");
            Assert.Contains("\"Please select a reason\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("GroupVisitStatus"));
            run.Do("answer Ok", "back", "answer Yes");

            run.Do("page 0", "tap listViewPOT[2].Visit Status", "tap btnSave");
            Assert.Contains("\"Please select a reason\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("GroupVisitDetail"));
            run.Do("answer Ok", "back", "answer Yes");

            // Next asks for the name first, and only then for the address.
            run.Do("row listViewPOT 0", "tap btnnext");
            Assert.Contains("\"Please Enter Outlet Name\"", run.App.Screen);
            run.Do("answer OK", "type txtBxunplannedOutlet Road Kiosk", "tap btnnext");
            Assert.Contains("\"Please Enter Outlet Address\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("UnplannedVisitDetail"));
            run.Do("answer OK", "back", "answer Yes");

            run.MakeCall(1);
            // Only question 1 is answered before b2, so the page stays open and nothing is stored.
            run.Do("tap \"Exit\"", "answer Yes", "tap btnTotAgree", "pick 1anslistp 1", "tap b2");
            Assert.Contains("\"Evaluation not completed\"", run.App.Screen);
            run.AssertPage("cntTotalAgreement");
            Assert.Empty(run.DeviceRows("CallEvaluationAnswers"));
        }

        [Fact]
        public void After_a_failed_first_sync_maintenance_mails_the_bug_report_and_exit_ends_the_app()
        {
            using var run = new AppRun();
            // The device's sync address leads to no sync service, so the first-time sync fails.
            JObject devices = JObject.Parse(File.ReadAllText(run.Server.DevicesFile));
            // The sync address is set under this device's entry in the devices file before the app
            // reaches its first sync.
            devices["358240051111110"]["SyncURL"] = "@self/no-sync-service";
            File.WriteAllText(run.Server.DevicesFile, devices.ToString());
            // The first-sync prompt may take a while, so the run waits up to 20 seconds for it.
            run.WaitFor("Perform first time Synchronization", 20);
            run.Do("answer Ok", "tap btnRegister", "wait 2", "tap btnSync");
            run.WaitFor("Synchronization Failed");
            run.Do("answer Ok");
            // After the failed sync the app shows the maintenance page.
            run.AssertPage("cntMaintenance");

            run.Do("tap btnSendReport");
            run.WaitFor("Report has been sent successfully");
            // The sent report is the single .eml file in the server's mail folder; its subject
            // names the device and it carries BuggerChecker.txt.
            string mail = File.ReadAllText(Directory.GetFiles(run.Server.MailFolder, "*.eml").Single());
            Assert.Contains("ZENVARO Bug Report : 358240051111110", mail);
            Assert.Contains("helpdesk@support.example", mail);
            Assert.Contains("name=BuggerChecker.txt", mail);

            run.Do("tap btnExit", "answer Yes");
            // Exit with Yes ends the app itself.
            Assert.True(run.App.Ended);
        }

        [Fact]
        public void Maintenance_from_the_menu_refuses_a_wrong_password_for_sending_or_deleting_the_database()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.Do("page 1", "tap btnMaintenance");
            run.AssertPage("cntMaintenance");

            // The password is made of the byte values of letters and digits: ten zeros never match.
            run.Do("tap btnSendDatabase", "type EnteredNamedb 0000000000", "tap \"OK\"#2");
            Assert.Contains("\"Invalid Password\"", run.App.Screen);
            // Deleting the database asks for the same kind of password and refuses it too.
            run.Do("answer OK", "tap btnDeleteDB", "answer Yes", "type EnteredName 0000000000", "tap \"OK\"");
            Assert.Contains("\"Invalid Password\"", run.App.Screen);

            // No mail was sent: the mail folder is missing or holds no .eml file.
            Assert.False(Directory.Exists(run.Server.MailFolder) && Directory.GetFiles(run.Server.MailFolder, "*.eml").Any());
            // Config.txt and the Settings row remain, so the database was not deleted.
            Assert.True(File.Exists(Path.Combine(run.Tmedb, "Config.txt")));
            Assert.Single(run.DeviceRows("Settings"));
        }

        /// <summary>An 800×600 PNG for the camera to hand back.</summary>
        static void WritePhoto(string path)
        {
            // At 800×600 the source differs from the stored 640×480, so the picture test can see
            // the resize; the bitmap is filled with one colour and written as PNG.
            using var bitmap = new SKBitmap(800, 600);
            using (var canvas = new SKCanvas(bitmap))
                canvas.Clear(SKColors.SteelBlue);
            using SKData png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            File.WriteAllBytes(path, png.ToArray());
        }
    }
}
