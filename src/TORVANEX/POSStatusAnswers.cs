/*
 * Defines a record holding one answer to a numbered question, tagged with a customer, a user, a
 * date, a remark, a visit detail number and optional start and end times. It has the same fields
 * as CallEvaluationAnswers apart from its key name and the extra Remark. As a
 * SiaqodbOfflineEntity, it can be stored locally and synchronised by the Siaqodb sync provider.
 * Each property wraps the private field named in its UseVariable attribute.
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
    /// POSStatusAnswers Data Object
    /// </summary>
    public class POSStatusAnswers : SiaqodbOfflineEntity
    {
        /// <summary>
        /// POSId is the only indexed field and the only [Key], so identity rests on it alone.
        /// CustomerId and QuestionId are ordinary fields.
        /// </summary>
        [IndexAttribute]
        private string _POSId;
        [Key]
        [UseVariable("_POSId")]
        public string POSId
        {
            get { return _POSId; }
            set { _POSId = value; }
        }
        private string _CustomerId;
        [UseVariable("_CustomerId")]
        public string CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }
        /// <summary>
        /// QuestionId is a plain int and reads as 0 until it is set.
        /// </summary>
        private int _QuestionId;
        [UseVariable("_QuestionId")]
        public int QuestionId
        {
            get { return _QuestionId; }
            set { _QuestionId = value; }
        }
        /// <summary>
        /// Answer is free text. This class does not parse it or check it against the question.
        /// </summary>
        private string _Answer;
        [UseVariable("_Answer")]
        public string Answer
        {
            get { return _Answer; }
            set { _Answer = value; }
        }
        /// <summary>
        /// Date is non-nullable and reads as DateTime.MinValue until assigned. The start and end
        /// times below read as null instead.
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
        /// <summary>
        /// Remark is the one field CallEvaluationAnswers lacks. It is a plain string that may be
        /// null.
        /// </summary>
        private string _Remark;
        [UseVariable("_Remark")]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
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

        /// <summary>
        /// The empty constructor leaves every field at its default, so the key stays null until
        /// POSId is set.
        /// </summary>
        public POSStatusAnswers() { }
    }
}
