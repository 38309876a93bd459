/*
 * Stores a list of investment kinds, each an integer key with a name and active and sync flags, as
 * a Siaqodb offline entity; the properties forward straight to the private fields that Siaqodb
 * persists.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
   public class InvestmentTypes:SiaqodbOfflineEntity
    {
        #region Fields
        /// <summary>
        /// Only the key field is indexed; searches by the Investment text are not backed by an
        /// index.
        /// </summary>
        [Index]
        int _Id;
        string _Investment;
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
        [UseVariable("_Investment")]
        public string Investment
        {
            get { return _Investment; }
            set
            {
                _Investment = value;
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
