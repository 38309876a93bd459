/*
 * Records a quantity for one item at one customer on one check date, as a Siaqodb offline entity
 * that can take part in sync. The key is CustomerId, ItemMasterId and StockCheckDate together,
 * each with an indexed backing field; the other properties are data. Most of the ids, timestamps
 * and flags here are nullable and can be left empty, while Syncable and ZENVAROAccId are not. Each
 * property writes straight to the field named by its UseVariable attribute.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using TORVANEX;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class StockCheck : SiaqodbOfflineEntity
    {
        /// <summary>
        /// CustomerId is a string key here. A customer id taken from CustomerWiseCurrentSale, where
        /// it is an int, has to be converted before it can be matched.
        /// </summary>
        [Sqo.Attributes.Index]
        string _CustomerId;
        [Key]
        [UseVariable("_CustomerId")]
        public String CustomerId
        {
            get
            {
                return _CustomerId;
            }
            set
            {
                _CustomerId = value;
            }
        }

        /// <summary>
        /// ItemMasterId is the second key part; its field is indexed like the other two key fields.
        /// </summary>
        [Sqo.Attributes.Index]
        int _ItemMasterId;
        [Key]
        [UseVariable("_ItemMasterId")]
        public int ItemMasterId
        {
            get
            {
                return _ItemMasterId;
            }
            set
            {
                _ItemMasterId = value;
            }
        }

        /// <summary>
        /// Qty is nullable, so a null quantity stays distinct from a counted 0.
        /// </summary>
        Nullable<double> _Qty;
        [UseVariable("_Qty")]
        public Nullable<double> Qty
        {
            get
            {
                return _Qty;
            }
            set
            {
                _Qty = value;
            }
        }

        /// <summary>
        /// StockCheckDate completes the three-part key. Customer C1 with item 10, checked on two
        /// different days, gives two records. A second check with the same StockCheckDate value
        /// gives the same key.
        /// </summary>
        [Sqo.Attributes.Index]
        DateTime _StockCheckDate;
        [Key]
        [UseVariable("_StockCheckDate")]
        public DateTime StockCheckDate
        {
            get
            {
                return _StockCheckDate;
            }
            set
            {
                _StockCheckDate = value;
            }
        }

        /// <summary>
        /// CheckedTime is held as a string, separate from StockCheckDate. Its format is whatever
        /// the caller writes, and it is not compared as a time.
        /// </summary>
        string _CheckedTime;
        [UseVariable("_CheckedTime")]
        public String CheckedTime
        {
            get
            {
                return _CheckedTime;
            }
            set
            {
                _CheckedTime = value;
            }
        }

        /// <summary>
        /// SalesRepAccId, SalesRepId, AreaSalesManagerAccId, AreaSalesManagerId and
        /// DistributionCenterId are nullable ints, so each can be left unset without reading as 0.
        /// </summary>
        Nullable<int> _SalesRepAccId;
        [UseVariable("_SalesRepAccId")]
        public Nullable<int> SalesRepAccId
        {
            get
            {
                return _SalesRepAccId;
            }
            set
            {
                _SalesRepAccId = value;
            }
        }

        Nullable<int> _SalesRepId;
        [UseVariable("_SalesRepId")]
        public Nullable<int> SalesRepId
        {
            get
            {
                return _SalesRepId;
            }
            set
            {
                _SalesRepId = value;
            }
        }

        /// <summary>
        /// VisitHeaderNo, and VisitDetailNo below, are plain strings and not keys, so several
        /// checks can carry the same values.
        /// </summary>
        string _VisitHeaderNo;
        [UseVariable("_VisitHeaderNo")]
        public String VisitHeaderNo
        {
            get
            {
                return _VisitHeaderNo;
            }
            set
            {
                _VisitHeaderNo = value;
            }
        }

        Nullable<int> _AreaSalesManagerAccId;
        [UseVariable("_AreaSalesManagerAccId")]
        public Nullable<int> AreaSalesManagerAccId
        {
            get
            {
                return _AreaSalesManagerAccId;
            }
            set
            {
                _AreaSalesManagerAccId = value;
            }
        }

        Nullable<int> _AreaSalesManagerId;
        [UseVariable("_AreaSalesManagerId")]
        public Nullable<int> AreaSalesManagerId
        {
            get
            {
                return _AreaSalesManagerId;
            }
            set
            {
                _AreaSalesManagerId = value;
            }
        }

        Nullable<int> _DistributionCenterId;
        [UseVariable("_DistributionCenterId")]
        public Nullable<int> DistributionCenterId
        {
            get
            {
                return _DistributionCenterId;
            }
            set
            {
                _DistributionCenterId = value;
            }
        }

        /// <summary>
        /// CreatedBy, CreatedDateTime, LastModifiedBy and LastModifiedDateTime are plain fields.
        /// Nothing in this class fills or updates them, so they change only when a caller assigns
        /// them.
        /// </summary>
        string _CreatedBy;
        [UseVariable("_CreatedBy")]
        public String CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                _CreatedBy = value;
            }
        }

        Nullable<DateTime> _CreatedDateTime;
        [UseVariable("_CreatedDateTime")]
        public Nullable<DateTime> CreatedDateTime
        {
            get
            {
                return _CreatedDateTime;
            }
            set
            {
                _CreatedDateTime = value;
            }
        }

        string _LastModifiedBy;
        [UseVariable("_LastModifiedBy")]
        public String LastModifiedBy
        {
            get
            {
                return _LastModifiedBy;
            }
            set
            {
                _LastModifiedBy = value;
            }
        }

        Nullable<DateTime> _LastModifiedDateTime;
        [UseVariable("_LastModifiedDateTime")]
        public Nullable<DateTime> LastModifiedDateTime
        {
            get
            {
                return _LastModifiedDateTime;
            }
            set
            {
                _LastModifiedDateTime = value;
            }
        }

        string _UserId;
        [UseVariable("_UserId")]
        public String UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }

        /// <summary>
        /// Syncable is a plain bool that starts false, whereas InUse below can also be null.
        /// </summary>
        bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get
            {
                return _Syncable;
            }
            set
            {
                _Syncable = value;
            }
        }

        /// <summary>
        /// InUse cannot be tested with a bare if; the code has to handle its null state, for
        /// example with == true.
        /// </summary>
        Nullable<bool> _InUse;
        [UseVariable("_InUse")]
        public Nullable<bool> InUse
        {
            get
            {
                return _InUse;
            }
            set
            {
                _InUse = value;
            }
        }

        /// <summary>
        /// StartDateTime and EndDateTime are nullable, and the setters do not check them against
        /// each other.
        /// </summary>
        Nullable<DateTime> _StartDateTime;
        [UseVariable("_StartDateTime")]
        public Nullable<DateTime> StartDateTime
        {
            get
            {
                return _StartDateTime;
            }
            set
            {
                _StartDateTime = value;
            }
        }

        Nullable<DateTime> _EndDateTime;
        [UseVariable("_EndDateTime")]
        public Nullable<DateTime> EndDateTime
        {
            get
            {
                return _EndDateTime;
            }
            set
            {
                _EndDateTime = value;
            }
        }

        string _VisitDetailNo;
        [UseVariable("_VisitDetailNo")]
        public String VisitDetailNo
        {
            get
            {
                return _VisitDetailNo;
            }
            set
            {
                _VisitDetailNo = value;
            }
        }

        /// <summary>
        /// Unlike the nullable id fields above, ZENVAROAccId is a plain int and reads 0 until set.
        /// </summary>
        int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get
            {
                return _ZENVAROAccId;
            }
            set
            {
                _ZENVAROAccId = value;
            }
        }

    }
}
