/*
 * Defines a small lookup entity with an indexed integer key, a name, a user and two flags. It is
 * stored and synced through SiaqodbOfflineEntity, and each property maps to its field through
 * UseVariable.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    /// <summary>
    /// Lookup record for one ZENVAROAcc entry. The integer Id is the only key, and the other records
    /// refer to it through their ZENVAROAccId fields.
    /// </summary>
    public class ZENVAROAcc : SiaqodbOfflineEntity
    {
        /// <summary>
        /// The index is on the field behind Id, so lookups by Id can use it. An Id that was never
        /// assigned reads 0.
        /// </summary>
        [Sqo.Attributes.Index]
        int _Id;
        [Key]
        [UseVariable("_Id")]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        string _Name;
        [UseVariable("_Name")]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        string _UserId;
        [UseVariable("_UserId")]
        public String UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }

        /// <summary>
        /// Active is nullable here, unlike the plain bool Active of the other entities. It can be
        /// true, false or null and has to be null-checked before use in a condition.
        /// </summary>
        Nullable<bool> _Active;
        [UseVariable("_Active")]
        public Nullable<bool> Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
            }
        }

        /// <summary>
        /// Syncable stays a plain bool and starts false.
        /// </summary>
        bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get
            {
                return _Syncable;
            }
            set
            {
                _Syncable = value;
            }
        }

    }
}
