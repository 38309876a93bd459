/*
 * Stores rows pairing an OTNo with a SmokingSolId as a composite key, as a Siaqodb offline entity.
 * Each row also has a user id, visit date, account id, active and sync flags and a NewOTNo string.
 * Every property is a bare getter and setter over its field.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class Temp_OutletwiseSmokingSolution : SiaqodbOfflineEntity
    {
        #region Fields
        /// <summary>
        /// Indexing both key fields lets queries filter on OTNo or SmokingSolId separately.
        /// </summary>
        [Index]
        string _OTNo;
        [Index]
        int _SmokingSolId;
        string _UserId;
        bool _Syncable;
        bool _Active;
        DateTime _VisitDate;
        /// <summary>
        /// ZENVAROAccId is a plain int, so an unset value reads as 0 rather than null.
        /// </summary>
        int _ZENVAROAccId;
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
        /// <summary>
        /// SmokingSolId and OTNo together form the key, so OTNo "A" paired with SmokingSolId 3 and
        /// with 4 gives two distinct rows.
        /// </summary>
        [Key]
        [UseVariable("_SmokingSolId")]
        public int SmokingSolId
        {
            get { return _SmokingSolId; }
            set
            {
                _SmokingSolId = value;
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

        /// <summary>
        /// NewOTNo is neither key nor indexed; changing it keeps the row's identity.
        /// </summary>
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
