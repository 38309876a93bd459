/*
 * Describes one cheque collection as an offline Siaqodb entity that the sync layer keys by its
 * string ChequeCollectionNo. Each public property is a plain getter and setter over one private
 * field, and its UseVariable attribute names that field so the database can map the property to
 * it. The class only holds state: it computes nothing and keeps no two fields consistent, so
 * callers decide every value, including the amounts, dates and status flags.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;

namespace TORVANEX
{
    public class ChequeCollection : SiaqodbOfflineEntity
    {
        /// <summary>
        /// Indexed and also used as the [Key]; as a string it reads null until set, and nothing
        /// here checks it for emptiness or uniqueness.
        /// </summary>
        [IndexAttribute]
        string _ChequeCollectionNo;
        string _ChqRtnPaymentNo;
        /// <summary>
        /// The int ids from here down to _DistributionCenterId, and likewise _PaymentTypeId,
        /// _BankId and _ChequeTypeId, read 0 when unset, which looks the same as a stored id of 0;
        /// _VisitHeaderNo in between is a string and reads null instead.
        /// </summary>
        int _CustomerID;
        int _RouteID;
        int _SalesRepAccId;
        int _SalesRepId;
        string _VisitHeaderNo; 
        int _AreaSalesManagerAccId;
        int _AreaSalesManagerId;
        int _DistributionCenterId;
        int _PaymentTypeId;
        /// <summary>
        /// Settle, the three cheque flags below and _Deleted are independent bools, so nothing
        /// stops, say, ChequeReturn and CancelChequeReturn from both being true.
        /// </summary>
        bool _Settle;
        string _ChequeNo;
        int _BankId;
        int _ChequeTypeId;
        bool _ChequeReturn;
        bool _CancelChequeReturn;
        bool _ChequeDeposit;
        /// <summary>
        /// DepositedBy and DepositedDateTime read null until set; ChequeDeposit is not derived from
        /// them, so the flag and these fields can disagree unless the caller sets them together.
        /// </summary>
        string _DepositedBy;
        DateTime? _DepositedDateTime;
        /// <summary>
        /// Three-state flag: null means never set, which is distinct from an explicit false.
        /// </summary>
        bool? _ManualCheqCollection;
        /// <summary>
        /// Amount is non-nullable and reads 0 when unset, while _BalanceAmount is nullable, so a
        /// missing balance is null rather than 0; nothing here derives one from the other, e.g.
        /// setting Amount to 500 leaves BalanceAmount null.
        /// </summary>
        decimal _Amount;
        decimal? _BalanceAmount;
        /// <summary>
        /// Non-nullable, so an unset post-dated date reads DateTime.MinValue rather than null.
        /// </summary>
        DateTime _PostDatedDate;
        /// <summary>
        /// The settled date and time are split: the date is a nullable DateTime, the time is free
        /// text with no enforced format, and neither changes when Settle does.
        /// </summary>
        DateTime? _SettledDate;
        string _SettledTime;
        string _Remark;
        string _ReceiptNo;
        /// <summary>
        /// Plain counter with no increment logic here; it starts at 0 and holds whatever the caller
        /// writes, including negatives.
        /// </summary>
        int _ReceiptPrintCount;
        bool _Deleted;
        /// <summary>
        /// _TransDate and _VisitDate are non-nullable and read DateTime.MinValue if never assigned.
        /// </summary>
        DateTime _TransDate;
        /// <summary>
        /// Kept as strings with no parsing or format check, so leading zeros in these codes survive
        /// as written.
        /// </summary>
        string _CellId;
        string _MCC;
        string _LAC;
        /// <summary>
        /// Coordinates are single-precision floats: near 80 degrees neighbouring float values
        /// differ by about 7.6e-6 degrees, so finer positions are rounded, and null means no value
        /// was stored.
        /// </summary>
        float? _GPSLat;
        float? _GPSLong;
        string _UserId;
        /// <summary>
        /// Stored flag only; nothing in this class reads it to decide what is synced.
        /// </summary>
        bool _Syncable;
        string _ERPCusCode;
        DateTime _VisitDate;
        int _ZENVAROAccId;

        /// <summary>
        /// [Key] here plus the index on the field: the sync layer identifies the record by this
        /// value, and lookups by it can use the index.
        /// </summary>
        [UseVariable("_ChequeCollectionNo")]
        [Key]
        public string ChequeCollectionNo
        {
            get { return this._ChequeCollectionNo; }
            set { this._ChequeCollectionNo = value; }
        }

        [UseVariable("_ChqRtnPaymentNo")]
        public string ChqRtnPaymentNo
        {
            get { return this._ChqRtnPaymentNo; }
            set { this._ChqRtnPaymentNo = value; }
        }

        [UseVariable("_CustomerID")]
        public int CustomerID
        {
            get { return this._CustomerID; }
            set { this._CustomerID = value; }
        }

        [UseVariable("_RouteID")]
        public int RouteID
        {
            get { return this._RouteID; }
            set { this._RouteID = value; }
        }

        [UseVariable("_SalesRepAccId")]
        public int SalesRepAccId
        {
            get { return this._SalesRepAccId; }
            set { this._SalesRepAccId = value; }
        }

        [UseVariable("_SalesRepId")]
        public int SalesRepId
        {
            get { return this._SalesRepId; }
            set { this._SalesRepId = value; }
        } 

        [UseVariable("_VisitHeaderNo")]
        public string VisitHeaderNo
        {
            get { return this._VisitHeaderNo; }
            set { this._VisitHeaderNo = value; }
        }

        [UseVariable("_AreaSalesManagerAccId")]
        public int AreaSalesManagerAccId
        {
            get { return this._AreaSalesManagerAccId; }
            set { this._AreaSalesManagerAccId = value; }
        }

        [UseVariable("_AreaSalesManagerId")]
        public int AreaSalesManagerId
        {
            get { return this._AreaSalesManagerId; }
            set { this._AreaSalesManagerId = value; }
        }

        [UseVariable("_DistributionCenterId")]
        public int DistributionCenterId
        {
            get { return this._DistributionCenterId; }
            set { this._DistributionCenterId = value; }
        }

        [UseVariable("_PaymentTypeId")]
        public int PaymentTypeId
        {
            get { return this._PaymentTypeId; }
            set { this._PaymentTypeId = value; }
        }

        [UseVariable("_Settle")]
        public bool Settle
        {
            get { return this._Settle; }
            set { this._Settle = value; }
        }

        [UseVariable("_ChequeNo")]
        public string ChequeNo
        {
            get { return this._ChequeNo; }
            set { this._ChequeNo = value; }
        }

        [UseVariable("_BankId")]
        public int BankId
        {
            get { return this._BankId; }
            set { this._BankId = value; }
        }

        [UseVariable("_ChequeTypeId")]
        public int ChequeTypeId
        {
            get { return this._ChequeTypeId; }
            set { this._ChequeTypeId = value; }
        }

        [UseVariable("_ChequeReturn")]
        public bool ChequeReturn
        {
            get { return this._ChequeReturn; }
            set { this._ChequeReturn = value; }
        }

        [UseVariable("_CancelChequeReturn")]
        public bool CancelChequeReturn
        {
            get { return this._CancelChequeReturn; }
            set { this._CancelChequeReturn = value; }
        }

        [UseVariable("_ChequeDeposit")]
        public bool ChequeDeposit
        {
            get { return this._ChequeDeposit; }
            set { this._ChequeDeposit = value; }
        }

        [UseVariable("_DepositedBy")]
        public string DepositedBy
        {
            get { return this._DepositedBy; }
            set { this._DepositedBy = value; }
        }

        [UseVariable("_DepositedDateTime")]
        public DateTime? DepositedDateTime
        {
            get { return this._DepositedDateTime; }
            set { this._DepositedDateTime = value; }
        }

        [UseVariable("_ManualCheqCollection")]
        public bool? ManualCheqCollection
        {
            get { return this._ManualCheqCollection; }
            set { this._ManualCheqCollection = value; }
        }

        [UseVariable("_Amount")]
        public decimal Amount
        {
            get { return this._Amount; }
            set { this._Amount = value; }
        }

        /// <summary>
        /// The setter accepts any value, including negatives or a balance above Amount; no
        /// validation happens here.
        /// </summary>
        [UseVariable("_BalanceAmount")]
        public decimal? BalanceAmount
        {
            get { return this._BalanceAmount; }
            set { this._BalanceAmount = value; }
        }

        [UseVariable("_PostDatedDate")]
        public DateTime PostDatedDate
        {
            get { return this._PostDatedDate; }
            set { this._PostDatedDate = value; }
        }

        [UseVariable("_SettledDate")]
        public DateTime? SettledDate
        {
            get { return this._SettledDate; }
            set { this._SettledDate = value; }
        }

        [UseVariable("_SettledTime")]
        public string SettledTime
        {
            get { return this._SettledTime; }
            set { this._SettledTime = value; }
        }

        [UseVariable("_Remark")]
        public string Remark
        {
            get { return this._Remark; }
            set { this._Remark = value; }
        }

        [UseVariable("_ReceiptNo")]
        public string ReceiptNo
        {
            get { return this._ReceiptNo; }
            set { this._ReceiptNo = value; }
        }

        [UseVariable("_ReceiptPrintCount")]
        public int ReceiptPrintCount
        {
            get { return this._ReceiptPrintCount; }
            set { this._ReceiptPrintCount = value; }
        }

        [UseVariable("_Deleted")]
        public bool Deleted
        {
            get { return this._Deleted; }
            set { this._Deleted = value; }
        }

        [UseVariable("_TransDate")]
        public DateTime TransDate
        {
            get { return this._TransDate; }
            set { this._TransDate = value; }
        }

        [UseVariable("_CellId")]
        public string CellId
        {
            get { return this._CellId; }
            set { this._CellId = value; }
        }

        [UseVariable("_MCC")]
        public string MCC
        {
            get { return this._MCC; }
            set { this._MCC = value; }
        }

        [UseVariable("_LAC")]
        public string LAC
        {
            get { return this._LAC; }
            set { this._LAC = value; }
        }

        /// <summary>
        /// Setting only one of GPSLat and GPSLong leaves the other null; the class treats them as
        /// separate values.
        /// </summary>
        [UseVariable("_GPSLat")]
        public float? GPSLat
        {
            get { return this._GPSLat; }
            set { this._GPSLat = value; }
        }

        [UseVariable("_GPSLong")]
        public float? GPSLong
        {
            get { return this._GPSLong; }
            set { this._GPSLong = value; }
        }

        [UseVariable("_UserId")]
        public string UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }

        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return this._Syncable; }
            set { this._Syncable = value; }
        }

        /// <summary>
        /// Stored as free text alongside the int CustomerID, and the two are not cross-checked.
        /// </summary>
        [UseVariable("_ERPCusCode")]
        public string ERPCusCode
        {
            get { return this._ERPCusCode; }
            set { this._ERPCusCode = value; }
        }

        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return this._VisitDate; }
            set { this._VisitDate = value; }
        }

        /// <summary>
        /// ZENVAROAccId is non-nullable and reads 0 when it has never been set.
        /// </summary>
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return this._ZENVAROAccId; }
            set { this._ZENVAROAccId = value; }
        }
    }
}
