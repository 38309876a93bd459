/*
 * Drives the evaluation page's three tabs through the launcher and checks the database files the
 * device writes. Each test builds a fresh run with OpenEvaluation, optionally editing the sync
 * server's seed first, then sends screen commands and inspects both the printed screen and the
 * stored rows. Picker choices are list indexes: in the survey pickers, 1 is Good, 2 is Average and
 * 4 is Not Applicable, with 0 being "Select One". A refusal shows an alert that must be dismissed
 * with "answer Ok" before the next command, and no row is written.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RalbeTo.Tests
{
    // The evaluation page (survey, competitive analysis, business development), opened from the
    // customer menu of Corner Stores (OT001, menu row [1]) once a call has started, run from the
    // program's start through the launcher, against the servers' stand-ins. Brands are the seed's
    // budget groups [1] Tea and [2] Biscuits; the activities [0] New display and [1] Promotion.
    public class EvaluationJobTests
    {
        [Fact]
        public void The_survey_saves_an_answer_per_question_with_new_ids_marks_the_visit_and_moves_on_to_competitive_analysis()
        {
            using var run = OpenEvaluation();
            // Both survey questions get an answer (Good and Not Applicable), since leaving either
            // unanswered is refused.
            run.Do("pick 1anslistp 1", "pick 2anslistp 4", "tap evlBtn");

            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            // After the save, the screen expects child 1 (the competitive tab) to be shown.
            Assert.Contains("-- child 1 tbCompete", run.App.Screen);
            // Rows are sorted by question so the comparison does not depend on the order they were
            // stored in.
            var answers = run.DeviceRows("SurveyMenuAnswers").OrderBy(a => (int)a["_QuestionId"]).ToList();
            // The answers expect ids SMU11 and SMU12, one per question.
            Assert.Equal(new[] { "SMU11 Good", "SMU12 Not Applicable" }, answers.Select(a => a["_SurveyMenuId"] + " " + a["_Answer"]));
            Assert.All(answers, a => Assert.Equal("GVDU11", (string)a["_VisitDetailNo"]));
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsEvaluationDone"]);
            // After two answers the config's next survey id is expected to be 3.
            Assert.Equal(3, (int)run.DeviceRows("Config").Single()["_NextSurveyMenuId"]);
        }

        [Fact]
        public void Competitive_analysis_saves_the_prices_and_activity_per_brand_marks_the_visit_and_moves_on_to_business_development()
        {
            using var run = OpenEvaluation();
            // Brand 1 gets both prices and the activity tick; brand 2 gets only a wholesale price.
            run.Do("page 1", "type 1retailbx 120.50", "type 1wsbx 110", "check 1chkbx on", "type 2wsbx 80", "tap CAbtn");

            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            Assert.Contains("-- child 2 tbIdeas", run.App.Screen);
            var prices = run.DeviceRows("CompetitiveAnalysis").OrderBy(c => (int)c["_BrandId"]);
            // "120.50" is expected back as 120.5, and brand 2's untyped retail price as 0, with
            // its activity False.
            Assert.Equal(new[] { "1 120.5 110 True OT001", "2 0 80 False OT001" },
                prices.Select(c => c["_BrandId"] + " " + c["_RetailPrice"] + " " + c["_WholeSaleSPrice"] + " " + c["_Activity"] + " " + c["_CustomerId"]));
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsCompetitiveDone"]);
        }

        [Fact]
        public void Business_development_saves_each_chosen_activity_with_a_new_id_remark_and_other_text_and_returns_to_the_customer_menu()
        {
            using var run = OpenEvaluation();
            // Rows 0 and 1 of itemList are the activities New display and Promotion.
            run.Do("page 2", "check itemList[0].\"XuniCheckBox\" on", "check itemList[1].\"XuniCheckBox\" on",
                "type txtBxRemark Wants a cooler", "type txtBxOtherText Shelf space", "tap BDbtn");

            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            run.AssertPage("CustomerMenu");
            // The seed already holds business development rows, because the seed edits add to that
            // array. That is why only OT001's rows are compared.
            var saved = run.DeviceRows("BusinessDevelopment").Where(b => (string)b["_CustomerId"] == "OT001").OrderBy(b => (int)b["_ActivityId"]);
            // Both rows expect the same remark, other text and visit, each with its own id: BDU11,
            // then BDU12.
            Assert.Equal(new[] { "BDU11 1 Wants a cooler Shelf space GVDU11", "BDU12 2 Wants a cooler Shelf space GVDU11" },
                saved.Select(b => b["_BusinessDevId"] + " " + b["_ActivityId"] + " " + b["_Remark"] + " " + b["_Other1"] + " " + b["_VisitDetailNo"]));
            Assert.True((bool)run.DeviceRows("GroupVisitDetail").Single()["_IsBusinessDevDone"]);
            Assert.Equal(3, (int)run.DeviceRows("Config").Single()["_NextBusinessDevId"]);
        }

        [Fact]
        public void The_resets_delete_what_was_saved_today_and_show_the_page_afresh_and_exit_returns_to_the_customer_menu()
        {
            // Today's survey, prices and activity for OT001, saved earlier today and synced.
            using var run = OpenEvaluation(data =>
            {
                JObject rows = (JObject)data["rows"];
                // Each seed answer is Good, which is why the first picker opens with selected=1.
                rows["TORVANEX.SurveyMenuAnswers"] = new JArray(new[] { 1, 2 }.Select(q => Row(new JObject { ["SurveyMenuId"] = "SMU1T" + q, ["QuestionId"] = q, ["Answer"] = "Good", ["Date"] = "@today" })));
                rows["TORVANEX.CompetitiveAnalysis"] = new JArray(Row(new JObject { ["BrandId"] = 1, ["RetailPrice"] = 120.5, ["WholeSaleSPrice"] = 110, ["Activity"] = true, ["TransDate"] = "@today" }));
                ((JArray)rows["TORVANEX.BusinessDevelopment"]).Add(Row(new JObject { ["BusinessDevId"] = "BDU1T1", ["ActivityId"] = 1, ["Remark"] = "Wants a cooler", ["Date"] = "@today", ["Deleted"] = false }));
            });
            Assert.Contains("1anslistp Picker items=[Select One,Good,Average,Poor,Not Applicable] selected=1", run.App.Screen);

            // The survey tab's delete resets the survey and opens the page anew; the prices stay.
            run.Do("tap evlDel", "answer Yes");
            Assert.Contains("-- child 0 tbSurvey", run.App.Screen);
            Assert.Contains("1anslistp Picker items=[Select One,Good,Average,Poor,Not Applicable] selected=0", run.App.Screen);
            // The reset keeps the survey rows and sets them inactive.
            Assert.All(run.DeviceRows("SurveyMenuAnswers"), a => Assert.False((bool)a["_Active"]));
            // The competitive row stays active, so this reset touches only the survey.
            Assert.True((bool)run.DeviceRows("CompetitiveAnalysis").Single()["_Active"]);

            // Answered again, then the competitive tab's delete resets the prices; the answers stay.
            run.Do("pick 1anslistp 1", "pick 2anslistp 1", "tap evlBtn", "answer Ok", "tap CAdelBtn", "answer Yes");
            Assert.Contains("1retailbx Entry text=\"0.00\"", run.App.Screen);
            Assert.False((bool)run.DeviceRows("CompetitiveAnalysis").Single()["_Active"]);
            // Only the two new answers are active; the reset rows stay inactive beside them.
            Assert.Equal(2, run.DeviceRows("SurveyMenuAnswers").Count(a => (bool)a["_Active"]));

            run.Do("page 2");
            Assert.Contains("itemList[0].\"XuniCheckBox\" XuniCheckBox on", run.App.Screen);
            run.Do("tap BDdlt", "answer Yes");
            Assert.Contains("itemList[0].\"XuniCheckBox\" XuniCheckBox off", run.App.Screen);
            Assert.Contains("txtBxRemark Entry text=\"\"", run.App.Screen);
            JObject activity = run.DeviceRows("BusinessDevelopment").Single(b => (string)b["_BusinessDevId"] == "BDU1T1");
            Assert.False((bool)activity["_Active"]);
            // Unlike the other two resets, this one also sets Deleted on the stored activity.
            Assert.True((bool)activity["_Deleted"]);

            // Exit is reached from the survey tab's Cancel button, and it asks for confirmation.
            run.Do("page 0", "tap \"Cancel\"");
            Assert.Contains("\"Do you really want to exit?\"", run.App.Screen);
            run.Do("answer Yes");
            run.AssertPage("CustomerMenu");
        }

        [Fact]
        public void Business_development_drops_a_saved_activity_that_is_unticked_and_stores_the_newly_ticked_one()
        {
            // A single saved activity (1) is seeded for today, so the tab opens with it ticked and
            // its remark shown.
            using var run = OpenEvaluation(data => ((JArray)data["rows"]["TORVANEX.BusinessDevelopment"]).Add(
                Row(new JObject { ["BusinessDevId"] = "BDU1T1", ["ActivityId"] = 1, ["Remark"] = "Wants a cooler", ["Date"] = "@today", ["Deleted"] = false })));
            run.Do("page 2");
            Assert.Contains("txtBxRemark Entry text=\"Wants a cooler\"", run.App.Screen);
            run.Do("check itemList[0].\"XuniCheckBox\" off", "check itemList[1].\"XuniCheckBox\" on", "tap BDbtn");

            run.AssertPage("CustomerMenu");
            var saved = run.DeviceRows("BusinessDevelopment").Where(b => (string)b["_CustomerId"] == "OT001").OrderBy(b => (int)b["_ActivityId"]);
            // The unticked saved activity is expected to stay stored but marked Deleted. The newly
            // ticked one is expected to be added undeleted.
            Assert.Equal(new[] { "1 True", "2 False" }, saved.Select(b => b["_ActivityId"] + " " + b["_Deleted"]));
        }

        [Fact]
        public void Back_saves_the_shown_tab_on_yes_and_returns_to_the_customer_menu_but_stays_on_no_or_a_refused_save()
        {
            using var run = OpenEvaluation();
            // Answering No keeps the page and saves nothing.
            run.Do("back", "answer No");
            run.AssertPage("tbEvaluation");
            // With only one question answered, Yes still tries to save, and the save is refused.
            run.Do("pick 1anslistp 1", "back", "answer Yes");
            Assert.Contains("\"Evaluation not completed\"", run.App.Screen);
            run.AssertPage("tbEvaluation");
            Assert.Empty(run.DeviceRows("SurveyMenuAnswers"));

            // Once both questions are answered (Good and Average), Yes saves them and leaves the
            // page.
            run.Do("answer Ok", "pick 2anslistp 2", "back", "answer Yes");
            Assert.Contains("\"Successfully Completed\"", run.App.Screen);
            run.AssertPage("CustomerMenu");
            Assert.Equal(new[] { "Good", "Average" }, run.DeviceRows("SurveyMenuAnswers").OrderBy(a => (int)a["_QuestionId"]).Select(a => (string)a["_Answer"]));
        }

        [Fact]
        public void An_unanswered_question_a_chosen_brand_without_a_price_an_invalid_price_and_no_chosen_activity_are_refused()
        {
            using var run = OpenEvaluation();
            run.Do("pick 1anslistp 1", "tap evlBtn");
            Assert.Contains("\"Evaluation not completed\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("SurveyMenuAnswers"));

            run.Do("answer Ok", "page 1", "tap CAbtn");
            // The competitive tab refuses to save while the survey is still unsaved.
            Assert.Contains("\"Survey not Completed\"", run.App.Screen);
            run.Do("answer Ok", "check 1chkbx on", "tap CAbtn");
            // Ticking a brand with neither price typed is refused.
            Assert.Contains("\"Either Retail price or W/S price should entered\"", run.App.Screen);
            // The refused tick is expected to be cleared.
            Assert.Contains("1chkbx XuniCheckBox off", run.App.Screen);
            // A price that is no number is cleared as it is typed, and an empty price is invalid.
            run.Do("answer Ok", "type 1wsbx 80", "type 2retailbx 1.2.3", "tap CAbtn");
            Assert.Contains("\"Invalid value, please enter a valid value\"", run.App.Screen);
            Assert.Contains("2retailbx Entry text=\"0.00\"", run.App.Screen);
            Assert.Empty(run.DeviceRows("CompetitiveAnalysis"));

            run.Do("answer Ok", "page 2", "tap BDbtn");
            // With no activity ticked, business development is refused.
            Assert.Contains("\"Select one or more activities\"", run.App.Screen);
            Assert.DoesNotContain(run.DeviceRows("BusinessDevelopment"), b => (string)b["_CustomerId"] == "OT001");
        }

        /// <summary>From the first launch to the evaluation page of Corner Stores, with a call started there.</summary>
        static AppRun OpenEvaluation(System.Action<JObject> seed = null)
        {
            // The seed runs before launch, so the first-time sync downloads the edited data.
            var run = new AppRun(seed: seed);
            run.ToMenu();
            // Row 1 of the menu's outlet list is expected to be Corner Stores (OT001).
            run.MakeCall(1);
            // The call's first summary page is left through Exit, confirmed with Yes, and then
            // btnEval opens the evaluation.
            run.Do("tap \"Exit\"", "answer Yes", "tap btnEval");
            run.AssertPage("tbEvaluation");
            return run;
        }

        /// <summary>A seed row of OT001's for the rep's account.</summary>
        static JObject Row(JObject values)
        {
            // JObject.Merge writes these fields over any of the same name. Every seed row
            // therefore belongs to OT001 and user U1, and is active and syncable.
            values.Merge(new JObject { ["CustomerId"] = "OT001", ["UserId"] = "U1", ["Active"] = true, ["Syncable"] = true, ["ZENVAROAccId"] = 12 });
            // Wrapping the row in "values" matches the shape ServerRows reads back.
            return new JObject { ["values"] = values };
        }
    }
}
