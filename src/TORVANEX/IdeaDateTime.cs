/*
 * Defines a record of start and end times for one OTNo on one visit date, with the related
 * VisitDetailNo, a user, and Active and Syncable flags. Deriving from SiaqodbOfflineEntity lets
 * the Siaqodb sync provider store and synchronise it. Each property wraps the private field named
 * in its UseVariable attribute.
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
    /// IdeaDateTime Data Object
    /// </summary>
    public class IdeaDateTime : SiaqodbOfflineEntity
    {
        /// <summary>
        /// OTNo and VisitDate both carry [Key] and an index on their fields, so a record is
        /// identified by the pair and not by OTNo alone.
        /// </summary>
        [IndexAttribute]
        private string _OTNo;
        [Key]
        [UseVariable("_OTNo")]
        public string OTNo
        {
            get { return _OTNo; }
            set { _OTNo = value; }
        }
        /// <summary>
        /// StartDateTime and EndDateTime are nullable and independent. Nothing here requires both
        /// to be set or the end to come after the start.
        /// </summary>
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
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        /// <summary>
        /// VisitDate includes the time of day as a key part. For example, 09:00 and 10:00 on the
        /// same date with the same OTNo form two separate keys.
        /// </summary>
        [IndexAttribute]
        private DateTime _VisitDate;
        [Key]
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return _VisitDate; }
            set { _VisitDate = value; }
        }
        private string _VisitDetailNo;
        [UseVariable("_VisitDetailNo")]
        public string VisitDetailNo
        {
            get { return _VisitDetailNo; }
            set { _VisitDetailNo = value; }
        }
        /// <summary>
        /// Active and Syncable are plain bools that start as false.
        /// </summary>
        private bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        private bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }
            set { _Syncable = value; }
        }
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        public IdeaDateTime() { }
    }
}
