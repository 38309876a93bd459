/*
 * Holds one business-development entry as a Siaqodb object that can be stored locally and synced,
 * by inheriting SiaqodbOfflineEntity. Each property is a plain pass-through to a private field.
 * Each property's UseVariable attribute names that field and links the property to it, so the
 * string must match the field name exactly. BusinessDevId is the one key, and its field is
 * indexed; the other properties are data. No property checks or converts its value, so any rules
 * on these values have to be kept by the code that fills the object.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class BusinessDevelopment : SiaqodbOfflineEntity
    {
        /// <summary>
        /// The index is on the backing field that the [Key] property below reads and writes, so
        /// lookups by this id can use it.
        /// </summary>
        [Sqo.Attributes.Index]
        string _BusinessDevId;
        /// <summary>
        /// BusinessDevId is the only [Key] on this type. Being a string, it holds null until a
        /// caller assigns it.
        /// </summary>
        [Key]
        [UseVariable("_BusinessDevId")]
        public String BusinessDevId
        {
            get
            {
                return _BusinessDevId;
            }
            set
            {
                _BusinessDevId = value;
            }
        }

        /// <summary>
        /// CustomerId is a string here, while CustomerWiseCurrentSale stores its CustomerId as an
        /// int, so matching the two takes a conversion.
        /// </summary>
        string _CustomerId;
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
        /// ActivityId is a plain int: an object where it was never set reads 0, and that cannot be
        /// told apart from a real 0.
        /// </summary>
        int _ActivityId;
        [UseVariable("_ActivityId")]
        public int ActivityId
        {
            get
            {
                return _ActivityId;
            }
            set
            {
                _ActivityId = value;
            }
        }

        string _Remark;
        [UseVariable("_Remark")]
        public String Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
            }
        }

        string _Other1;
        [UseVariable("_Other1")]
        public String Other1
        {
            get
            {
                return _Other1;
            }
            set
            {
                _Other1 = value;
            }
        }

        string _Other2;
        [UseVariable("_Other2")]
        public String Other2
        {
            get
            {
                return _Other2;
            }
            set
            {
                _Other2 = value;
            }
        }

        /// <summary>
        /// Date is a non-nullable DateTime, so an object that never had it assigned holds
        /// DateTime.MinValue rather than null. StartDateTime and EndDateTime below are nullable and
        /// can be left empty.
        /// </summary>
        DateTime _Date;
        [UseVariable("_Date")]
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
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
        /// Syncable and Active are plain bools, so a new object reports false for both until a
        /// caller sets them.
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

        bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
            }
        }

        /// <summary>
        /// StartDateTime and EndDateTime are independent nullable values. The setters do not
        /// compare them, so either order can be stored, as can one without the other.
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

        /// <summary>
        /// Deleted is a separate flag from Active; setting one leaves the other unchanged.
        /// </summary>
        bool _Deleted;
        [UseVariable("_Deleted")]
        public bool Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                _Deleted = value;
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
        /// Like ActivityId, ZENVAROAccId is a non-nullable int and reads 0 until assigned.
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

        /// <summary>
        /// SyncVisitDate is also non-nullable and holds DateTime.MinValue if it is never set.
        /// </summary>
        DateTime _SyncVisitDate;
        [UseVariable("_SyncVisitDate")]
        public DateTime SyncVisitDate
        {
            get
            {
                return _SyncVisitDate;
            }
            set
            {
                _SyncVisitDate = value;
            }
        }

    }
}
