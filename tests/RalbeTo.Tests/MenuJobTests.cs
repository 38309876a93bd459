/*
 * Runs the menu and visit jobs from a fresh start: each test builds its own AppRun, optionally
 * seeding the sync server's data first, reaches the menu with ToMenu, and then drives the screen
 * with text commands. Results are checked three ways: in the printed screen, in the device's
 * stored rows (field names with a leading underscore) and in the server's rows (plain property
 * names). The helpers at the end read list names off the screen, poll the server for a synced
 * visit, list soft-deleted remarks and close a call with one fixed command sequence.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RalbeTo.Tests
{
    // The menu and the visit jobs (planned outlets, customer menu, plan, opening and closing a call,
    // ideas), run from the program's start through the launcher, against the servers' stand-ins.
    // The menu's rows: [0] Unplanned Outlet, [1] Corner Stores (OT001), [2] Lake View Mart (OT002,
    // with the summary rows of seed/sync-data.menu.json), [3] Hill Top Traders (OT003).
    public class MenuJobTests
    {
        [Fact]
        public void The_menu_lists_todays_planned_outlets_in_plan_order_and_the_sub_route_picker_filters_them()
        {
            using var run = new AppRun();
            run.ToMenu();
            // Row 0 is the Unplanned Outlet entry, and the planned outlets follow in plan order.
            Assert.Equal(new[] { "Unplanned Outlet", "Corner Stores", "Lake View Mart", "Hill Top Traders" }, Rows(run, "listViewPOT"));

            run.Do("pick cmbpotrouts 2");
            // Sub-route 2 keeps only Hill Top Traders beside Unplanned Outlet, while picker index
            // 0 restores all four rows and acts as no filter.
            Assert.Equal(new[] { "Unplanned Outlet", "Hill Top Traders" }, Rows(run, "listViewPOT"));
            run.Do("pick cmbpotrouts 0");
            Assert.Equal(4, Rows(run, "listViewPOT").Length);
            // A row of the filtered list opens its own outlet.
            run.Do("pick cmbpotrouts 1", "row listViewPOT 2");
            run.AssertPage("CustomerMenu");
            Assert.Contains("txtCustomernameTitle Label text=\"Lake View Mart\"", run.App.Screen);
        }

        [Fact]
        public void Choosing_a_planned_outlet_fills_its_details_into_the_customer_menu()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.Do("row listViewPOT 1");

            run.AssertPage("CustomerMenu");
            Assert.Contains("txtCustomernameTitle Label text=\"Corner Stores\"", run.App.Screen);
            // Owner: the title of CCTitle 1, a dot, the first name.
            Assert.Contains("txtCustomerOwnernameTitle Label text=\"Mr.Anne\"", run.App.Screen);
        }

        [Fact]
        public void An_outlet_with_a_non_visit_reason_today_is_refused()
        {
            // The seeded server visit is for OT003 (menu row 3), dated today, with a ReasonId and
            // Productive false; ToMenu's syncs carry it to the device before the row is tapped.
            using var run = new AppRun(seed: data => data["rows"]["TORVANEX.GroupVisitDetail"] = new JArray(new JObject
            {
                ["values"] = new JObject
                {
                    ["VisitDetailNo"] = "GVDU1NV", ["OTNo"] = "OT003", ["VisitDate"] = "@today", ["UserId"] = "U1", ["ZENVAROAccId"] = 12,
                    ["ReasonId"] = 1, ["Productive"] = false, ["CallStartTime"] = "@today", ["CallEndTime"] = "@today", ["Active"] = true, ["Syncable"] = true,
                },
            }));
            run.ToMenu();
            run.Do("row listViewPOT 3");

            Assert.Contains("\"You have given a reason\"", run.App.Screen);
            run.Do("answer Ok");
            // After the refusal is acknowledged the app stays on the menu and never opens the
            // customer menu.
            run.AssertPage("MenuPage");
        }

        [Fact]
        public void Plan_lists_the_route_plan_and_goes_back_to_the_customer_menu()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.Do("row listViewPOT 2", "tap btnPlanning");

            run.AssertPage("cntPlanning");
            // The planning list holds only the three route outlets; Unplanned Outlet is not part
            // of the plan.
            Assert.Equal(new[] { "Corner Stores", "Lake View Mart", "Hill Top Traders" }, Rows(run, "listViewPOT"));
            // Back on the planning page asks first; Yes returns to the customer menu of the outlet
            // it came from.
            run.Do("back", "answer Yes");
            run.AssertPage("CustomerMenu");
            Assert.Contains("txtCustomernameTitle Label text=\"Lake View Mart\"", run.App.Screen);
        }

        [Fact]
        public void Opening_a_call_stores_the_visit_and_shows_the_outlets_summary_pages()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.Do("row listViewPOT 2", "tap btnOpening");
            Assert.Contains("\"Do you want to make a call?\"", run.App.Screen);
            run.Do("answer Ok");

            run.AssertPage("cntOpenning");
            JObject visit = run.DeviceRows("GroupVisitDetail").Single();
            // On a fresh device the first call is GVDU11 and Config's _NextGroupVisitDetaiId goes
            // to 2, so the counter holds the number the next call will use.
            Assert.Equal("GVDU11", (string)visit["_VisitDetailNo"]);
            Assert.Equal("OT002", (string)visit["_OTNo"]);
            // The start time only has to fall within two minutes of now, which allows for the
            // run's own duration; the end stays null while the call is open.
            Assert.True(DateTime.Now - (DateTime)visit["_CallStartTime"] < TimeSpan.FromMinutes(2));
            Assert.Equal(JTokenType.Null, visit["_CallEndTime"].Type);
            Assert.Equal(2, (int)run.DeviceRows("Config").Single()["_NextGroupVisitDetaiId"]);

            string screen = run.App.Screen;
            // The page command indexes into this list, so page 1 is cntGridInvoice, page 2
            // cntLoyalty, page 3 cntRemark, page 4 cntLoySummary and page 5 cntLastInvoice.
            Assert.Contains("of [ContentPage,cntGridInvoice,cntLoyalty,cntRemark,cntLoySummary,cntLastInvoice]", screen);
            // A row shows the item and last month's sale only.
            Assert.Matches(@"\[1\] Biscuits 80g \| 80\r?\n", screen);
            Assert.Contains("lbltotal Label text=\"200.50\"", screen);
            screen = run.Do("page 1");
            Assert.Contains("lblcrdlimit Label text=\"5,000.00\"", screen);
            Assert.Contains("lblcrdusage Label text=\"6,200.50\"", screen);
            // Only unsettled invoices with a balance: INV-2003 is settled.
            Assert.Contains("gridinvoices ListView rows=2", screen);
            screen = run.Do("page 2");
            Assert.Contains("[0] Gold Shelf | Tea | 100 | 120 | 1500 | 0", screen);
            Assert.Contains("[1] Gold Shelf | Biscuits | 50 | 40 | 500 | 10", screen);
            screen = run.Do("page 3");
            Assert.Contains("| Wants a second cooler", screen);
            Assert.Contains("| Asked for a promotion", screen);
            screen = run.Do("page 4");
            Assert.Contains("[0] Gold Shelf | Tea | 90 | 95", screen);
            Assert.Contains("lblinctotal Label text=\"2,700.00\"", screen);
            screen = run.Do("page 5");
            Assert.Contains("| Biscuits 80g | 15 | 1300.5", screen);

            // The hardware back asks first, then leaves for the customer menu as Exit does.
            run.Do("back");
            Assert.Contains("\"Are you sure you want to Close?\"", run.App.Screen);
            run.Do("answer Yes");
            run.AssertPage("CustomerMenu");
        }

        [Fact]
        public void Deleting_one_remark_then_all_remarks_marks_them_deleted()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.MakeCall(2);
            run.Do("page 3", "tap businessRemarkListgrid[0].\"deleteBlack.png\"", "answer Yes");

            // Deleting one of Lake View Mart's two remarks leaves one row in the grid, but the
            // device keeps the deleted row with _Deleted set.
            Assert.Contains("businessRemarkListgrid FlexGrid rows=1", run.App.Screen);
            Assert.Equal(new[] { "BDU1OLD1" }, DeletedRemarks(run));
            // Save with Yes flags the remaining remark too and leaves the remark page.
            run.Do("tap \"save.png\"", "answer Yes");
            Assert.DoesNotContain("cntRemark", run.App.Screen);
            Assert.Equal(new[] { "BDU1OLD1", "BDU1OLD2" }, DeletedRemarks(run));
        }

        [Fact]
        public void A_new_call_skips_a_visit_number_already_used_and_reopening_todays_call_stores_no_other()
        {
            // A call already made on Corner Stores today under the number the counter gives next.
            using var run = new AppRun(seed: data => data["rows"]["TORVANEX.GroupVisitDetail"] = new JArray(new JObject
            {
                ["values"] = new JObject
                {
                    ["VisitDetailNo"] = "GVDU11", ["OTNo"] = "OT001", ["VisitDate"] = "@today", ["UserId"] = "U1", ["ZENVAROAccId"] = 12,
                    ["Productive"] = false, ["CallStartTime"] = "@today", ["Active"] = true, ["Syncable"] = true,
                },
            }));
            run.ToMenu();
            // Trace: the counter gives 1, but GVDU11 already arrived from the server, so this call
            // skips to GVDU12; the next call takes GVDU13 and the counter ends at 4.
            run.MakeCall(2);
            ExitAndClose(run);
            run.MakeCall(3);
            ExitAndClose(run);
            // Reopening today's call on Lake View Mart goes straight to the summary pages with no
            // make-a-call question and adds no visit row.
            run.Do("row listViewPOT 2", "tap btnOpening");
            run.AssertPage("cntOpenning");

            Assert.Equal(new[] { "GVDU11", "GVDU12", "GVDU13" }, run.DeviceRows("GroupVisitDetail").Select(r => (string)r["_VisitDetailNo"]).OrderBy(n => n));
            Assert.Equal(4, (int)run.DeviceRows("Config").Single()["_NextGroupVisitDetaiId"]);
        }

        [Fact]
        public void Closing_a_call_lists_the_incomplete_steps_stores_the_end_and_the_background_sync_sends_the_visit()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.MakeCall(2);
            // Exit with Yes returns to the customer menu, and back from there starts closing the
            // call, which lists the steps not yet done.
            run.Do("tap \"Exit\"", "answer Yes", "back");

            Assert.Contains("You have not completed following steps: \\n Stock Check, \\n Credit Evaluation, \\n Idea, \\n Total Agreement,\\n Impact,\\n Evaluation,\\n Competitive Analysis,\\n Business Development", run.App.Screen);
            run.Do("answer Yes");
            run.AssertPage("MenuPage");
            JObject visit = run.DeviceRows("GroupVisitDetail").Single();
            Assert.True(DateTime.Now - (DateTime)visit["_CallEndTime"] < TimeSpan.FromMinutes(2));
            // The end coordinates are compared to three decimal places.
            Assert.Equal(6.9271, (double)visit["_EndGPSLat"], 3);
            Assert.Equal(79.8612, (double)visit["_EndGPSLong"], 3);
            // The first call after the initial sync is followed by a sync.
            JObject sent = WaitForServerVisit(run, "GVDU11", 20);
            // The server row uses property names without the leading underscore, so CallEndTime
            // here is the same field as the device's _CallEndTime.
            Assert.NotEqual(JTokenType.Null, sent["CallEndTime"].Type);
        }

        [Fact]
        public void The_background_sync_follows_the_first_call_after_the_initial_sync_then_every_second_call()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.MakeCall(1);
            ExitAndClose(run);
            // Call one follows the initial sync and is sent at once.
            Assert.NotNull(WaitForServerVisit(run, "GVDU11", 20));

            run.MakeCall(2);
            ExitAndClose(run);
            // Call two starts no sync, so GVDU12 must still be absent after about three seconds of
            // running.
            Assert.Null(WaitForServerVisit(run, "GVDU12", 3));

            run.MakeCall(3);
            ExitAndClose(run);
            Assert.NotNull(WaitForServerVisit(run, "GVDU13", 20));
            // Call three's sync also carries the unsent GVDU12, so a single read with no wait must
            // find it.
            Assert.NotNull(WaitForServerVisit(run, "GVDU12", 0));
        }

        [Fact]
        public void Ideas_stores_the_start_opens_the_drive_app_through_the_store_and_stores_the_end_on_return()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.MakeCall(2);
            // Choosing GoogleDrive stores the idea start against the open visit before anything
            // else opens; the end stays null until the app comes back.
            run.Do("tap \"Exit\"", "answer Yes", "tap btnIdeas", "answer GoogleDrive");

            JObject idea = run.DeviceRows("IdeaDateTime").Single();
            Assert.Equal("GVDU11", (string)idea["_VisitDetailNo"]);
            Assert.Equal(JTokenType.Null, idea["_EndDateTime"].Type);
            string output = run.Do("answer yes");
            // Answering yes sends the user to the store page of the drive app.
            Assert.Contains("[opened https://play.google.com/store/apps/details?id=com.google.android.apps.docs in another app", output);
            run.AssertPage("CustomerMenu");

            idea = run.DeviceRows("IdeaDateTime").Single();
            Assert.True((DateTime)idea["_EndDateTime"] >= (DateTime)idea["_StartDateTime"]);
            // On return the end time is filled in, and the visit is marked as having its idea
            // done.
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsIdeaDone"]);
        }

        [Fact]
        public void Ideas_without_a_call_today_asks_for_a_call_first()
        {
            using var run = new AppRun();
            run.ToMenu();
            run.Do("row listViewPOT 2", "tap btnIdeas");

            Assert.Contains("\"You have to make a call first\"", run.App.Screen);
            run.Do("answer Ok");
            run.AssertPage("CustomerMenu");
            // No IdeaDateTime row is written when there is no call today to attach it to.
            Assert.Empty(run.DeviceRows("IdeaDateTime"));
        }

        /// <summary>Leaves the summary pages and closes the call (the steps prompt answered Yes); ends on the menu.</summary>
        static void ExitAndClose(AppRun run)
        {
            // Exit with Yes leaves the summary pages, back starts closing the call, and Yes
            // accepts the incomplete-steps prompt.
            run.Do("tap \"Exit\"", "answer Yes", "back", "answer Yes");
            run.AssertPage("MenuPage");
        }

        /// <summary>The visit on the sync server, waiting up to <paramref name="seconds"/> for it; null if it never came.</summary>
        static JObject WaitForServerVisit(AppRun run, string visitDetailNo, int seconds)
        {
            // Each wait 1 lets the app run a second, so its background sync can proceed. The loop
            // reads the server once more after the last wait: seconds 0 gives one read, and
            // seconds 3 gives four reads with three waits.
            for (int i = 0; ; i++)
            {
                JObject visit = run.ServerRows("GroupVisitDetail").FirstOrDefault(v => (string)v["VisitDetailNo"] == visitDetailNo);
                if (visit != null || i >= seconds)
                    return visit;
                run.Do("wait 1");
            }
        }

        static string[] DeletedRemarks(AppRun run)
        {
            // Removed remarks stay in the device table with _Deleted true; the ids are sorted so
            // the comparison does not depend on stored order.
            return run.DeviceRows("BusinessDevelopment").Where(r => (bool)r["_Deleted"]).Select(r => (string)r["_BusinessDevId"]).OrderBy(n => n).ToArray();
        }

        /// <summary>The names shown by the rows of a list (its lbl1 labels), in order.</summary>
        static string[] Rows(AppRun run, string list)
        {
            // Multiline anchors match each screen line that starts with at least two spaces
            // followed by the list name, a row index and .lbl1; the optional \r accepts CRLF
            // screens, and the greedy group runs to the last quote on the line.
            return Regex.Matches(run.App.Screen, "^  +" + Regex.Escape(list) + @"\[\d+\]\.lbl1 Label text=""(.*)""\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
