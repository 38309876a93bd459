/*
 * Drives the app through AppRun from a call already started at Corner Stores, then checks both the
 * screen text and the rows the device store holds afterwards. Each test begins with
 * CallAtCornerStores, so every job runs inside one call whose GroupVisitDetail row carries the
 * visit detail number GVDU11. Steps go to run.Do as scripted strings (tap, type, pick, check,
 * answer, page) and run in the order given. Assertions read run.App.Screen as a text dump, so they
 * match exact control names, picker items and dialog texts. Stored rows come back from
 * run.DeviceRows by table name and are compared as joined strings of their underscore-prefixed
 * fields.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RalbeTo.Tests
{
    // Stock check with credit evaluation (cntStockcheck) and Impact the Shopper with investments
    // (tbImpactShoper), opened from the customer menu of Corner Stores (OT001, menu row 1) once a
    // call has started; run from the program's start through the launcher, against the servers'
    // stand-ins. Current sales of OT001 come from seed/sync-data.stock.json.
    public class StockImpactJobTests
    {
        /// <summary>From the menu: a call at Corner Stores, back on its customer menu.</summary>
        static AppRun CallAtCornerStores()
        {
            var run = new AppRun();
            run.ToMenu();
            run.MakeCall(1);
            // The call page is left through Exit with Yes to its confirmation; AssertPage then
            // fails here, not in a later step, if the customer menu did not open.
            run.Do("tap \"Exit\"", "answer Yes");
            run.AssertPage("CustomerMenu");
            return run;
        }

        [Fact]
        public void Stock_check_saves_the_entered_quantities_and_credit_evaluation_saves_potentials_against_the_current_sale()
        {
            // The run is disposed when the test ends, and each test builds its own run through
            // CallAtCornerStores.
            using var run = CallAtCornerStores();
            // Item 0 gets 12 and item 2 gets 0, while item 1 stays blank; a typed 0 still counts
            // as a given quantity, so two rows reach the summary.
            run.Do("tap btnStockCheck", "type cmbItems[0].txtqty 12", "type cmbItems[2].txtqty 0", "tap btnadd", "tap btnok");
            // Only the items given a quantity make the summary.
            Assert.Contains("cmbItemsummary ListView rows=2", run.App.Screen);
            // Summary rows read item code then quantity; IT003 is the item at index 2 and keeps
            // its 0.
            Assert.Contains("[0] IT001 | 12", run.App.Screen);
            Assert.Contains("[1] IT003 | 0", run.App.Screen);

            run.Do("tap btnforward");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            // Rows are sorted by item id so the check does not rest on store order; ids 1 and 3
            // line up with IT001 and IT003 in the summary above.
            var stock = run.DeviceRows("StockCheck").OrderBy(r => (int)r["_ItemMasterId"]).ToList();
            Assert.Equal(new[] { "1:12", "3:0" }, stock.Select(r => r["_ItemMasterId"] + ":" + r["_Qty"]));
            // Every stock row carries the outlet OT001 and the call's visit detail number, joined
            // with a space.
            Assert.All(stock, r => Assert.Equal("OT001 GVDU11", r["_CustomerId"] + " " + r["_VisitDetailNo"]));
            // Saving stock sets the stock-check flag on the call's single GroupVisitDetail row.
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsStockCheckDone"]);

            run.Do("answer Ok");
            // Dismissing the success dialog moves straight on to the credit evaluation child.
            Assert.Contains("-- child 0 cntCreditEval", run.App.Screen);
            // Columns are item, current quantity and potential: IT001 shows 24.5 from the seeded
            // current sales and a potential of 0 until one is typed.
            Assert.Contains("[0] IT001 | 24.5 | 0", run.App.Screen);
            run.Do("type cmbCreditEval[0].txtpotencial 30", "tap btnaddCrediEval", "tap btnokCrediEval");
            Assert.Contains("cmbCreditEvalSummary ListView rows=1", run.App.Screen);
            Assert.Contains("[0] IT001 | 24.5 | 30", run.App.Screen);

            run.Do("tap btnforwardCreditSummary");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            run.AssertPage("CustomerMenu");
            JObject credit = run.DeviceRows("CreditEvaluation").Single();
            // Fields are joined in a fixed order, so the expected string reads outlet, item id,
            // current quantity 24.5, potential 30, visit detail number.
            Assert.Equal("OT001 1 24.5 30 GVDU11", string.Join(" ", new[] { "_OTNo", "_ItemMasterId", "_CurrentQty", "_PotentialQty", "_VisitDetailNo" }.Select(f => credit[f])));
            // The credit evaluation flag is set on the same GroupVisitDetail row as the stock
            // flag.
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsCreditEvalDone"]);
        }

        [Fact]
        public void Stock_check_refuses_an_empty_count_asks_before_skipping_changed_stock_and_back_restarts_it_until_stock_is_saved()
        {
            using var run = CallAtCornerStores();
            // "12a" holds a letter, so this entry is not all digits.
            run.Do("tap btnStockCheck", "type cmbItems[0].txtqty 12a", "tap btnadd");
            // A quantity that is not all digits is cleared, so nothing is counted.
            Assert.Contains("cmbItems[0].txtqty Entry text=\"\"", run.App.Screen);
            // With no item counted, Add reports that no item is available and OK stays disabled.
            Assert.Contains("\"No Item Available\"", run.App.Screen);
            Assert.Contains("btnok Button text=\"\" disabled", run.App.Screen);

            // Item 1 gets 7 but Next is tapped without Add; the confirmation text is matched
            // verbatim, trailing space included.
            run.Do("answer Ok", "type cmbItems[1].txtqty 7", "tap btnnext");
            Assert.Contains("\"The changes of previous visit will be cleared, Do you want to continue..? \"", run.App.Screen);
            // No keeps the stock entry child on screen with nothing skipped.
            run.Do("answer No");
            Assert.Contains("-- child 0 cntStockentry", run.App.Screen);
            // Yes skips to credit evaluation without saving any stock.
            run.Do("tap btnnext", "answer Yes");
            Assert.Contains("-- child 0 cntCreditEval", run.App.Screen);

            // Back with no stock saved opens the stock check afresh.
            run.Do("tap btnprev");
            Assert.Contains("-- child 0 cntStockentry", run.App.Screen);
            // Item 1's entry is blank again and no StockCheck row exists, so the skipped count was
            // dropped.
            Assert.Contains("cmbItems[1].txtqty Entry text=\"\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("StockCheck"));

            // This time the count is added, confirmed and forwarded; after the success dialog,
            // Back from credit evaluation leaves for the customer menu because stock is now saved.
            run.Do("type cmbItems[1].txtqty 7", "tap btnadd", "tap btnok", "tap btnforward", "answer Ok", "tap btnprev");
            run.AssertPage("CustomerMenu");
            // One row holds quantity 7; _Qty is read as a double.
            Assert.Equal(7, (double)run.DeviceRows("StockCheck").Single()["_Qty"]);
            // Going back from credit evaluation stores no CreditEvaluation row.
            Assert.Empty(run.DeviceRows("CreditEvaluation"));
        }

        [Fact]
        public void Impact_the_Shopper_saves_each_answer_with_the_remark_under_new_ids_and_investments_with_their_supplier()
        {
            using var run = CallAtCornerStores();
            // Investments first, with nothing else saved in the call: Shelf rental available, a new
            // Cooler from the second supplier.
            run.Do("tap btnShopper", "page 2", "check lstinvestments[0].\"Switch\" on", "check lstinvestments[1].\"Switch\"#2 on", "tap btnadd", "tap btnok");
            // OK on the investments list opens the investment summary child.
            Assert.Contains("-- child 0 tbInvestmentsummary", run.App.Screen);
            // An investment only available needs no supplier: its picker is hidden.
            Assert.Contains("InvSupSummary[0].\"Picker\" Picker items=[Select One,Main Supplier,Second Supplier] selected=0 hidden", run.App.Screen);
            // The second investment's supplier picker is set to item 2, Second Supplier, before
            // Save returns to the customer menu.
            run.Do("pick InvSupSummary[1].\"Picker\" 2", "tap btnSave");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            run.AssertPage("CustomerMenu");
            var investments = run.DeviceRows("OutletwiseInvestmentTypes").OrderBy(i => (int)i["_InvestmentTypeId"]).ToList();
            // Each string reads id, type id, Other1, Other2, remark, supplier id and in-progress
            // flag, with "-" for null: type 1 stores "ava", supplier 0, not in progress; type 2
            // stores "yes" in Other2, supplier 2, in progress. The ids follow prefix, user U1 and
            // next number 1 then 2.
            Assert.Equal(new[] { "INVU11 1 ava - - 0 False", "INVU12 2 - yes - 2 True" },
                investments.Select(i => string.Join(" ", i["_InvestmentId"], i["_InvestmentTypeId"], (string)i["_Other1"] ?? "-", (string)i["_Other2"] ?? "-", (string)i["_Remark"] ?? "-", i["_SupplierId"], i["_InProgress"])));
            // Both investments carry the outlet and the call's visit detail number.
            Assert.All(investments, i => Assert.Equal("OT001 GVDU11", i["_OTNo"] + " " + i["_VisitDetailNo"]));

            // Question 1 takes picker item 1; after imgEval, container rows 1 and 3 are switched
            // on, and the remark is typed before CCSave.
            run.Do("answer Ok", "tap btnShopper", "pick 1anslistp 1", "tap imgEval", "check lstStickContainers[1].\"Switch\" on", "check lstStickContainers[3].\"Switch\" on",
                "type txtBxRemark Needs stock", "tap CCSave");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            var answers = run.DeviceRows("POSStatusAnswers").OrderBy(a => (int)a["_QuestionId"]).ToList();
            // Question 2's answer is the two switched containers joined by a comma and space; each
            // answer gets its own POS id.
            Assert.Equal(new[] { "POSU11 1 Yes", "POSU12 2 Needed DH, Needed BL" }, answers.Select(a => a["_POSId"] + " " + a["_QuestionId"] + " " + a["_Answer"]));
            // The single remark is copied onto every answer.
            Assert.All(answers, a => Assert.Equal("OT001 Needs stock GVDU11", a["_CustomerId"] + " " + a["_Remark"] + " " + a["_VisitDetailNo"]));
            // Saving the answers sets the impact flag on the call's GroupVisitDetail row.
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsImpactDone"]);
            // Two answers used numbers 1 and 2, so the next POS number is 3.
            Assert.Equal(3, (int)run.DeviceRows("Config").Single()["_NextPOSId"]);
        }

        [Fact]
        public void Impact_the_Shopper_refuses_an_unanswered_question_an_invalid_investment_combination_and_a_new_investment_without_supplier()
        {
            using var run = CallAtCornerStores();
            // Only question 1 is answered before CCSave, so the save is refused and no answer is
            // stored.
            run.Do("tap btnShopper", "pick 1anslistp 1", "tap imgEval", "tap CCSave");
            Assert.Contains("\"Evaluation not completed\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("POSStatusAnswers"));

            // Available with New is no valid combination: the row's switches are cleared.
            run.Do("answer Ok", "tap \"arrowR.png\"", "check lstinvestments[1].\"Switch\" on", "check lstinvestments[1].\"Switch\"#2 on", "tap btnadd");
            Assert.Contains("\"Please select Valid combinations\"", run.App.Screen);
            Assert.Contains("lstinvestments[1].\"Switch\" Switch off", run.App.Screen);
            Assert.Contains("lstinvestments[1].\"Switch\"#2 Switch off", run.App.Screen);
            // With the row's switches cleared nothing is selected, so OK stays disabled.
            Assert.Contains("btnok Button text=\"\" disabled", run.App.Screen);

            // Row 1 with only the second switch on is accepted; Save without a supplier picked is
            // refused and leaves the summary open.
            run.Do("answer Ok", "check lstinvestments[1].\"Switch\"#2 on", "tap btnadd", "tap btnok", "tap btnSave");
            Assert.Contains("\"Please Select Supplier\"", run.App.Screen);
            Assert.Contains("-- child 0 tbInvestmentsummary", run.App.Screen);
            // The refused save stores no investment.
            Assert.Empty(run.DeviceRows("OutletwiseInvestmentTypes"));
        }

        [Fact]
        public void Delete_reset_and_back_on_Impact_the_Shopper_clear_todays_answers_and_open_the_page_afresh_or_leave_it()
        {
            using var run = CallAtCornerStores();
            // Question 1 takes picker item 2 and container row 0 is switched on, so saving stores
            // two active answers.
            run.Do("tap btnShopper", "pick 1anslistp 2", "tap imgEval", "check lstStickContainers[0].\"Switch\" on", "tap CCSave", "answer Ok");
            Assert.Equal(2, run.DeviceRows("POSStatusAnswers").Count(a => (bool)a["_Active"]));

            // The delete control asks for confirmation before anything changes.
            run.Do("tap ImpShprDlt");
            Assert.Contains("\"Do you want to Delete the selected Impact Shopper?\"", run.App.Screen);
            run.Do("answer OK");
            // After OK the page is shown again as a modal, with question 1 back at Select One.
            Assert.Contains("== page tbImpactShoper \"\" modal", run.App.Screen);
            Assert.Contains("1anslistp Picker items=[Select One,Yes,No,Material Needed,Placement Needs Improvement] selected=0", run.App.Screen);
            Assert.All(run.DeviceRows("POSStatusAnswers"), a => Assert.False((bool)a["_Active"]));

            // Saved again (the day's rows are updated), then reset.
            run.Do("pick 1anslistp 1", "tap imgEval", "check lstStickContainers[0].\"Switch\" on", "tap CCSave");
            // Saving again the same day reports an update, and two answers are active again.
            Assert.Contains("\"Successfully Updated\"", run.App.Screen);
            Assert.Equal(2, run.DeviceRows("POSStatusAnswers").Count(a => (bool)a["_Active"]));
            // arrowL steps back from the containers; Reset with Yes clears the answers.
            run.Do("answer Ok", "tap \"arrowL.png\"", "tap \"Reset\"", "answer Yes");
            // After reset the questions child shows and no modal page is left open.
            Assert.Contains("-- child 0 tbShoperQuestion", run.App.Screen);
            Assert.DoesNotContain(" modal", run.App.Screen);
            Assert.All(run.DeviceRows("POSStatusAnswers"), a => Assert.False((bool)a["_Active"]));

            // The hardware back warns that data will be lost; OK reopens the page as a modal, and
            // its Back with Yes leaves for the customer menu.
            run.Do("back");
            Assert.Contains("\"Data will be lost enter OK to Continue\"", run.App.Screen);
            run.Do("answer OK");
            Assert.Contains("== page tbImpactShoper \"\" modal", run.App.Screen);
            run.Do("tap \"Back\"", "answer Yes");
            run.AssertPage("CustomerMenu");
        }
    }
}
