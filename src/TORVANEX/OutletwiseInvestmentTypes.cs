/*
 * Records one investment entry against an OTNo, keyed by a string InvestmentId rather than an
 * integer, with an integer InvestmentTypeId and an optional SupplierId. It also carries free-text
 * remarks, visit and sync dates, optional start and end times, a visit detail number, user and
 * account ids, and active, deleted, in-progress and syncable flags. Every setter stores its value
 * as given, so no property checks one field against another.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
   public class OutletwiseInvestmentTypes : SiaqodbOfflineEntity
    {
        #region Fields
        /// <summary>
        /// Only the string key field is indexed; lookups by OTNo or InvestmentTypeId have no index
        /// here.
        /// </summary>
        [Index]
        string _InvestmentId;
        string _OTNo;
        /// <summary>
        /// InvestmentTypeId is a non-nullable int, so an unset value reads as 0.
        /// </summary>
        int _InvestmentTypeId;
        string _Remark;
        string _Other1;
        string _Other2;
        /// <summary>
        /// VisitDate and SyncVisitDate are non-nullable and default to DateTime.MinValue, while
        /// StartDateTime and EndDateTime are nullable and default to null, so only the latter two
        /// can hold a direct not-set value.
        /// </summary>
        DateTime _VisitDate;
        string _UserId;
        bool _Syncable;
        bool _Active;
        DateTime? _StartDateTime;
        DateTime? _EndDateTime;
        /// <summary>
        /// Deleted is stored separately from Active, so the two flags can be set in any
        /// combination.
        /// </summary>
        bool _Deleted;
        string _VisitDetailNo;
        int _ZENVAROAccId;
        DateTime _SyncVisitDate;
        /// <summary>
        /// SupplierId is nullable, so a row can have no supplier; null differs from 0.
        /// </summary>
        int? _SupplierId;
        /// <summary>
        /// The explicit false matches the default for bool, so new instances start with InProgress
        /// false either way.
        /// </summary>
        bool _InProgress = false;
        #endregion
        #region Properties
        /// <summary>
        /// The key is a string, so each row must carry its own InvestmentId value; an unset key
        /// stays null.
        /// </summary>
        [UseVariable("_InvestmentId")]
        [Key]
        public string InvestmentId
        {
            get { return _InvestmentId; }
            set
            {
                _InvestmentId = value;
            }
        }
        [UseVariable("_OTNo")]
        public string OTNo
        {
            get { return _OTNo; }
            set { _OTNo = value; }
        }
        [UseVariable("_InvestmentTypeId")]
        public int InvestmentTypeId
        {
            get { return _InvestmentTypeId; }
            set { _InvestmentTypeId = value; }
        }
        [UseVariable("_Remark")]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        [UseVariable("_Other1")]
        public string Other1
        {
            get { return _Other1; }
            set
            {
                _Other1 = value;
            }
        }
        [UseVariable("_Other2")]
        public string Other2
        {
            get { return _Other2; }
            set
            {
                _Other2 = value;
            }
        }
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return _VisitDate; }

            set
            {
                _VisitDate = value;
            }
        }
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set
            {
                _UserId = value;
            }
        }
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }

            set
            {
                _Syncable = value;
            }
        }
        [UseVariable("_Active")]
        public bool Active
        {
            get { return _Active; }
            set
            {
                _Active = value;
            }
        }
        [UseVariable("_StartDateTime")]
        public DateTime? StartDateTime
        {
            get { return _StartDateTime; }

            set
            {
                _StartDateTime = value;
            }
        }
        [UseVariable("_EndDateTime")]
        public DateTime? EndDateTime
        {
            get { return _EndDateTime; }

            set
            {
                _EndDateTime = value;
            }
        }
        [UseVariable("_Deleted")]
        public bool Deleted
        {
            get { return _Deleted; }
            set
            {
                _Deleted = value;
            }
        }
        [UseVariable("_VisitDetailNo")]
        public string VisitDetailNo
        {
            get { return _VisitDetailNo; }

            set
            {
                _VisitDetailNo = value;
            }
        }
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        [UseVariable("_SyncVisitDate")]
        public DateTime SyncVisitDate
        {
            get { return _SyncVisitDate; }

            set
            {
                _SyncVisitDate = value;
            }
        }

        [UseVariable("_SupplierId")]
        public int? SupplierId
        {
            get { return _SupplierId; }

            set
            {
                _SupplierId = value;
            }
        }
        [UseVariable("_InProgress")]
        public bool InProgress
        {
            get { return _InProgress; }

            set
            {
                _InProgress = value;
            }
        }
        #endregion
    }
}
