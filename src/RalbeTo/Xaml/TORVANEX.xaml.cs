/*
 * Registers a fixed series of TORVANEX entity types with the offline sync object held in
 * ViewModel.Common.sOffline, so they are known to its sync provider. PLCommon.addsyncTables does
 * this as a chain of independent guard-and-register steps: for each type it checks the KnownTypes
 * collection reached through sOffline.SyncProvider.CacheController.ControllerBehavior. It calls
 * AddTypeForSync for that type only when the check fails. The steps run in source order and share
 * no state other than that sOffline object. OpendriveIdea is an empty class with no members beyond
 * its constructor.
 */
using System;
using System.IO;
using System.Linq;
using Plugin.Battery.Abstractions;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Media;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TORVANEX;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using IOPath = System.IO.Path;


namespace RalbeTo.Xaml
{
    /// <summary>
    /// Holds no fields, properties or methods, so an instance made with the constructor below
    /// carries nothing but its object identity.
    /// </summary>
    public class OpendriveIdea
    {
        /// <summary>
        /// The body is empty, so constructing an instance has no side effects and no argument
        /// checks.
        /// </summary>
        public OpendriveIdea()
        {
        }
    }

    /// <summary>
    /// Declared without an access modifier, so as a top-level class it is internal to its assembly;
    /// it keeps no instance or static fields of its own, and all state it touches lives on
    /// ViewModel.Common.sOffline.
    /// </summary>
    class PLCommon
    {
        /// <summary>
        /// Walks a fixed list of entity types and, for each one, registers it through
        /// sOffline.AddTypeForSync only when the controller behavior's KnownTypes does not already
        /// contain it. For example, if KnownTypes holds Config but not OutletByVol, the first guard
        /// is false and nothing is done for Config, while the second guard is true and
        /// AddTypeForSync&lt;OutletByVol&gt;() runs. The first guard reads through sOffline,
        /// SyncProvider, CacheController and ControllerBehavior. If any link in that chain is null,
        /// it throws a NullReferenceException before any type is registered, so this must run after
        /// that chain has been set up.
        /// </summary>
        public static void addsyncTables()
        {
            // Contains is given the Type object from typeof, and Type equality matches the exact
            // type only. A base or derived class already in KnownTypes does not satisfy the guard
            // for Config.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Config)))
            {
                // The generic argument here must name the same type as the typeof in the guard
                // above. If the two drift apart when editing, the guard tests one type while a
                // different one is registered.
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Config>();
            }

            // The whole property chain is re-read from sOffline for every guard rather than held
            // in a local. Each test therefore sees KnownTypes as it stands at that moment,
            // including anything the calls above have changed.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletByVol)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletByVol>();
            }

            // Temp_OutletByVol has its own guard, separate from OutletByVol's. OutletByVol being
            // known neither skips nor forces this registration; either one can be added while the
            // other is already present.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletByVol)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletByVol>();
            }

