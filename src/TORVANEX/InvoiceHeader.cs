/*
 * Describes one invoice header as an offline Siaqodb entity that the sync layer keys by its string
 * InvoiceNo. Each public property is a bare getter and setter over a private field named in its
 * UseVariable attribute, so the database maps the property to that field. No member computes,
 * validates or links values: totals, discounts, credit figures, flags and counters hold exactly
 * what the caller assigns.
 */
using System;
using SiaqodbSyncProvider;
using Sqo.Attributes;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class InvoiceHeader : SiaqodbOfflineEntity
    {
        /// <summary>
        /// Indexed and used as the [Key]; as a string it reads null until set, and nothing here
        /// rejects an empty or repeated number.
        /// </summary>
        [IndexAttribute]
        string _InvoiceNo;
        /// <summary>
        /// ManualBillNo, ManualBilledBy and ManualBillDate are stored side by side but not tied
        /// together, so any of them may be set without the others.
        /// </summary>
        string _ManualBillNo;
        /// <summary>
        /// The invoice date is a non-nullable DateTime that reads DateTime.MinValue when unset,
        /// while the time of day is kept apart as free text with no enforced format.
        /// </summary>
        DateTime _InvoiceDate;
        string _InvoiceTime;
        /// <summary>
        /// The int ids from here to _DistributionCenterId read 0 when unset, which is
        /// indistinguishable from a stored id of 0; _VisitHeaderNo among them is a string and reads
        /// null.
        /// </summary>
        int _CustomerId;
        int _RouteId;
        int _SalesRepAccId;
        int _SalesRepId;
        int _AreaSalesManagerAccId;
        int _AreaSalesManagerId;
        string _VisitHeaderNo;
        int _DistributionCenterId;
        /// <summary>
        /// Nullable ints, so a reading that was never captured stays null instead of 0.
        /// </summary>
        int? _DBSize;
        int? _Battery;
        /// <summary>
        /// Both credit usage figures are independent nullable decimals; nothing here derives the
        /// after value from the before value plus NetAmount.
        /// </summary>
        decimal? _CreditUsageBeforeInvoice;
        decimal? _CreditUsageAfterInvoice;
        /// <summary>
        /// Percentage and amount are stored separately and never derived from each other: setting
        /// InvDiscountPercentage to 5 leaves InvDiscountAmount null until the caller writes it.
        /// </summary>
        decimal? _InvDiscountPercentage;
        decimal? _InvDiscountAmount;
        /// <summary>
        /// NetAmount and BalanceAmount are non-nullable and read 0 when unset; the class does not
        /// reduce BalanceAmount when Settle is set, nor keep it at or below NetAmount.
        /// </summary>
        decimal _NetAmount;
        decimal _BalanceAmount;
        bool _Settle;
        /// <summary>
        /// SyncableInvoice and _Syncable are two separate flags with no link between them; like
        /// _Settle and _Deleted they read false until set.
        /// </summary>
        bool _SyncableInvoice;
        /// <summary>
        /// PrintCount is a plain int starting at 0, whereas _ReceiptPrintCount below is nullable
        /// and starts at null; this class increments neither.
        /// </summary>
        int _PrintCount;
        bool _Deleted;
        string _ReceiptNo;
        int? _ReceiptPrintCount;
        /// <summary>
        /// Stored as text with no parsing, so any format the caller writes is kept as is.
        /// </summary>
        string _ReportedTime;
        string _ManualBilledBy;
        DateTime? _ManualBillDate;
        /// <summary>
        /// Single-precision coordinates: at about 80 degrees neighbouring float values are roughly
        /// 7.6e-6 degrees apart, so finer input is rounded; each reads null when unset.
        /// </summary>
        float? _GPSLat;
        float? _GPSLong;
        /// <summary>
        /// Nullable count: null means no count was stored, which is distinct from 0.
        /// </summary>
        int? _SatelliteCount;
        /// <summary>
        /// _VisitDetailNo and _InvoiceMade are free strings, and neither is checked against
        /// _VisitHeaderNo.
        /// </summary>
        string _VisitDetailNo;
        string _InvoiceMade;
        string _UserId;
        bool _Syncable;
        string _ERPCusCode;
        /// <summary>
        /// Nullable limit stored with the invoice; nothing here compares it with the credit usage
        /// figures or NetAmount.
        /// </summary>
        decimal? _CusCredLimit;
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until assigned.
        /// </summary>
        DateTime _VisitDate;
        /// <summary>
        /// Non-nullable int that reads 0 until assigned.
        /// </summary>
        int _ZENVAROAccId;

        [UseVariable("_InvoiceNo")]
        [Key]
        public string InvoiceNo
        {
            get { return this._InvoiceNo; }
            set { this._InvoiceNo = value; }
        }

        [UseVariable("_ManualBillNo")]
        public string ManualBillNo
        {
            get { return this._ManualBillNo; }
            set { this._ManualBillNo = value; }
        }

        [UseVariable("_InvoiceDate")]
        public DateTime InvoiceDate
        {
            get { return this._InvoiceDate; }
            set { this._InvoiceDate = value; }
        }

        [UseVariable("_InvoiceTime")]
        public string InvoiceTime
        {
            get { return this._InvoiceTime; }
            set { this._InvoiceTime = value; }
        }

        [UseVariable("_CustomerId")]
        public int CustomerId
        {
            get { return this._CustomerId; }
            set { this._CustomerId = value; }
        }

        [UseVariable("_RouteId")]
        public int RouteId
        {
            get { return this._RouteId; }
            set { this._RouteId = value; }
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

        [UseVariable("_VisitHeaderNo")]
        public string VisitHeaderNo
        {
            get { return this._VisitHeaderNo; }
            set { this._VisitHeaderNo = value; }
        }

        [UseVariable("_DistributionCenterId")]
        public int DistributionCenterId
        {
            get { return this._DistributionCenterId; }
            set { this._DistributionCenterId = value; }
        }

        [UseVariable("_DBSize")]
        public int? DBSize
        {
            get { return this._DBSize; }
            set { this._DBSize = value; }
        }

        [UseVariable("_Battery")]
        public int? Battery
        {
            get { return this._Battery; }
            set { this._Battery = value; }
        }

        [UseVariable("_CreditUsageBeforeInvoice")]
        public decimal? CreditUsageBeforeInvoice
        {
            get { return this._CreditUsageBeforeInvoice; }
            set { this._CreditUsageBeforeInvoice = value; }
        }

        [UseVariable("_CreditUsageAfterInvoice")]
        public decimal? CreditUsageAfterInvoice
        {
            get { return this._CreditUsageAfterInvoice; }
            set { this._CreditUsageAfterInvoice = value; }
        }

        [UseVariable("_InvDiscountPercentage")]
        public decimal? InvDiscountPercentage
        {
            get { return this._InvDiscountPercentage; }
            set { this._InvDiscountPercentage = value; }
        }

        [UseVariable("_InvDiscountAmount")]
        public decimal? InvDiscountAmount
        {
            get { return this._InvDiscountAmount; }
            set { this._InvDiscountAmount = value; }
        }

        [UseVariable("_NetAmount")]
        public decimal NetAmount
        {
            get { return this._NetAmount; }
            set { this._NetAmount = value; }
        }

        [UseVariable("_BalanceAmount")]
        public decimal BalanceAmount
        {
            get { return this._BalanceAmount; }
            set { this._BalanceAmount = value; }
        }

        [UseVariable("_Settle")]
        public bool Settle
        {
            get { return this._Settle; }
            set { this._Settle = value; }
        }

        [UseVariable("_SyncableInvoice")]
        public bool SyncableInvoice
        {
            get { return this._SyncableInvoice; }
            set { this._SyncableInvoice = value; }
        }

        [UseVariable("_PrintCount")]
        public int PrintCount
        {
            get { return this._PrintCount; }
            set { this._PrintCount = value; }
        }

        [UseVariable("_Deleted")]
        public bool Deleted
        {
            get { return this._Deleted; }
            set { this._Deleted = value; }
        }

        /// <summary>
        /// ReceiptNo is independent of InvoiceNo and reads null until set.
        /// </summary>
        [UseVariable("_ReceiptNo")]
        public string ReceiptNo
        {
            get { return this._ReceiptNo; }
            set { this._ReceiptNo = value; }
        }

        [UseVariable("_ReceiptPrintCount")]
        public int? ReceiptPrintCount
        {
            get { return this._ReceiptPrintCount; }
            set { this._ReceiptPrintCount = value; }
        }

        [UseVariable("_ReportedTime")]
        public string ReportedTime
        {
            get { return this._ReportedTime; }
            set { this._ReportedTime = value; }
        }

        [UseVariable("_ManualBilledBy")]
        public string ManualBilledBy
        {
            get { return this._ManualBilledBy; }
            set { this._ManualBilledBy = value; }
        }

        [UseVariable("_ManualBillDate")]
        public DateTime? ManualBillDate
        {
            get { return this._ManualBillDate; }
            set { this._ManualBillDate = value; }
        }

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

        [UseVariable("_SatelliteCount")]
        public int? SatelliteCount
        {
            get { return this._SatelliteCount; }
            set { this._SatelliteCount = value; }
        }

        [UseVariable("_VisitDetailNo")]
        public string VisitDetailNo
        {
            get { return this._VisitDetailNo; }
            set { this._VisitDetailNo = value; }
        }
        
        [UseVariable("_InvoiceMade")]
        public string InvoiceMade
        {
            get { return this._InvoiceMade; }
            set { this._InvoiceMade = value; }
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

        [UseVariable("_ERPCusCode")]
        public string ERPCusCode
        {
            get { return this._ERPCusCode; }
            set { this._ERPCusCode = value; }
        }

        [UseVariable("_CusCredLimit")]
        public decimal? CusCredLimit
        {
            get { return this._CusCredLimit; }
            set { this._CusCredLimit = value; }
        }

        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return this._VisitDate; }
            set { this._VisitDate = value; }
        }

        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return this._ZENVAROAccId; }
            set { this._ZENVAROAccId = value; }
        }
    }
}
