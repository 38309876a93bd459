/*
 * Holds one credit-evaluation row as a SiaqodbOfflineEntity, so it can be stored locally and
 * synced. Three properties carry [Key], each with an indexed backing field: OTNo, ItemMasterId and
 * CreditEvalDate, so a record is identified by all three together. The other properties are
 * unchecked pass-throughs to the fields named in their UseVariable attributes. The quantities,
 * InUse and the start and end times are nullable and can stay empty.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class CreditEvaluation : SiaqodbOfflineEntity
    {
            /// <summary>
            /// OTNo is the first part of the composite key. The same OTNo can appear in many
            /// records as long as the item or the date differs.
            /// </summary>
            [Sqo.Attributes.Index]
            string _OTNo;
            [Key]
            [UseVariable("_OTNo")]
            public String OTNo
            {
                get
                {
                    return _OTNo;
                }
                set
                {
                    _OTNo = value;
                }
            }

            /// <summary>
            /// ItemMasterId is the second key part. Take OTNo A with item 5 on one date, and OTNo A
            /// with item 5 on the next date: they differ in CreditEvalDate, so they are two
            /// separate records.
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
            /// CurrentQty and PotentialQty are nullable doubles, so an empty quantity is kept apart
            /// from 0 and is not read as zero.
            /// </summary>
            Nullable<double> _CurrentQty;
            [UseVariable("_CurrentQty")]
            public Nullable<double> CurrentQty
            {
                get
                {
                    return _CurrentQty;
                }
                set
                {
                    _CurrentQty = value;
                }
            }

            Nullable<double> _PotentialQty;
            [UseVariable("_PotentialQty")]
            public Nullable<double> PotentialQty
            {
                get
                {
                    return _PotentialQty;
                }
                set
                {
                    _PotentialQty = value;
                }
            }

            /// <summary>
            /// CreditEvalDate completes the key. It is a full DateTime, so two evaluations for the
            /// same OTNo and item that differ only by time of day still compare as different
            /// values.
            /// </summary>
            [Sqo.Attributes.Index]
            DateTime _CreditEvalDate;
            [Key]
            [UseVariable("_CreditEvalDate")]
            public DateTime CreditEvalDate
            {
                get
                {
                    return _CreditEvalDate;
                }
                set
                {
                    _CreditEvalDate = value;
                }
            }

            /// <summary>
            /// InUse is a nullable bool with three states: true, false and null. A bare if on it
            /// will not compile until the null case is handled, for example with == true.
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
            /// Syncable is non-nullable and starts false on a new object.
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
            /// ZENVAROAccId is an int and reads 0 until assigned, unlike the nullable fields above.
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
