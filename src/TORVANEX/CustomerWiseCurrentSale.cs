/*
 * Holds one customer-and-item sales figure as a Siaqodb offline entity. CustomerId and
 * ItemMasterId are both keys with indexed fields, so a record is identified by the pair. ItemName,
 * ERPCusCode, SFACusId and the visit date are stored with it as plain values. Every property
 * writes straight to the field named in its UseVariable attribute, with no checks.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class CustomerWiseCurrentSale : SiaqodbOfflineEntity
    {
            /// <summary>
            /// CustomerId is an int here. StockCheck, BusinessDevelopment, SurveyMenuAnswers and
            /// TrainingCallAnswers keep their CustomerId as a string.
            /// </summary>
            [Sqo.Attributes.Index]
            int _CustomerId;
            [Key]
            [UseVariable("_CustomerId")]
            public int CustomerId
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
            /// ItemMasterId is the second key part. Customer 7 with item 3 and customer 7 with item
            /// 4 are separate records, while a second object for customer 7 and item 3 has the same
            /// key as the first.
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
            /// ItemName is stored on the record itself, and nothing in this class ties it to
            /// ItemMasterId.
            /// </summary>
            string _ItemName;
            [UseVariable("_ItemName")]
            public String ItemName
            {
                get
                {
                    return _ItemName;
                }
                set
                {
                    _ItemName = value;
                }
            }

            /// <summary>
            /// AvgQty is a non-nullable double, so a missing figure looks the same as 0.
            /// </summary>
            double _AvgQty;
            [UseVariable("_AvgQty")]
            public double AvgQty
            {
                get
                {
                    return _AvgQty;
                }
                set
                {
                    _AvgQty = value;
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

            string _ERPCusCode;
            [UseVariable("_ERPCusCode")]
            public String ERPCusCode
            {
                get
                {
                    return _ERPCusCode;
                }
                set
                {
                    _ERPCusCode = value;
                }
            }

            /// <summary>
            /// VisitDate is not part of the key, so it does not separate records that share a
            /// customer and an item. It reads DateTime.MinValue until set.
            /// </summary>
            DateTime _VisitDate;
            [UseVariable("_VisitDate")]
            public DateTime VisitDate
            {
                get
                {
                    return _VisitDate;
                }
                set
                {
                    _VisitDate = value;
                }
            }

            /// <summary>
            /// SFACusId and ZENVAROAccId below are plain ints and read 0 until set.
            /// </summary>
            int _SFACusId;
            [UseVariable("_SFACusId")]
            public int SFACusId
            {
                get
                {
                    return _SFACusId;
                }
                set
                {
                    _SFACusId = value;
                }
            }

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
