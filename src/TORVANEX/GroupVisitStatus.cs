/*
 * Defines a record of a group visit's status, keyed by VisitId. It holds a group number, a visit
 * date, a user, a productive flag, a reason, a remark and a separate sync visit date. It derives
 * from SiaqodbOfflineEntity for local storage and synchronisation by the Siaqodb sync provider.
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
    /// GroupVisitStatus Data Object
    /// </summary>
    public class GroupVisitStatus : SiaqodbOfflineEntity
    {
        /// <summary>
        /// VisitId is indexed and is the only [Key], so it alone identifies a record. GroupId is an
        /// ordinary field and plays no part in identity.
        /// </summary>
        [IndexAttribute]
        private string _VisitId;
        [Key]
        [UseVariable("_VisitId")]
        public string VisitId
        {
            get { return _VisitId; }
            set { _VisitId = value; }
        }
        private int _GroupId;
        [UseVariable("_GroupId")]
        public int GroupId
        {
            get { return _GroupId; }
            set { _GroupId = value; }
        }
        private DateTime _VisitDate;
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return _VisitDate; }
            set { _VisitDate = value; }
        }
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        /// <summary>
        /// Productive and ReasonId are nullable and independent. A reason can be stored whatever
        /// the flag holds.
        /// </summary>
        private bool? _Productive;
        [UseVariable("_Productive")]
        public bool? Productive
        {
            get { return _Productive; }
            set { _Productive = value; }
        }
        private int? _ReasonId;
        [UseVariable("_ReasonId")]
        public int? ReasonId
        {
            get { return _ReasonId; }
            set { _ReasonId = value; }
        }
        private string _Remark;
        [UseVariable("_Remark")]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        /// <summary>
        /// SyncVisitDate is a second non-nullable DateTime kept apart from VisitDate. Both read as
        /// DateTime.MinValue until they are assigned.
        /// </summary>
        private DateTime _SyncVisitDate;
        [UseVariable("_SyncVisitDate")]
        public DateTime SyncVisitDate
        {
            get { return _SyncVisitDate; }
            set { _SyncVisitDate = value; }
        }
        /// <summary>
        /// This record has no Active or Syncable field, unlike most others in the namespace.
        /// ZENVAROAccId reads as 0 when unset.
        /// </summary>
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        public GroupVisitStatus() { }
    }
}
