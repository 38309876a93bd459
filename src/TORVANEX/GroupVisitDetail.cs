/*
 * Defines a record for one visit, keyed by VisitDetailNo. It holds the visit date, the call start
 * and end times, start and end GPS coordinates, battery and version text, a productive flag with a
 * reason and remark, and nullable flags for the steps done during the visit. As a
 * SiaqodbOfflineEntity, it can be kept locally and synchronised by the Siaqodb sync provider. Each
 * public property only reads and writes the private field named in its UseVariable attribute. None
 * of the fields depends on another.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Microsoft.Synchronization;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;



namespace TORVANEX
{
    /// <summary>
    /// GroupVisitDetail Data Object
    /// </summary>
    public class GroupVisitDetail : SiaqodbOfflineEntity
    {
        /// <summary>
        /// VisitDetailNo is both the indexed field and the only [Key], so lookups and record
        /// identity both rest on this string.
        /// </summary>
        [IndexAttribute]
        private string _VisitDetailNo;
        [Key]
        [UseVariable("_VisitDetailNo")]
        public string VisitDetailNo
        {
            get { return _VisitDetailNo; }
            set { _VisitDetailNo = value; }
        }
        private string _OTNo;
        [UseVariable("_OTNo")]
        public string OTNo
        {
            get { return _OTNo; }
            set { _OTNo = value; }
        }
        /// <summary>
        /// VisitDate is non-nullable and reads as DateTime.MinValue until it is set. CallStartTime
        /// and CallEndTime stay null until they are assigned.
        /// </summary>
        private DateTime _VisitDate;
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return _VisitDate; }
            set { _VisitDate = value; }
        }
        private DateTime? _CallStartTime;
        [UseVariable("_CallStartTime")]
        public DateTime? CallStartTime
        {
            get { return _CallStartTime; }
            set { _CallStartTime = value; }
        }
        /// <summary>
        /// Each Is...Done flag is a nullable bool with three states: true, false, or null when
        /// never assigned. Code that reads them must handle null, for example with
        /// GetValueOrDefault(), which turns null into false.
        /// </summary>
        private bool? _IsStockCheckDone;
        [UseVariable("_IsStockCheckDone")]
        public bool? IsStockCheckDone
        {
            get { return _IsStockCheckDone; }
            set { _IsStockCheckDone = value; }
        }
        private bool? _IsTotalAgreementDone;
        [UseVariable("_IsTotalAgreementDone")]
        public bool? IsTotalAgreementDone
        {
            get { return _IsTotalAgreementDone; }
            set { _IsTotalAgreementDone = value; }
        }
        private bool? _IsIdeaDone;
        [UseVariable("_IsIdeaDone")]
        public bool? IsIdeaDone
        {
            get { return _IsIdeaDone; }
            set { _IsIdeaDone = value; }
        }
        private bool? _IsImpactDone;
        [UseVariable("_IsImpactDone")]
        public bool? IsImpactDone
        {
            get { return _IsImpactDone; }
            set { _IsImpactDone = value; }
        }
        private bool? _IsValidationDone;
        [UseVariable("_IsValidationDone")]
        public bool? IsValidationDone
        {
            get { return _IsValidationDone; }
            set { _IsValidationDone = value; }
        }
        private bool? _IsEvaluationDone;
        [UseVariable("_IsEvaluationDone")]
        public bool? IsEvaluationDone
        {
            get { return _IsEvaluationDone; }
            set { _IsEvaluationDone = value; }
        }
        /// <summary>
        /// Productive and ReasonId are separate nullable fields. Nothing in this class ties a
        /// reason to a false Productive value or clears one field when the other changes.
        /// </summary>
        private bool? _Productive;
        [UseVariable("_Productive")]
        public bool? Productive
        {
            get { return _Productive; }
            set { _Productive = value; }
        }
        private int? _ReasonId;
        [UseVariable("_ReasonId")]
        public int? ReasonId
        {
            get { return _ReasonId; }
            set { _ReasonId = value; }
        }
        private string _Remark;
        [UseVariable("_Remark")]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private string _Version;
        [UseVariable("_Version")]
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        /// <summary>
        /// BatteryLevel is stored as a string, not a number, so any text is accepted. Comparisons
        /// on it are textual, which puts "9" after "10".
        /// </summary>
        private string _BatteryLevel;
        [UseVariable("_BatteryLevel")]
        public string BatteryLevel
        {
            get { return _BatteryLevel; }
            set { _BatteryLevel = value; }
        }
        private bool? _IsCompetitiveDone;
        [UseVariable("_IsCompetitiveDone")]
        public bool? IsCompetitiveDone
        {
            get { return _IsCompetitiveDone; }
            set { _IsCompetitiveDone = value; }
        }
        private bool? _IsBusinessDevDone;
        [UseVariable("_IsBusinessDevDone")]
        public bool? IsBusinessDevDone
        {
            get { return _IsBusinessDevDone; }
            set { _IsBusinessDevDone = value; }
        }
        private DateTime? _CallEndTime;
        [UseVariable("_CallEndTime")]
        public DateTime? CallEndTime
        {
            get { return _CallEndTime; }
            set { _CallEndTime = value; }
        }
        /// <summary>
        /// The four coordinates are nullable floats. A float keeps about seven significant digits,
        /// so a value such as 51.507351 may come back slightly different from what was set.
        /// </summary>
        private float? _StartGPSLat;
        [UseVariable("_StartGPSLat")]
        public float? StartGPSLat
        {
            get { return _StartGPSLat; }
            set { _StartGPSLat = value; }
        }
        private float? _StartGPSLong;
        [UseVariable("_StartGPSLong")]
        public float? StartGPSLong
        {
            get { return _StartGPSLong; }
            set { _StartGPSLong = value; }
        }
        private float? _EndGPSLat;
        [UseVariable("_EndGPSLat")]
        public float? EndGPSLat
        {
            get { return _EndGPSLat; }
            set { _EndGPSLat = value; }
        }
        private float? _EndGPSLong;
        [UseVariable("_EndGPSLong")]
        public float? EndGPSLong
        {
            get { return _EndGPSLong; }
            set { _EndGPSLong = value; }
        }
        /// <summary>
        /// Active and Syncable are plain bools and read as false on a new instance, unlike the
        /// nullable flags above.
        /// </summary>
        private bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        private bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }
            set { _Syncable = value; }
        }
        /// <summary>
        /// ZENVAROAccId is a non-nullable int and reads as 0 until it is assigned.
        /// </summary>
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }
        private bool? _IsCreditEvalDone;
        [UseVariable("_IsCreditEvalDone")]
        public bool? IsCreditEvalDone
        {
            get { return _IsCreditEvalDone; }
            set { _IsCreditEvalDone = value; }
        }

        /// <summary>
        /// Parameterless constructor. Every nullable field starts as null and every plain value
        /// field starts at its default.
        /// </summary>
        public GroupVisitDetail() { }
    }
}
