/*
 * Holds competitor volume rows with the same fields as CompetitorVol plus a NewOTNo string, keyed
 * jointly by OTNo and CompetitorId. As a separate Siaqodb offline entity it is stored apart from
 * CompetitorVol. Nothing in these properties copies values between the two types or between OTNo
 * and NewOTNo, since each setter only assigns its field.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class Temp_CompetitorVol : SiaqodbOfflineEntity
    {
        #region Fields
        /// <summary>
        /// Both halves of the composite key are indexed, which lets queries filter by OTNo or
        /// CompetitorId alone.
        /// </summary>
        [Index]
        string _OTNo;
        [Index]
        int _CompetitorId;
        /// <summary>
        /// Volumes are nullable longs, so null and 0 are distinct stored values.
        /// </summary>
        long? _RetailVol;
        long? _WholesaleVol;
        string _UserId;
        bool _Syncable;
        bool _Active;
        DateTime _VisitDate;
        int _ZENVAROAccId;
        /// <summary>
        /// NewOTNo is not part of the key and is not indexed, so changing it leaves the row's
        /// identity unchanged; a row keyed by OTNo "A" and CompetitorId 5 stays that row whatever
        /// NewOTNo holds.
        /// </summary>
        string _NewOTNo;
        #endregion
        #region Properties
        [UseVariable("_OTNo")]
        [Key]
        public string OTNo
        {
            get { return _OTNo; }
            set
            {
                _OTNo = value;
            }
        }
        [Key]
        [UseVariable("_CompetitorId")]
        public int CompetitorId
        {
            get { return _CompetitorId; }
            set
            {
                _CompetitorId = value;
            }
        }
        [UseVariable("_RetailVol")]
        public long? RetailVol
        {
            get { return _RetailVol; }
            set
            {
                _RetailVol = value;
            }
        }
        [UseVariable("_WholesaleVol")]
        public long? WholesaleVol
        {
            get { return _WholesaleVol; }
            set
            {
                _WholesaleVol = value;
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
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return _VisitDate; }

            set
            {
                _VisitDate = value;
            }
        }
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        [UseVariable("_NewOTNo")]
        public string NewOTNo
        {
            get { return _NewOTNo; }
            set
            {
                _NewOTNo = value;
            }
        }
        #endregion
    }
}
