/*
 * Defines a log entry keyed by RouteSyncHistoryNo. It records a user, a visit header number, a
 * transaction date, a sync type code, when and by whom the action was performed, and account
 * identifiers. As a SiaqodbOfflineEntity, it can be stored locally and synchronised by the Siaqodb
 * sync provider. Each property wraps the private field named in its UseVariable attribute. It
 * carries no Active or Syncable field.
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
    /// RouteSyncHistory Data Object
    /// </summary>
    public class RouteSyncHistory : SiaqodbOfflineEntity
    {
        /// <summary>
        /// RouteSyncHistoryNo is the single indexed [Key], so each entry needs its own string
        /// value.
        /// </summary>
        [IndexAttribute]
        private string _RouteSyncHistoryNo;
        [Key]
        [UseVariable("_RouteSyncHistoryNo")]
        public string RouteSyncHistoryNo
        {
            get { return _RouteSyncHistoryNo; }
            set { _RouteSyncHistoryNo = value; }
        }
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        /// <summary>
        /// DistributionCenterId and SalesRepAccId are nullable and may be absent. ZENVAROAccId is
        /// always an int and defaults to 0.
        /// </summary>
        private int? _DistributionCenterId;
        [UseVariable("_DistributionCenterId")]
        public int? DistributionCenterId
        {
            get { return _DistributionCenterId; }
            set { _DistributionCenterId = value; }
        }
        private string _VisitHeaderNo;
        [UseVariable("_VisitHeaderNo")]
        public string VisitHeaderNo
        {
            get { return _VisitHeaderNo; }
            set { _VisitHeaderNo = value; }
        }
        /// <summary>
        /// TransDate is non-nullable and reads as DateTime.MinValue until set.
        /// </summary>
        private DateTime _TransDate;
        [UseVariable("_TransDate")]
        public DateTime TransDate
        {
            get { return _TransDate; }
            set { _TransDate = value; }
        }
        /// <summary>
        /// SynchType is a nullable byte, so it holds null or a whole number from 0 to 255. This
        /// class stores the number without interpreting it.
        /// </summary>
        private byte? _SynchType;
        [UseVariable("_SynchType")]
        public byte? SynchType
        {
            get { return _SynchType; }
            set { _SynchType = value; }
        }
        /// <summary>
        /// PerformedDateTime is nullable while TransDate is not, so an entry can have a transaction
        /// date but no performance time.
        /// </summary>
        private DateTime? _PerformedDateTime;
        [UseVariable("_PerformedDateTime")]
        public DateTime? PerformedDateTime
        {
            get { return _PerformedDateTime; }
            set { _PerformedDateTime = value; }
        }
        /// <summary>
        /// PerformedBy is a separate string from UserId, and nothing here requires the two to
        /// match.
        /// </summary>
        private string _PerformedBy;
        [UseVariable("_PerformedBy")]
        public string PerformedBy
        {
            get { return _PerformedBy; }
            set { _PerformedBy = value; }
        }
        private int? _SalesRepAccId;
        [UseVariable("_SalesRepAccId")]
        public int? SalesRepAccId
        {
            get { return _SalesRepAccId; }
            set { _SalesRepAccId = value; }
        }
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        public RouteSyncHistory() { }
    }
}
