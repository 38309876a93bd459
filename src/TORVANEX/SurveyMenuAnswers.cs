/*
 * Stores one answer to a survey question as a Siaqodb offline entity. SurveyMenuId is its one key
 * and has an indexed field. Customer, question and date are therefore data and do not separate
 * records. Each property simply stores to the field named by its UseVariable attribute, with no
 * checks.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class SurveyMenuAnswers : SiaqodbOfflineEntity
    {
        /// <summary>
        /// SurveyMenuId alone is the key, and QuestionId is not part of it. If question 1 and
        /// question 2 for the same customer are given the same SurveyMenuId, the two share one key.
        /// </summary>
        [Sqo.Attributes.Index]
        string _SurveyMenuId;
        [Key]
        [UseVariable("_SurveyMenuId")]
        public String SurveyMenuId
        {
            get
            {
                return _SurveyMenuId;
            }
            set
            {
                _SurveyMenuId = value;
            }
        }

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
        /// QuestionId is a plain int and reads 0 if it is never set.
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
        /// Answer is free text; nothing here checks it against the question.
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
        /// Date is non-nullable and holds DateTime.MinValue until assigned, unlike StartDateTime
        /// and EndDateTime below.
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
        /// Syncable, and Active below, both start false on a new object.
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
        /// StartDateTime and EndDateTime are nullable and unchecked, so an answer can have either
        /// one, both or neither.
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
        /// VisitDetailNo is a plain string and has no index in this class.
        /// </summary>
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
        /// ZENVAROAccId reads 0 until assigned.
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
