/*
 * Stores supplier rows with an integer key, name, address and three flags as a Siaqodb offline
 * entity whose properties simply forward to private fields.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
   public class Supplier : SiaqodbOfflineEntity
    {
        #region Fields
        [Index]
        int _Id;
        string _Name;
        string _Address;
        /// <summary>
        /// Deleted and Active are nullable, so each has three states; a test such as Active == true
        /// skips rows where the value is null, and reading .Value on null throws.
        /// </summary>
        bool? _Deleted;
        bool? _Active;
        /// <summary>
        /// Syncable, unlike the two flags above, is a plain bool and reads false when unset.
        /// </summary>
        bool _Syncable;
        #endregion
        #region Properties
        [Key]
        [UseVariable("_Id")]
        public int Id
        {
            get { return _Id; }
            set
            {
                _Id = value;
            }
        }
        [UseVariable("_Name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
            }
        }
        [UseVariable("_Address")]
        public string Address
        {
            get { return _Address; }
            set
            {
                _Address = value;
            }
        }
        [UseVariable("_Deleted")]
        public bool? Deleted
        {
            get { return _Deleted; }

            set
            {
                _Deleted = value;
            }
        }
        [UseVariable("_Active")]
        public bool? Active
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
