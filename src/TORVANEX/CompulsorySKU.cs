/*
 * Stores rows linking an optional OTGroup value to an optional SKU value under a single integer
 * key, with active and sync flags, as a Siaqodb offline entity whose properties only forward to
 * private fields.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
   public class CompulsorySKU : SiaqodbOfflineEntity
    {
        #region Fields
        [Index]
        int _Id;
        /// <summary>
        /// Both links are nullable ints, so a row may exist with either side unset; reading .Value
        /// when one is null throws instead of giving 0.
        /// </summary>
        int? _OTGroup;
        int? _SKU;
        bool _Active;
        bool _Syncable;
        #endregion
        #region Properties
        [UseVariable("_Id")]
        [Key]
        public int Id
        {
            get { return _Id; }
            set
            {
                _Id = value;
            }
        }
        [UseVariable("_OTGroup")]
        public int? OTGroup
        {
            get { return _OTGroup; }
            set
            {
                _OTGroup = value;
            }
        }
        [UseVariable("_SKU")]
        public int? SKU
        {
            get { return _SKU; }
            set
            {
                _SKU = value;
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
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }

            set
            {
                _Syncable = value;
            }
        }
        #endregion



        }
}
