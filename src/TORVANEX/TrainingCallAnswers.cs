/*
 * Stores one answer given during a training call as a Siaqodb offline entity. TrainingCallId is
 * the sole key, and its field is indexed; customer, question, outlet and sales rep are plain data.
 * The layout follows SurveyMenuAnswers, adding OutletNo and SalesRepId and leaving out
 * VisitDetailNo. Each property stores straight to the field named in its UseVariable attribute.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class TrainingCallAnswers : SiaqodbOfflineEntity
    {
            /// <summary>
            /// TrainingCallId alone is the key, so answers to different questions in one call share
            /// a key unless each gets its own TrainingCallId.
            /// </summary>
            [Sqo.Attributes.Index]
            string _TrainingCallId;
            [Key]
            [UseVariable("_TrainingCallId")]
            public String TrainingCallId
            {
                get
                {
                    return _TrainingCallId;
                }
                set
                {
                    _TrainingCallId = value;
                }
            }

            /// <summary>
            /// CustomerId, and OutletNo further down, are both strings held side by side; this
            /// class does not relate one to the other.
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
            /// QuestionId reads 0 until set, and that 0 cannot be told apart from a real question
            /// id of 0.
            /// </summary>
            int _QuestionId;
            [UseVariable("_QuestionId")]
            public int QuestionId
            {
                get
                {
                    return _QuestionId;
                }
                set
                {
                    _QuestionId = value;
                }
            }

            /// <summary>
            /// Answer is stored exactly as given, with no check against the question.
            /// </summary>
            string _Answer;
            [UseVariable("_Answer")]
            public String Answer
            {
                get
                {
                    return _Answer;
                }
                set
                {
                    _Answer = value;
                }
            }

            /// <summary>
            /// Date is a non-nullable DateTime and defaults to DateTime.MinValue.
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
            /// Syncable, and Active below, are plain bools that start false.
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

            string _OutletNo;
            [UseVariable("_OutletNo")]
            public String OutletNo
            {
                get
                {
                    return _OutletNo;
                }
                set
                {
                    _OutletNo = value;
                }
            }

            /// <summary>
            /// SalesRepId is nullable, so a call with no rep recorded stays null rather than 0.
            /// </summary>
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
            /// Remark is free text stored as given, null included.
            /// </summary>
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

            /// <summary>
            /// StartDateTime and EndDateTime are nullable, and the setters accept any pair,
            /// including an end before the start.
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
            /// ZENVAROAccId is non-nullable and reads 0 until assigned.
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
