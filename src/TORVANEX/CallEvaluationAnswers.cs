/*
 * Defines a record that holds one answer to a numbered question, tagged with a customer, a user, a
 * date, a visit detail number and optional start and end times. The class derives from
 * SiaqodbOfflineEntity, so the Siaqodb sync provider can keep it in the local database and carry
 * it through Microsoft Sync Framework. Each public property reads and writes its own private
 * field, with no checks or derived values. Each UseVariable attribute names that field, so queries
 * written against the property can be matched to stored data.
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
    /// CallEvaluationAnswers Data Object
    /// </summary>
    public class CallEvaluationAnswers : SiaqodbOfflineEntity
    {
        /// <summary>
        /// The index goes on the private field, not the property, because Siaqodb stores and
        /// indexes fields. Lookups by CalEvalId use this index.
        /// </summary>
        [IndexAttribute]
        private string _CalEvalId;
        /// <summary>
        /// CalEvalId is the only [Key] property, so this one string identifies a record. The setter
        /// accepts null or a repeated value without complaint.
        /// </summary>
        [Key]
        [UseVariable("_CalEvalId")]
        public string CalEvalId
        {
            get { return _CalEvalId; }
            set { _CalEvalId = value; }
        }
        private string _CustomerId;
        [UseVariable("_CustomerId")]
        public string CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }
        private int _QuestionId;
        [UseVariable("_QuestionId")]
        public int QuestionId
        {
            get { return _QuestionId; }
            set { _QuestionId = value; }
        }
        private string _Answer;
        [UseVariable("_Answer")]
        public string Answer
        {
            get { return _Answer; }
            set { _Answer = value; }
        }
        /// <summary>
        /// Date is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// StartDateTime and EndDateTime below read as null instead.
        /// </summary>
        private DateTime _Date;
        [UseVariable("_Date")]
        public DateTime Date
        {
            get { return _Date; }
            set { _Date = value; }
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
        /// <summary>
        /// ZENVAROAccId is a non-nullable int, so a row that is never assigned one holds 0 rather than
        /// null.
        /// </summary>
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        /// <summary>
        /// The empty public constructor lets instances be created without arguments and then filled
        /// through the setters. Every field starts at its type's default.
        /// </summary>
        public CallEvaluationAnswers() { }
    }
}
