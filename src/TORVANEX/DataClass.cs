/*
 * Declares three entity classes that Siaqodb stores locally and that take part in Microsoft Sync
 * Framework client sync through their SiaqodbOfflineEntity base. Every property is a plain get/set
 * over a private field, and UseVariable names that field so Siaqodb can map a query written
 * against the property onto the stored field. Fields marked IndexAttribute get a Siaqodb index,
 * and the properties marked Key together form each entity's identity. The classes hold state only:
 * reading, changing and saving them is left to the calling code.
 */
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
using SiaqodbSyncProvider;
namespace TORVANEX
{
    /// <summary>
    /// Holds many numeric "Next" values, each beside a string prefix, along with a few other
    /// settings. Nothing here increments a counter or joins it to its prefix, so the caller must
    /// read the value, advance it and save the object back for the change to persist.
    /// </summary>
    public class Config : SiaqodbOfflineEntity
    {
        /// <summary>
        /// The index sits on the backing field, not on the property, because Siaqodb indexes stored
        /// fields; lookups by ConfigId use it.
        /// </summary>
        [IndexAttribute]
        int _ConfigId;
        /// <summary>
        /// ConfigId is the only Key in Config, so a record's identity rests on this integer alone:
        /// two objects with the same ConfigId describe the same record, whatever their other
        /// values.
        /// </summary>
        [UseVariable("_ConfigId")]
        [Key]
        public int ConfigId
        {
            get { return _ConfigId; }
            set { _ConfigId = value; }
        }
        /// <summary>
        /// UserId is neither keyed nor indexed, so several Config records may share a UserId
        /// without conflict.
        /// </summary>
        string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        string _PreFix;
        [UseVariable("_PreFix")]
        public string PreFix
        {
            get { return _PreFix; }
            set { _PreFix = value; }
        }
        int _NextCusNo;
        [UseVariable("_NextCusNo")]
        public int NextCusNo
        {
            get { return _NextCusNo; }
            set { _NextCusNo = value; }
        }
        int _NextPOSId;
        [UseVariable("_NextPOSId")]
        public int NextPOSId
        {
            get { return _NextPOSId; }
            set { _NextPOSId = value; }
        }
        string _PosPrefix;
        [UseVariable("_PosPrefix")]
        public string PosPrefix
        {
            get { return _PosPrefix; }
            set { _PosPrefix = value; }
        }
        int _NextSurveyMenuId;
        [UseVariable("_NextSurveyMenuId")]
        public int NextSurveyMenuId
        {
            get { return _NextSurveyMenuId; }
            set { _NextSurveyMenuId = value; }
        }
        string _SurveyPrefix;
        [UseVariable("_SurveyPrefix")]
        public string SurveyPrefix
        {
            get { return _SurveyPrefix; }
            set { _SurveyPrefix = value; }
        }
        int _NextCallEvalId;
        [UseVariable("_NextCallEvalId")]
        public int NextCallEvalId
        {
            get { return _NextCallEvalId; }
            set { _NextCallEvalId = value; }
        }
        string _CallEvalPrefix;
        [UseVariable("_CallEvalPrefix")]
        public string CallEvalPrefix
        {
            get { return _CallEvalPrefix; }
            set { _CallEvalPrefix = value; }
        }
        int _NextTrainingCall;
        [UseVariable("_NextTrainingCall")]
        public int NextTrainingCall
        {
            get { return _NextTrainingCall; }
            set { _NextTrainingCall = value; }
        }
        string _TrainingCallPrefix;
        [UseVariable("_TrainingCallPrefix")]
        public string TrainingCallPrefix
        {
            get { return _TrainingCallPrefix; }
            set { _TrainingCallPrefix = value; }
        }
        /// <summary>
        /// Unlike most counters here, which are int, this one is decimal. It can hold values beyond
        /// the int range, but arithmetic that mixes it with the int counters needs an explicit
        /// conversion.
        /// </summary>
        decimal _NextPictureNo;
        [UseVariable("_NextPictureNo")]
        public decimal NextPictureNo
        {
            get { return _NextPictureNo; }
            set { _NextPictureNo = value; }
        }
        string _PictureNoPrefix;
        [UseVariable("_PictureNoPrefix")]
        public string PictureNoPrefix
        {
            get { return _PictureNoPrefix; }
            set { _PictureNoPrefix = value; }
        }
        int _NextBusinessDevId;
        [UseVariable("_NextBusinessDevId")]
        public int NextBusinessDevId
        {
            get { return _NextBusinessDevId; }
            set { _NextBusinessDevId = value; }
        }
        string _BusinessDevPrefix;
        [UseVariable("_BusinessDevPrefix")]
        public string BusinessDevPrefix
        {
            get { return _BusinessDevPrefix; }
            set { _BusinessDevPrefix = value; }
        }
        /// <summary>
        /// Decimal like NextPictureNo, so the same type mismatch with the int counters applies.
        /// </summary>
        decimal _NextRouteSyncHistory;
        [UseVariable("_NextRouteSyncHistory")]
        public decimal NextRouteSyncHistory
        {
            get { return _NextRouteSyncHistory; }
            set { _NextRouteSyncHistory = value; }
        }
        string _RouteSynceHistoryPrefix;
        [UseVariable("_RouteSynceHistoryPrefix")]
        public string RouteSynceHistoryPrefix
        {
            get { return _RouteSynceHistoryPrefix; }
            set { _RouteSynceHistoryPrefix = value; }
        }
        /// <summary>
        /// A bool field defaults to false, so a new Config has RCSEditable off until it is set.
        /// </summary>
        bool _RCSEditable;
        [UseVariable("_RCSEditable")]
        public bool RCSEditable
        {
            get { return _RCSEditable; }
            set { _RCSEditable = value; }
        }
        int _NextGroupVisitId;
        [UseVariable("_NextGroupVisitId")]
        public int NextGroupVisitId
        {
            get { return _NextGroupVisitId; }
            set { _NextGroupVisitId = value; }
        }
        string _GroupVisitPrefix;
        [UseVariable("_GroupVisitPrefix")]
        public string GroupVisitPrefix
        {
            get { return _GroupVisitPrefix; }
            set { _GroupVisitPrefix = value; }
        }
        int _NextGroupVisitDetaiId;
        [UseVariable("_NextGroupVisitDetaiId")]
        public int NextGroupVisitDetaiId
        {
            get { return _NextGroupVisitDetaiId; }
            set { _NextGroupVisitDetaiId = value; }
        }
        string _NextGroupVisitDetailPrefix;
        [UseVariable("_NextGroupVisitDetailPrefix")]
        public string NextGroupVisitDetailPrefix
        {
            get { return _NextGroupVisitDetailPrefix; }
            set { _NextGroupVisitDetailPrefix = value; }
        }
        int _NextRemarkId;
        [UseVariable("_NextRemarkId")]
        public int NextRemarkId
        {
            get { return _NextRemarkId; }
            set { _NextRemarkId = value; }
        }
        string _NextRemarkPrefix;
        [UseVariable("_NextRemarkPrefix")]
        public string NextRemarkPrefix
        {
            get { return _NextRemarkPrefix; }
            set { _NextRemarkPrefix = value; }
        }
        int _NextUnplannedOTNo;
        [UseVariable("_NextUnplannedOTNo")]
        public int NextUnplannedOTNo
        {
            get { return _NextUnplannedOTNo; }
            set { _NextUnplannedOTNo = value; }
        }
        string _NextUnplannedOTNoPrefix;
        [UseVariable("_NextUnplannedOTNoPrefix")]
        public string NextUnplannedOTNoPrefix
        {
            get { return _NextUnplannedOTNoPrefix; }
            set { _NextUnplannedOTNoPrefix = value; }
        }
        int _NextUnplannedVisitDetaiId;
        [UseVariable("_NextUnplannedVisitDetaiId")]
        public int NextUnplannedVisitDetaiId
        {
            get { return _NextUnplannedVisitDetaiId; }
            set { _NextUnplannedVisitDetaiId = value; }
        }
        string _NextUnplannedVisitDetailPrefix;
        [UseVariable("_NextUnplannedVisitDetailPrefix")]
        public string NextUnplannedVisitDetailPrefix
        {
            get { return _NextUnplannedVisitDetailPrefix; }
            set { _NextUnplannedVisitDetailPrefix = value; }
        }
        /// <summary>
        /// In Config this field is neither Key nor indexed, unlike the field of the same name in
        /// MarketWiseRoute, so it plays no part in identifying the record.
        /// </summary>
        int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }
        /// <summary>
        /// Nullable, unlike the other counters: a stored null is different from 0, so callers must
        /// handle HasValue or use GetValueOrDefault before doing arithmetic.
        /// </summary>
        int? _NextInvestmentNo;
        [UseVariable("_NextInvestmentNo")]
        public int? NextInvestmentNo
        {
            get { return _NextInvestmentNo; }
            set { _NextInvestmentNo = value; }
        }
        string _NextInvestmentNoPrefix;
        [UseVariable("_NextInvestmentNoPrefix")]
        public string NextInvestmentNoPrefix
        {
            get { return _NextInvestmentNoPrefix; }
            set { _NextInvestmentNoPrefix = value; }
        }
    }
    /// <summary>
    /// Links a market and route to a distributor and region for one ZENVAROAccId.
    /// </summary>
    public class MarketWiseRoute : SiaqodbOfflineEntity
    {
        /// <summary>
        /// Id carries neither Key nor index, so it does not identify the record. Two rows may share
        /// an Id, and looking a row up by Id gets no index support.
        /// </summary>
        int _Id;
        [UseVariable("_Id")]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        string _Distributor;
        [UseVariable("_Distributor")]
        public string Distributor
        {
            get { return _Distributor; }
            set { _Distributor = value; }
        }
        /// <summary>
        /// Markt, Route and ZENVAROAccId are each indexed, so filtering on any one of them alone
        /// can use an index, not just the full key.
        /// </summary>
        [IndexAttribute]
        string _Markt;
        [UseVariable("_Markt")]
        [Key]
        public string Markt
        {
            get { return _Markt; }
            set { _Markt = value; }
        }
        [IndexAttribute]
        string _Route;
        /// <summary>
        /// Markt, Route and ZENVAROAccId are all marked Key, so together they identify a row; two rows
        /// with the same market and route but a different ZENVAROAccId are distinct records.
        /// </summary>
        [Key]
        [UseVariable("_Route")]
        public string Route
        {
            get { return _Route; }
            set { _Route = value; }
        }
        [IndexAttribute]
        int _ZENVAROAccId;
        [Key]
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }
        string _Region;
        [UseVariable("_Region")]
        public string Region
        {
            get { return _Region; }
            set { _Region = value; }
        }
    }
    /// <summary>
    /// Keyed on OTNo plus ItemMasterId, so there is at most one record per OTNo and item. A second
    /// object with the same pair but a different VisitDate or ZENVAROAccId maps to the same record,
    /// not a new one.
    /// </summary>
    public class Temp_OutletByVol : SiaqodbOfflineEntity
    {
        [IndexAttribute]
        string _OTNo;
        [UseVariable("_OTNo")]
        [Key]
        public string OTNo
        {
            get { return _OTNo; }
            set { _OTNo = value; }
        }
        /// <summary>
        /// Being part of the key, changing ItemMasterId (or OTNo) on a loaded object points it at a
        /// different identity; it does not edit the existing one.
        /// </summary>
        [IndexAttribute]
        int _ItemMasterId;
        [UseVariable("_ItemMasterId")]
        [Key]
        public int ItemMasterId
        {
            get { return _ItemMasterId; }
            set { _ItemMasterId = value; }
        }
        /// <summary>
        /// Nullable, so null (no volume recorded) is kept distinct from 0; sums over many records
        /// must decide how to treat null.
        /// </summary>
        long? _RetailVol;
        [UseVariable("_RetailVol")]
        public long? RetailVol
        {
            get { return _RetailVol; }
            set { _RetailVol = value; }
        }
        /// <summary>
        /// Same null rule as RetailVol; the two volumes are independent, so either may be null
        /// while the other has a value.
        /// </summary>
        long? _WholesaleVol;
        [UseVariable("_WholesaleVol")]
        public long? WholesaleVol
        {
            get { return _WholesaleVol; }
            set { _WholesaleVol = value; }
        }
        string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        /// <summary>
        /// Both flags default to false, so a newly constructed object is neither Syncable nor
        /// Active until the caller sets them.
        /// </summary>
        bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }
            set { _Syncable = value; }
        }
        bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        /// <summary>
        /// A non-nullable DateTime, so an unset VisitDate is DateTime.MinValue rather than null;
        /// queries filtering by date should allow for that value.
        /// </summary>
        System.DateTime _VisitDate;
        [UseVariable("_VisitDate")]
        public System.DateTime VisitDate
        {
            get { return _VisitDate; }
            set { _VisitDate = value; }
        }
        /// <summary>
        /// Here ZENVAROAccId is not part of the key, unlike in MarketWiseRoute, so records for
        /// different ZENVAROAccId values with the same OTNo and item collide on identity.
        /// </summary>
        int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }
        /// <summary>
        /// NewOTNo is an ordinary field outside the key, so setting it leaves the record's
        /// identity, which still comes from OTNo, unchanged.
        /// </summary>
        string _NewOTNo;
        [UseVariable("_NewOTNo")]
        public string NewOTNo
        {
            get { return _NewOTNo; }
            set { _NewOTNo = value; }
        }
    }
}
