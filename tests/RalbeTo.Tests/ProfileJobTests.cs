/*
 * Drives the outlet profile screen by sending text commands through AppRun.Do and matching the
 * textual dump in run.App.Screen, then reads what was stored with DeviceRows and what reached the
 * server with ServerRows. Each test builds its own AppRun inside a using and must call ToMenu
 * before the helpers, because ValidateOutlet and NewOutlet both start from the menu and end on
 * tbDataCollectionView. FillNewProfile stops on the competitor page with values typed but not yet
 * added, so the caller finishes the volumes and saves. AssertRefused checks a refusal alert and
 * the page it moved to, then dismisses it so later commands reach the screen. StoredProfile edits
 * the seed JObject before launch, so the app reads those values as already synced.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RalbeTo.Tests
{
    // The outlet profile (tbDataCollectionView): validation of an outlet, opened from the customer
    // menu after a call is started, and a new outlet, opened from the menu; run from the program's
    // start through the launcher, against the servers' stand-ins. The lookups come from
    // seed/sync-data.profile.json, which also holds stored choices of Corner Stores (OT001, menu row 1).
    public class ProfileJobTests
    {
        [Fact]
        public void The_profile_cascades_fill_from_the_synced_rows_an_outlet_shows_its_stored_details_and_the_status_picks_the_survey_pages()
        {
            // Passing StoredProfile as the seed delegate merges Corner Stores' stored choices into
            // the seed before the app starts.
            using var run = new AppRun(seed: StoredProfile);
            run.ToMenu();
            NewOutlet(run);
            // Distributor 2 narrows the market list to its single market and resets the market
            // selection to 0, which shows the cascade.
            run.Do("pick listDistributors 2");
            Assert.Contains("lstMarket Picker items=[Select One,Market 3] selected=0", run.App.Screen);
            // The order matters because each dependent picker refills from its parent: distributor
            // first, then market, then province.
            run.Do("pick listDistributors 1", "pick lstMarket 2", "pick lstProvince 2");
            // Market 2 stays selected, and the route list is refilled to the one sub-route that
            // market has.
            Assert.Contains("lstMarket Picker items=[Select One,Market 1,Market 2] selected=2", run.App.Screen);
            // Until a route is picked, the route picker is left at 0.
            Assert.Contains("lstRoute Picker items=[Select One,Sub B] selected=0", run.App.Screen);
            // Province 2 (Central) limits the districts to Kandy and Matale.
            Assert.Contains("lstDistrict Picker items=[Select One,Kandy,Matale] selected=0", run.App.Screen);

            // A closed outlet keeps only the profile page, without its survey rows.
            run.Do("pick lstStatus 2");
            // The bracketed list after "of" names the pages the tabbed view currently holds, so a
            // single name means only the profile page is left.
            Assert.Contains("of [pvtProfileDetail]", run.App.Screen);
            // The survey controls on the profile page stay in the dump but carry the hidden flag.
            Assert.Contains("lstShare Picker items=[Select One,Below 30%,30% or more] selected=0 hidden", run.App.Screen);
            Assert.Contains("btnAA Button text=\"Select\" hidden", run.App.Screen);
            run.Do("pick lstStatus 1");
            // Open brings back all seven pages in this order.
            Assert.Contains("of [pvtProfileDetail,pvtCustomerContact,pvtMerchandsing,pvtOutletClassification,pvCompVA,pvtVolumnAssessment,cntStocksummary]", run.App.Screen);
            // After switching back, no control anywhere on the screen is marked hidden.
            Assert.DoesNotContain("hidden", run.App.Screen);
            // Back and Yes leave the unsaved new outlet, and page 0 moves the menu to another page
            // before the outlet list is used.
            run.Do("back", "answer Yes", "page 0");

            ValidateOutlet(run, 1);
            // The screen is read once so that every assertion below checks the same dump.
            string screen = run.App.Screen;
            Assert.Contains("listDistributors Picker items=[Select One,Demo Distributors,Coast Distributors] selected=1", screen);
            Assert.Contains("lstMarket Picker items=[Select One,Market 1,Market 2] selected=1", screen);
            Assert.Contains("lstRoute Picker items=[Select One,Sub A,Sub C] selected=1", screen);
            Assert.Contains("txtOutlet Entry text=\"Corner Stores\"", screen);
            Assert.Contains("txtVillage Entry text=\"Village A\"", screen);
            // Province selected=2 matches the stored OTProvince = 2.
            Assert.Contains("lstProvince Picker items=[Select One,Western,Central] selected=2", screen);
            // The stored OTDistrict = 4 shows as selected=2 because the list holds only Central's
            // two districts, so the index is a position in the filtered list and not the stored
            // id.
            Assert.Contains("lstDistrict Picker items=[Select One,Kandy,Matale] selected=2", screen);
            Assert.Contains("txtTel Entry text=\"0110000101\"", screen);
            Assert.Contains("lstGeo Picker items=[Select One,Urban,Rural] selected=2", screen);
            Assert.Contains("lstStatus Picker items=[Select One,Open,Closed] selected=1", screen);
            // The stored OTVisitFrequnce = 3 selects "Twice a Week", the item at index 3.
            Assert.Contains("lstCanvassing Picker items=[Select One,Daily,Once a week,Twice a Week,Thrice a Week,N/A] selected=3", screen);
            Assert.Contains("chkbxCanvassBy CheckBox on", screen);
            // With chkbxCanvassBy on, the Select button beside it is disabled.
            Assert.Contains("Canvassby Button text=\"Select\" disabled", screen);
            // The button text shows the names of the stored authority choices in place of
            // "Select".
            Assert.Contains("btnAA Button text=\"Trade licence\"", screen);
        }

        [Fact]
        public void The_multi_select_choices_are_kept_with_OK_cleared_with_Clear_and_NA_disables_them()
        {
            // With no seed argument, only the shared seed is used.
            using var run = new AppRun();
            run.ToMenu();
            NewOutlet(run);
            // Switching item 0 on and pressing OK writes that choice's name onto the button.
            run.Do("tap OtherProdSold", "check lstOtherProductSold1[0].\"Switch\" on", "tap \"OK\"");
            Assert.Contains("OtherProdSold Button text=\"Rival Foods\"", run.App.Screen);
            // Once a choice is kept, the N/A check box is unchecked and disabled.
            Assert.Contains("chkbxOtherProductSold CheckBox off disabled", run.App.Screen);
            // Clear drops what was switched since the last OK.
            run.Do("tap OtherProdSold", "check lstOtherProductSold1[1].\"Switch\" on", "tap \"Clear\"", "tap OtherProdSold");
            // Item 0 is still on because it was kept by the earlier OK. Item 1 is off because
            // Clear undid it.
            Assert.Contains("lstOtherProductSold1[0].\"Switch\" Switch on", run.App.Screen);
            Assert.Contains("lstOtherProductSold1[1].\"Switch\" Switch off", run.App.Screen);
            run.Do("tap \"OK\"", "check chkbxCanvassBy on");
            // Turning N/A on disables the Canvassby button.
            Assert.Contains("Canvassby Button text=\"Select\" disabled", run.App.Screen);
            // Beedi among the other-than-BAT products opens the outlet's own volumes.
            run.Do("tap OtherThanBat", "check lstProductHandle1[2].\"Switch\" on", "tap \"OK\"");
            Assert.Contains("OtherThanBat Button text=\"Beedi\"", run.App.Screen);
            // Removing "\r" lets the trailing "\n" anchor the text as exactly "0". Nothing such as
            // a hidden flag may follow it on that line.
            Assert.Contains("txtRetailVol Entry text=\"0\"\n", run.App.Screen.Replace("\r", ""));
            run.Do("tap btnAA", "check lstAuthority1[0].\"Switch\" on", "check lstAuthority1[1].\"Switch\" on", "tap \"OK\"");
            // Two choices are joined with ", " in list order.
            Assert.Contains("btnAA Button text=\"Trade licence, Health certificate\"", run.App.Screen);

            run.Do("page 1", "tap LanguageBtn", "check lstLanguage1[2].\"Switch\" on", "tap \"OK\"");
            // "page 1" switches the tabbed view to child 1, the contact page.
            Assert.Contains("-- child 1 pvtCustomerContact", run.App.Screen);
            Assert.Contains("LanguageBtn Button text=\"English\"", run.App.Screen);

            run.Do("page 2", "tap SmokingBtn", "check lstSmoking[0].\"Switch\" on", "tap \"OK\"");
            Assert.Contains("-- child 2 pvtMerchandsing", run.App.Screen);
            Assert.Contains("SmokingBtn Button text=\"Standing Ash Tray\"", run.App.Screen);
            // The smoking-solution N/A box is disabled in the same way once a choice is kept.
            Assert.Contains("chkbxSmokingSol CheckBox off disabled", run.App.Screen);
            run.Do("tap BtnCO", "check lstCommuOpp1[1].\"Switch\" on", "tap \"Clear\"", "tap BtnCO");
            // Clear reverts item 1 even though nothing had been kept with OK before on this list.
            Assert.Contains("lstCommuOpp1[1].\"Switch\" Switch off", run.App.Screen);
            run.Do("tap \"OK\"", "check chkbxCommopp on");
            // N/A disables the communication-opportunity button.
            Assert.Contains("BtnCO Button text=\"Select\" disabled", run.App.Screen);
        }

        [Fact]
        public void Contact_merchandising_and_classification_show_the_stored_picks_and_an_edit_is_saved_for_the_outlet()
        {
            using var run = new AppRun(seed: StoredProfile);
            run.ToMenu();
            ValidateOutlet(run, 1);
            // RarrowImg moves from the profile page to the contact page.
            run.Do("tap RarrowImg");
            string screen = run.App.Screen;
            Assert.Contains("lstTitle Picker items=[Select One,Mr,Mrs,Ms] selected=1", screen);
            Assert.Contains("txtFirstName Entry text=\"Anne\"", screen);
            Assert.Contains("lstEthnicity Picker items=[Select One,Sinhalese,Tamil] selected=2", screen);
            Assert.Contains("LanguageBtn Button text=\"Tamil\"", screen);
            Assert.Contains("txtTpAdditional Entry text=\"0112223334\"", screen);
            // Edits Title to 2 and Ethnicity to 1, then the arrow image moves on to merchandising.
            run.Do("pick lstTitle 2", "pick lstEthnicity 1", "tap \"arrowR.png\"");
            Assert.Contains("lstCounter Picker items=[Select One,Glass counter,Wooden counter] selected=2", run.App.Screen);
            Assert.Contains("lstDisplay Picker items=[Select One,Shelf,Hanger] selected=1", run.App.Screen);
            run.Do("pick lstCounter 1", "tap \"arrowR.png\"");
            screen = run.App.Screen;
            Assert.Contains("lstOutletType Picker items=[Select One,Rival Tea,Other Biscuits] selected=2", screen);
            Assert.Contains("lstShopper Picker items=[Select One,P & G,S & B,ENT] selected=3", screen);
            Assert.Contains("lstSeatingArrange Picker items=[Select One,Yes,No] selected=1", screen);
            Assert.Contains("lstLoyalty Picker items=[Select One,Yes,No] selected=1", screen);
            // Shopper is changed to 1 and Seating to 2 ("No").
            run.Do("pick lstShopper 1", "pick lstSeatingArrange 2");

            // Retail 60 plus wholesale 40 gives a total selling of 100, and Calculate sets third
            // party to 100 − 100 = 0, so the totals agree and the save is accepted.
            run.Do("page 4", "tap \"Add\"", "tap COk", "type cmbItems[0].txtbxR 60", "type cmbItems[0].txtbxW1 40", "tap \"Add\"", "tap VAOk",
                "type txtbxBAT 100", "tap \"Calculate Third Party\"", "tap btnSaveAll4");
            Assert.Contains("\"Successfully Updated\"", run.App.Screen);
            // A validation save returns to the customer menu, not the main menu.
            run.AssertPage("CustomerMenu");
            // Single also proves that exactly one row was written.
            JObject outlet = run.DeviceRows("Temp_OutletInfo").Single();
            Assert.Equal("OT001", (string)outlet["_OTNoMapping"]);
            // An edit of an existing outlet is stored with _Confirm false. A new outlet is stored
            // with true.
            Assert.False((bool)outlet["_Confirm"]);
            // Picked values (Title 2, Ethnicity 1, Counter 1, Shopper 1) sit beside unchanged
            // stored ones (Display 1, Channel 2, Loyalty 1). Here the picker indices equal the
            // stored values.
            Assert.Equal(new[] { 2, 1, 1, 1, 2, 1, 1 }, new[] { "_CCTitle", "_CCEthnicity", "_MCCounter", "_MCDisplay", "_Channel", "_ShopperChannel", "_LoyaltyProgram" }.Select(f => (int)outlet[f]));
            // Seating answer 2 ("No") is stored as false.
            Assert.False((bool)outlet["_SeatingArrangements"]);
            // Fields that were not edited keep the values StoredProfile merged in.
            Assert.Equal(("0112223334", 2, 4), ((string)outlet["_CCTpLand"], (int)outlet["_OTProvince"], (int)outlet["_OTDistrict"]));
            // The stored language (Tamil) is written as a single language row with id 2.
            Assert.Equal(new[] { 2 }, run.DeviceRows("Temp_OutletwiseLanguage").Select(r => (int)r["_LanguageId"]));
        }

        [Fact]
        public void Volume_assessment_adds_the_item_volumes_to_the_totals_and_splits_them_between_BAT_and_third_party()
        {
            using var run = new AppRun();
            run.ToMenu();
            NewOutlet(run);
            run.Do("page 4");
            // COk stays disabled until Add has been pressed.
            Assert.Contains("COk Button text=\"OK\" disabled", run.App.Screen);
            // Row 1 gets only a retail value, 5.
            run.Do("type cmbCItems[0].txtCR 30", "type cmbCItems[0].txtCWh 20", "type cmbCItems[1].txtCR 5", "tap \"Add\"");
            // After Add, each added row is listed as "name | retail | wholesale".
            Assert.Contains("[0] Other Brands Ltd | 30 | 20", run.App.Screen);
            run.Do("tap COk");
            Assert.Contains("-- child 5 pvtVolumnAssessment", run.App.Screen);
            Assert.Contains("VAOk Button text=\"OK\" disabled", run.App.Screen);
            // "12a" in row 1 is not a number and does not count toward the totals.
            run.Do("type cmbItems[0].txtbxR 120", "type cmbItems[0].txtbxW1 40", "type cmbItems[2].txtbxR 30", "type cmbItems[2].txtbxW1 10",
                "type cmbItems[1].txtbxR 12a", "tap \"Add\"", "tap VAOk");
            string screen = run.App.Screen;
            Assert.Contains("of [cntStocksummary]", screen);
            // Retail total is 120 + 30 = 150, and the "12a" row adds nothing.
            Assert.Contains("txtbxTotalR Entry text=\"150\"", screen);
            // Wholesale total is 40 + 10 = 50.
            Assert.Contains("txtbxTotalW Entry text=\"50\"", screen);
            // Total selling is 150 + 50 = 200.
            Assert.Contains("txtboxTotalSelling Entry text=\"200\"", screen);
            // With BAT still empty, third party equals the whole 200.
            Assert.Contains("txtbxThirdParty Entry text=\"200\"", screen);

            run.Do("type txtbxBAT 150", "tap \"Calculate Third Party\"");
            // Third party is 200 − 150 = 50.
            Assert.Contains("txtbxThirdParty Entry text=\"50\"", run.App.Screen);
            run.Do("type txtbxBAT 300", "tap \"Calculate Third Party\"");
            // BAT 300 is more than the 200 total, so it is refused.
            Assert.Contains("\"BAT value cannot be greater than total selling\"", run.App.Screen);
            // The refused BAT is reset to 0.
            Assert.Contains("txtbxBAT Entry text=\"0\"", run.App.Screen);
            run.Do("answer Ok", "tap btnedit");
            Assert.Contains("-- child 5 pvtVolumnAssessment", run.App.Screen);
            Assert.Contains("[0] IT001 | 120 | 40", run.App.Screen);
            // Editing shows row 1 as 0 | 0, so the invalid "12a" was replaced by 0 rather than
            // kept.
            Assert.Contains("[1] IT002 | 0 | 0", run.App.Screen);
        }

        [Fact]
        public void Saving_a_new_outlet_stores_the_profile_under_the_next_customer_number_returns_to_the_menu_and_the_sync_uploads_it()
        {
            // NextCusNo 7 turns up as the last digit of the new outlet number CU17. Config's
            // counter then moves on to 8.
            using var run = new AppRun(seed: data => data["rows"]["TORVANEX.Config"][0]["values"]["NextCusNo"] = 7);
            run.ToMenu();
            NewOutlet(run);
            // Ends on the competitor page with rows typed but not yet added.
            FillNewProfile(run);
            // Add commits the competitor rows from FillNewProfile. Volumes total 150 + 50 = 200,
            // and BAT 150 leaves third party at 50.
            run.Do("tap \"Add\"", "tap COk", "type cmbItems[0].txtbxR 120", "type cmbItems[0].txtbxW1 40", "type cmbItems[2].txtbxR 30", "type cmbItems[2].txtbxW1 10",
                "tap \"Add\"", "tap VAOk", "type txtbxBAT 150", "tap \"Calculate Third Party\"", "type txtboxOutletName Wholesale Hub", "type txtboxTown Kandy", "tap btnSaveAll4");

            Assert.Contains("\"Successfully Saved\"", run.App.Screen);
            run.AssertPage("MenuPage");
            JObject outlet = run.DeviceRows("Temp_OutletInfo").Single();
            Assert.Equal("CU17", (string)outlet["_OTNo"]);
            Assert.True((bool)outlet["_Confirm"]);
            // Distributor, market and route are stored as their text. Route 2 is Sub C among
            // Market 1's routes.
            Assert.Equal(("Demo Distributors", "Market 1", "Sub C", "Road Kiosk", "0771234567"),
                ((string)outlet["_Distributor"], (string)outlet["_Market"], (string)outlet["_SubRoute"], (string)outlet["_OTName"], (string)outlet["_OTTelNo"]));
            Assert.Equal(new[] { 1, 2, 1, 1, 1, 2 }, new[] { "_OTProvince", "_OTDistrict", "_OTGeoLoc", "_OTStatus", "_CCTitle", "_MCCounter" }.Select(f => (int)outlet[f]));
            // The name typed in txtboxOutletName is stored in _Extra1.
            Assert.Equal(("150", "50", "Wholesale Hub"), ((string)outlet["_PBBat"], (string)outlet["_PBThirdParty"], (string)outlet["_Extra1"]));
            // All three item rows are stored, including item 2 that was left empty, as 0 0.
            Assert.Equal(new[] { "1 120 40", "2 0 0", "3 30 10" }, run.DeviceRows("Temp_OutletByVol").Select(r => r["_ItemMasterId"] + " " + r["_RetailVol"] + " " + r["_WholesaleVol"]));
            // Language positions 0 and 2 are stored as ids 1 and 3. OrderBy removes any dependence
            // on storage order.
            Assert.Equal(new[] { 1, 3 }, run.DeviceRows("Temp_OutletwiseLanguage").Select(r => (int)r["_LanguageId"]).OrderBy(i => i));
            // Canvass-by N/A is stored as one row with id 0.
            Assert.Equal(0, (int)run.DeviceRows("Temp_OutletwiseCanvassBy").Single()["_CanvassById"]);
            // Other-product position 1 is stored as id 2.
            Assert.Equal(2, (int)run.DeviceRows("Temp_OutletwiseOtherProducts").Single()["_OtherProductsId"]);
            // The ids do not follow the screen rows: row 0 (30/20) carries competitor id 2 and row
            // 1 (5/0) carries id 1.
            Assert.Equal(new[] { "1 5 0", "2 30 20" }, run.DeviceRows("Temp_CompetitorVol").Select(r => r["_CompetitorId"] + " " + r["_RetailVol"] + " " + r["_WholesaleVol"]).OrderBy(r => r));
            // Every child row is tied to the new outlet number.
            Assert.All(new[] { "Temp_OutletByVol", "Temp_OutletwiseLanguage", "Temp_OutletwiseAuthorityAssesment", "Temp_OutletwiseSmokingSolution", "Temp_CompetitorVol" },
                t => Assert.All(run.DeviceRows(t), r => Assert.Equal("CU17", (string)r["_OTNo"])));
            Assert.Equal(8, (int)run.DeviceRows("Config").Single()["_NextCusNo"]);

            // The upload runs in the background, so this polls for at most 20 one-second waits.
            for (int i = 0; i < 20 && !run.ServerRows("Temp_OutletInfo").Any(); i++)
                run.Do("wait 1");
            // Server rows use column names without the leading underscore.
            Assert.Equal("Road Kiosk", (string)run.ServerRows("Temp_OutletInfo").Single(r => (string)r["OTNo"] == "CU17")["OTName"]);
            Assert.Equal(3, run.ServerRows("Temp_OutletByVol").Count(r => (string)r["OTNo"] == "CU17"));
        }

        [Fact]
        public void Back_asks_first_and_returns_to_the_customer_menu_or_the_menu()
        {
            using var run = new AppRun();
            run.ToMenu();
            ValidateOutlet(run, 1);
            run.Do("back");
            // The alert title names the mode: validation of an outlet here, "New Outlet" for a new
            // one.
            Assert.Contains("! alert \"Validation & Value Addition\" \"Do you really want to exit?\" [Yes] [No]", run.App.Screen);
            run.Do("answer No");
            run.AssertPage("tbDataCollectionView");
            run.Do("back", "answer Yes");
            run.AssertPage("CustomerMenu");
            // The title label shows the outlet that was opened.
            Assert.Contains("txtCustomernameTitle Label text=\"Corner Stores\"", run.App.Screen);

            // Back and Yes on the customer menu lead back to the menu before a new outlet is
            // opened.
            run.Do("back", "answer Yes");
            NewOutlet(run);
            run.Do("back");
            Assert.Contains("! alert \"New Outlet\" \"Do you really want to exit?\" [Yes] [No]", run.App.Screen);
            run.Do("answer Yes");
            run.AssertPage("MenuPage");
            Assert.Contains("-- child 1 cntMenu", run.App.Screen);
            // Leaving a new outlet stores nothing.
            Assert.Empty(run.DeviceRows("Temp_OutletInfo"));
        }

        [Fact]
        public void Save_refuses_each_missing_required_field_on_its_page_and_a_closed_outlet_needs_no_survey_fields()
        {
            using var run = new AppRun();
            run.ToMenu();
            NewOutlet(run);
            // Each refusal names the field and moves to the page that holds it.
            run.Do("page 1", "tap btnSaveAll1");
            AssertRefused(run, "Select Distributor", "pvtProfileDetail");
            run.Do("pick listDistributors 1", "pick lstMarket 1", "pick lstRoute 1", "type txtOutlet Road Kiosk", "type txtStreet 7 Station Road",
                "type txtVillage Kadawatha", "type txtTown Gampaha", "pick lstProvince 1", "pick lstDistrict 1", "type txtTel 077-123456", "tap btnSaveAll");
            AssertRefused(run, "Enter a valid Telephone No", "pvtProfileDetail");
            // Ten digits are accepted, and the check then moves on to the next field.
            run.Do("type txtTel 0771234567", "pick lstGeo 1", "pick lstStatus 1", "tap btnSaveAll");
            AssertRefused(run, "Select either Other Product Sold or N/A", "pvtProfileDetail");
            // N/A satisfies the other-product rule. Beedi among the products then requires a
            // retail volume.
            run.Do("check chkbxOtherProductSold on", "check chkbxCanvassBy on", "tap OtherThanBat", "check lstProductHandle1[2].\"Switch\" on", "tap \"OK\"", "tap btnSaveAll");
            AssertRefused(run, "Enter Retail Volume (stk)", "pvtProfileDetail");
            // Even when saving from page 3, a missing profile field sends the view back to the
            // profile page.
            run.Do("type txtRetailVol 25", "pick lstPeriphery 1", "pick lstShare 1", "tap btnAA", "check lstAuthority1[0].\"Switch\" on", "tap \"OK\"", "page 3", "tap btnSaveAll3");
            AssertRefused(run, "Select Canvassing Frequency", "pvtProfileDetail");
            run.Do("pick lstCanvassing 1", "page 3", "tap btnSaveAll3");
            AssertRefused(run, "Select Title", "pvtCustomerContact");
            run.Do("pick lstTitle 1", "type txtFirstName Nimal", "pick lstEthnicity 1", "tap LanguageBtn", "check lstLanguage1[0].\"Switch\" on", "tap \"OK\"", "tap btnSaveAll1");
            AssertRefused(run, "Select Smoking Solution", "pvtMerchandsing");
            run.Do("check chkbxSmokingSol on", "pick lstCounter 1", "pick lstDisplay 1", "check chkbxCommopp on", "tap btnSaveAll2");
            AssertRefused(run, "Select Outlet Type", "pvtOutletClassification");
            run.Do("pick lstOutletType 1", "pick lstShopper 1", "pick lstSeatingArrange 1", "pick lstLoyalty 1", "tap btnSaveAll3");
            // No competitor rows have been added yet, so the check stops here.
            AssertRefused(run, "Competitor Volume Assessment Cannot Be Empty", "pvCompVA");
            run.Do("tap \"Add\"", "tap COk", "type cmbItems[0].txtbxR 100", "tap \"Add\"", "tap VAOk", "type txtbxBAT 60", "tap btnSaveAll4");
            // Total selling is 100 but BAT 60 plus an uncalculated third party does not add up to
            // it.
            AssertRefused(run, "Volumn Total Assessment & Purchasing Behaviour Values are not equal", "cntStocksummary");
            // Calculate sets third party to 40, and the next missing field is the outlet name.
            run.Do("tap \"Calculate Third Party\"", "tap btnSaveAll4");
            AssertRefused(run, "Enter Outlet Name", "cntStocksummary");
            // None of the refusals stored anything.
            Assert.Empty(run.DeviceRows("Temp_OutletInfo"));

            // Closed: the profile alone is saved.
            run.Do("tap btnedit", "page 0", "pick lstStatus 2", "tap btnSaveAll");
            Assert.Contains("\"Successfully Saved\"", run.App.Screen);
            JObject outlet = run.DeviceRows("Temp_OutletInfo").Single();
            Assert.Equal(2, (int)outlet["_OTStatus"]);
            // The title picked earlier is stored as null, so the survey fields are not written for
            // a closed outlet.
            Assert.Equal(JTokenType.Null, outlet["_CCTitle"].Type);
            // No volume row may refer to any item other than 13.
            Assert.DoesNotContain(run.DeviceRows("Temp_OutletByVol"), r => (int)r["_ItemMasterId"] != 13);
        }

        /// <summary>On the menu: opens the outlet of list row <paramref name="row"/>, starts a call, leaves the summary pages and taps Validation.</summary>
        static void ValidateOutlet(AppRun run, int row)
        {
            // Opens list row row and starts a call on it.
            run.MakeCall(row);
            // Exit and Yes leave the summary pages, and the wait lets the profile screen open.
            run.Do("tap \"Exit\"", "answer Yes", "tap btnValidate", "wait 1");
            run.AssertPage("tbDataCollectionView");
        }

        /// <summary>On the menu's first page: opens the new-outlet profile.</summary>
        static void NewOutlet(AppRun run)
        {
            // The new-outlet button is reached from menu page 1.
            run.Do("page 1", "tap btnNewCustomer", "wait 1");
            run.AssertPage("tbDataCollectionView");
        }

        /// <summary>Fills every page of a new outlet's profile up to the competitor volumes, where it ends.</summary>
        static void FillNewProfile(AppRun run)
        {
            // Route 2, district 2, other product 1 and authority 0 here are the values that the
            // save test later expects to find stored.
            run.Do("pick listDistributors 1", "pick lstMarket 1", "pick lstRoute 2", "type txtOutlet Road Kiosk", "type txtStreet 7 Station Road",
                "type txtVillage Kadawatha", "type txtTown Gampaha", "pick lstProvince 1", "pick lstDistrict 2", "type txtTel 0771234567", "pick lstGeo 1",
                "pick lstStatus 1", "tap OtherProdSold", "check lstOtherProductSold1[1].\"Switch\" on", "tap \"OK\"", "check chkbxCanvassBy on",
                "check chkbxProductHandler on", "pick lstPeriphery 1", "pick lstCanvassing 2", "pick lstShare 2", "tap btnAA",
                "check lstAuthority1[0].\"Switch\" on", "tap \"OK\"", "tap RarrowImg");
            // Languages at positions 0 and 2 are switched on.
            run.Do("pick lstTitle 1", "type txtFirstName Nimal", "pick lstEthnicity 1", "tap LanguageBtn", "check lstLanguage1[0].\"Switch\" on",
                "check lstLanguage1[2].\"Switch\" on", "tap \"OK\"", "type txtTpAdditional 0112345678", "tap \"arrowR.png\"");
            run.Do("tap SmokingBtn", "check lstSmoking[1].\"Switch\" on", "tap \"OK\"", "pick lstCounter 2", "pick lstDisplay 1", "check chkbxCommopp on", "tap \"arrowR.png\"");
            run.Do("pick lstOutletType 1", "pick lstShopper 2", "pick lstSeatingArrange 1", "pick lstLoyalty 2", "page 4",
                "type cmbCItems[0].txtCR 30", "type cmbCItems[0].txtCWh 20", "type cmbCItems[1].txtCR 5");
            // Confirms that the helper ends on child 4, the competitor page.
            Assert.Contains("-- child 4 pvCompVA", run.App.Screen);
        }

        static void AssertRefused(AppRun run, string message, string page)
        {
            // Refusal alerts have an empty title and a single Ok button.
            Assert.Contains("! alert \"\" \"" + message + "\" [Ok]", run.App.Screen);
            // Matches the current-page line of the tabbed view, so the refusal must also have
            // moved the view to page.
            Assert.Contains(" " + page + " \"\" of [", run.App.Screen);
            // Dismissing the alert lets the next command reach the screen.
            run.Do("answer Ok");
        }

        /// <summary>Corner Stores' stored profile (fields the shared seed leaves empty).</summary>
        static void StoredProfile(JObject data)
        {
            // First throws if the seed has no OT001 row under TORVANEX.OutletInfo.
            var outlet = (JObject)data["rows"]["TORVANEX.OutletInfo"].First(r => (string)r["values"]["OTNo"] == "OT001")["values"];
            // Merge adds these properties or overwrites them on the stored row, and leaves the
            // others as they are.
            outlet.Merge(JObject.FromObject(new
            {
                OTProvince = 2, OTDistrict = 4, OTGeoLoc = 2, OTStatus = 1, OTPeri = 1, OTVisitFrequnce = 3, OTASUShare = 2, CCEthnicity = 2,
                CCTpLand = "0112223334", MCCounter = 2, MCDisplay = 1, Channel = 2, ShopperChannel = 3, SeatingArrangements = true, LoyaltyProgram = 1,
                PBBat = "80", PBThirdParty = "20",
            }));
        }
    }
}
