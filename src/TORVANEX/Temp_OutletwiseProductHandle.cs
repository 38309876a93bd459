/*
 * Stores rows linking an OTNo to a ProductHandleId, both keys together, as a Siaqodb offline
 * entity. Each row also has a user id, visit date, account id, active and sync flags and a NewOTNo
 * string. Its properties only assign or return their private fields.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;


namespace TORVANEX
{
   public class Temp_OutletwiseProductHandle : SiaqodbOfflineEntity
    {
        #region Fields
        /// <summary>
        /// Both key fields are indexed, so lookups by either one can use an index.
        /// </summary>
        [Index]
        string _OTNo;
        [Index]
        int _ProductHandleId;
        string _UserId;
        bool _Syncable;
        bool _Active;
        /// <summary>
        /// An unset VisitDate reads as DateTime.MinValue since the field is not nullable.
        /// </summary>
        DateTime _VisitDate;
        int _ZENVAROAccId;
        string _NewOTNo;
        #endregion
        #region Properties
        /// <summary>
        /// Two Key attributes make the pair the identity: OTNo "A" with ProductHandleId 1 and with
        /// ProductHandleId 2 are two separate rows.
        /// </summary>
        [Key]
        [UseVariable("_OTNo")]
        public string OTNo
        {
            get { return _OTNo; }
            set
            {
                _OTNo = value;
            }
        }
        [Key]
        [UseVariable("_ProductHandleId")]
        public int ProductHandleId
        {
            get { return _ProductHandleId; }
            set
            {
                _ProductHandleId = value; 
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
        /// NewOTNo sits outside the key, so setting it never changes which row this is.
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