            // OutletInfo and the Temp_OutletInfo step below follow the same paired pattern as
            // OutletByVol: two separate checks, each registering only its own type.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletInfo)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletInfo>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletInfo)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletInfo>();
            }
            // RouteSyncSchedule and RouteSyncHistory are checked one after another, but nothing in
            // this code ties them together. Registering one does not depend on whether the other
            // was already known.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.RouteSyncSchedule)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.RouteSyncSchedule>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.RouteSyncHistory)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.RouteSyncHistory>();
            }
            // Settings is registered in the same way as the entity tables around it; nothing here
            // treats it differently from any other type in the list.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Settings)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Settings>();
            }
            // The Outletwise types from here on come as a base type followed by its Temp_ type,
            // and every member of each pair goes through its own Contains test.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseAuthorityAssesment)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseAuthorityAssesment>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletwiseAuthorityAssesment)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletwiseAuthorityAssesment>();
            }
            // If KnownTypes already holds both OutletwiseCommunicationOpp and its Temp_ type, both
            // guards are false and this pair adds no calls. If it holds only the Temp_ type, only
            // the AddTypeForSync below runs.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseCommunicationOpp)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseCommunicationOpp>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletwiseCommunicationOpp)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletwiseCommunicationOpp>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseLanguage)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseLanguage>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletwiseLanguage)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletwiseLanguage>();
            }
            // The order of these blocks sets the order in which AddTypeForSync is called.
            // OutletwiseProductHandle is registered before Temp_OutletwiseProductHandle, and both
            // come after every type checked above them.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseProductHandle)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseProductHandle>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletwiseProductHandle)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletwiseProductHandle>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseCanvassBy)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseCanvassBy>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletwiseCanvassBy)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletwiseCanvassBy>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseOtherProducts)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseOtherProducts>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletwiseOtherProducts)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletwiseOtherProducts>();
            }
            // This is the last of the Outletwise base/Temp_ pairs in this stretch. The types that
            // follow are single entries with no Temp_ counterpart until CompetitorVol at the end.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseSmokingSolution)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseSmokingSolution>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_OutletwiseSmokingSolution)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_OutletwiseSmokingSolution>();
            }
            // If AddTypeForSync throws for any type, the method stops at that point. Types handled
            // above keep whatever state that call left them in, and types below, such as Salesrep
            // onward, are not reached. Running the method again skips types already present in
            // KnownTypes and tries the rest.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Salesrep)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Salesrep>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CcTitle)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CcTitle>();
            }
            // Pictures and PictureCategory sit next to each other in the list, but each has a
            // separate guard. Calling the method when only one is known adds just the other.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Pictures)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Pictures>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.PictureCategory)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.PictureCategory>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.DisplayType)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.DisplayType>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.DisplayTypeByGroup)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.DisplayTypeByGroup>();
            }
            // District, Periphery and Province are spread among other types rather than grouped.
            // Their relative order follows this listing and is the order in which their
            // registrations are attempted.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.District)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.District>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CcEthnicity)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CcEthnicity>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Languages)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Languages>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Periphery)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Periphery>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Province)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Province>();
            }
            // McSmokingSol, McCounter and MCComOptu differ in capitalisation. typeof resolves each
            // to its own declared type, so the spelling here must match the TORVANEX declaration
            // exactly or the code will not compile.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.McSmokingSol)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.McSmokingSol>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.McCounter)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.McCounter>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.MCComOptu)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.MCComOptu>();
            }
            // GeoLocation is checked and added in the same way as the entity tables; the guard
            // compares Type objects only and inspects no data.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.GeoLocation)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.GeoLocation>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletStatus)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletStatus>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.AsuShare)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.AsuShare>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.AuthorityAsset)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.AuthorityAsset>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.McDisplay)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.McDisplay>();
            }
            // The group visit types (GroupVisitReason, GroupVisitStatus, GroupWiseVisit,
            // GroupVisitDetail) are interleaved with CustomerVisitReason and OutletGroup. Each
            // still has its own check, so their relative order affects only the sequence of
            // AddTypeForSync calls.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.GroupVisitReason)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.GroupVisitReason>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.GroupVisitStatus)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.GroupVisitStatus>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.GroupWiseVisit)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.GroupWiseVisit>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CustomerVisitReason)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CustomerVisitReason>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletGroup)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletGroup>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.GroupVisitDetail)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.GroupVisitDetail>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.AMRemark)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.AMRemark>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CustomerWiseLoyaltyTotal)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CustomerWiseLoyaltyTotal>();
            }
            // IdeaDateTime is handled exactly like every other entry. Whether it is added depends
            // only on whether typeof(IdeaDateTime) is already present in KnownTypes at this point
            // in the run.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.IdeaDateTime)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.IdeaDateTime>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.UnplannedVisitDetail)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.UnplannedVisitDetail>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CustomerWiseLastInvoice)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CustomerWiseLastInvoice>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CreditEvaluation)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CreditEvaluation>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CustomerWiseCurrentSale)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CustomerWiseCurrentSale>();
            }
            // ZENVAROAcc is passed as it stands to typeof and to AddTypeForSync; the guard relies
            // only on the type's identity, not its name.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.ZENVAROAcc)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.ZENVAROAcc>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.InvoiceHeader)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.InvoiceHeader>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.AchievedSales)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.AchievedSales>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Outstanding)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Outstanding>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.SuggestedOrder)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.SuggestedOrder>();
            }
            // Bank, ChequeType and the later ChequeCollection are checked independently.
            // ChequeCollection is registered further down, after BudgetGroup and ItemMaster,
            // following source order.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Bank)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Bank>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.ChequeType)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.ChequeType>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.BudgetGroup)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.BudgetGroup>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.ItemMaster)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.ItemMaster>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.ChequeCollection)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.ChequeCollection>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.StockCheck)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.StockCheck>();
            }
            // The question and answer types (POS status, survey menu, training call, call
            // evaluation) appear with the Answers entry before the Questions entry. AddTypeForSync
            // is therefore called for each Answers type before its matching Questions type
            // whenever both are missing.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.POSStatusAnswers)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.POSStatusAnswers>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.POSStatusQuestions)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.POSStatusQuestions>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.SurveyMenuAnswers)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.SurveyMenuAnswers>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.SurveyMenuQuestions)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.SurveyMenuQuestions>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CompetitorBrands)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CompetitorBrands>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.TrainingCallAnswers)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.TrainingCallAnswers>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.TrainingCallQuestions)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.TrainingCallQuestions>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CallEvaluationAnswers)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CallEvaluationAnswers>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CallEvaluationQuestion)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CallEvaluationQuestion>();
            }
            // The loyalty types are split: LoyaltyProgram through LoyaltyProgramGroup are grouped
            // here, LoyaltyProgramResultForRepHistory follows after BusinessDevelopment, and
            // CustomerWiseLoyaltyTotal appears earlier. Their registration order follows exactly
            // that placement.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.LoyaltyProgram)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.LoyaltyProgram>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.LoyaltyGroup)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.LoyaltyGroup>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.LoyaltyProgramResult)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.LoyaltyProgramResult>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.LoyaltyProgramResultForRep)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.LoyaltyProgramResultForRep>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.LoyaltyProgramGroup)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.LoyaltyProgramGroup>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CompetitiveAnalysis)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CompetitiveAnalysis>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.BusinessActivities)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.BusinessActivities>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.BusinessDevelopment)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.BusinessDevelopment>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.LoyaltyProgramResultForRepHistory)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.LoyaltyProgramResultForRepHistory>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.MarketWiseRoute)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.MarketWiseRoute>();
            }
            // OutletwiseInvestmentTypes is checked before InvestmentTypes. Each guard only tests
            // its own type, so this order sets call sequence and implies no lookup between them.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.OutletwiseInvestmentTypes)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.OutletwiseInvestmentTypes>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.InvestmentTypes)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.InvestmentTypes>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Supplier)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Supplier>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.BCPOutletGroup)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.BCPOutletGroup>();
            }
            // CompulsorySKU and Competitors are single entries. When KnownTypes already contains
            // them, these blocks do nothing and control moves straight to the next guard.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CompulsorySKU)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CompulsorySKU>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Competitors)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Competitors>();
            }
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.CompetitorVol)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.CompetitorVol>();
            }
            // Temp_CompetitorVol is the final step, after CompetitorVol above. To add another
            // type, copy one guard-and-call block with the same type in both places. Its position
            // in this list decides when its AddTypeForSync call happens relative to the others.
            if (!ViewModel.Common.sOffline.SyncProvider.CacheController.ControllerBehavior.KnownTypes.Contains(typeof(TORVANEX.Temp_CompetitorVol)))
            {
                ViewModel.Common.sOffline.AddTypeForSync<TORVANEX.Temp_CompetitorVol>();
            }
        }
    }
}
