/*
 * Defines a record of retail and wholesale prices, plus an activity flag, for one brand at one
 * customer on one transaction date. Deriving from SiaqodbOfflineEntity lets the Siaqodb sync
 * provider store it locally and synchronise it. BrandId, CustomerId and TransDate all carry [Key],
 * so a record is identified by the three together, and each of their fields is indexed. Every
 * property wraps the private field named in its UseVariable attribute.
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
    /// CompetitiveAnalysis Data Object
    /// </summary>
    public class CompetitiveAnalysis : SiaqodbOfflineEntity
    {
        /// <summary>
        /// BrandId is a plain int, so an unset brand reads as 0 and still counts as a key part.
        /// </summary>
        [IndexAttribute]
        private int _BrandId;
        [Key]
        [UseVariable("_BrandId")]
        public int BrandId
        {
            get { return _BrandId; }
            set { _BrandId = value; }
        }
        [IndexAttribute]
        private string _CustomerId;
        /// <summary>
        /// CustomerId is the string part of the three-part key. A null value is not refused here.
        /// </summary>
        [Key]
        [UseVariable("_CustomerId")]
        public string CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }
        /// <summary>
        /// The two prices are nullable decimals, so a missing price stays null instead of becoming
        /// 0. Code that sums prices must skip or default the nulls.
        /// </summary>
        private decimal? _RetailPrice;
        [UseVariable("_RetailPrice")]
        public decimal? RetailPrice
        {
            get { return _RetailPrice; }
            set { _RetailPrice = value; }
        }
        private decimal? _WholeSaleSPrice;
        [UseVariable("_WholeSaleSPrice")]
        public decimal? WholeSaleSPrice
        {
            get { return _WholeSaleSPrice; }
            set { _WholeSaleSPrice = value; }
        }
        /// <summary>
        /// Activity is a nullable bool and can be true, false or null. The plain bool Active below
        /// falls back to false instead.
        /// </summary>
        private bool? _Activity;
        [UseVariable("_Activity")]
        public bool? Activity
        {
            get { return _Activity; }
            set { _Activity = value; }
        }
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }
            set { _Syncable = value; }
        }
        private bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        [IndexAttribute]
        private DateTime _TransDate;
        /// <summary>
        /// TransDate keeps its full DateTime value as a key part. For example, 09:00 and 14:00 on
        /// the same day give two different keys.
        /// </summary>
        [Key]
        [UseVariable("_TransDate")]
        public DateTime TransDate
        {
            get { return _TransDate; }
            set { _TransDate = value; }
        }
        private DateTime? _StartDateTime;
        [UseVariable("_StartDateTime")]
        public DateTime? StartDateTime
        {
            get { return _StartDateTime; }
            set { _StartDateTime = value; }
        }
        private DateTime? _EndDateTime;
        [UseVariable("_EndDateTime")]
        public DateTime? EndDateTime
        {
            get { return _EndDateTime; }
            set { _EndDateTime = value; }
        }
        private string _VisitDetailNo;
        [UseVariable("_VisitDetailNo")]
        public string VisitDetailNo
        {
            get { return _VisitDetailNo; }
            set { _VisitDetailNo = value; }
        }
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        public CompetitiveAnalysis() { }
    }
}
