/*
 * Declares two small lookup records, Bank and ChequeType, with the same shape: an indexed int Id
 * used as the key, a Name, a nullable Active flag and a Syncable flag. Both are
 * SiaqodbOfflineEntity types stored locally, and each property passes straight through to the
 * field named in its UseVariableAttribute.
 */
using System;
using TORVANEX;
using RalbeTo.ViewModel;
using Sqo;
using ZENVAROApp.View;
using Sqo.Attributes;
using Microsoft.Synchronization.ClientServices;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class Bank : SiaqodbSyncProvider.SiaqodbOfflineEntity
    {
        [Sqo.Attributes.IndexAttribute()]
        private int _Id;

        private string _Name;

        /// <summary>
        /// Active is nullable, so a bank can be true, false or unset; a filter written as Active ==
        /// true skips the unset ones.
        /// </summary>
        private System.Nullable<bool> _Active;

        /// <summary>
        /// Syncable is a plain bool, so a newly created Bank reads false until it is set.
        /// </summary>
        private bool _Syncable;

        [Microsoft.Synchronization.ClientServices.KeyAttribute()]
        [UseVariableAttribute("_Id")]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        [UseVariableAttribute("_Name")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        [UseVariableAttribute("_Active")]
        public System.Nullable<bool> Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                this._Active = value;
            }
        }

        [UseVariableAttribute("_Syncable")]
        public bool Syncable
        {
            get
            {
                return this._Syncable;
            }
            set
            {
                this._Syncable = value;
            }
        }
    }




    /// <summary>
    /// ChequeType repeats Bank's fields and mappings one for one. The two share no base beyond
    /// SiaqodbOfflineEntity, so a field added to one does not appear in the other.
    /// </summary>
    public class ChequeType : SiaqodbSyncProvider.SiaqodbOfflineEntity
    {
        [Sqo.Attributes.IndexAttribute()]
        private int _Id;

        private string _Name;

        private System.Nullable<bool> _Active;

        private bool _Syncable;

        /// <summary>
        /// The attribute order differs from Bank, but attribute order has no effect: Id is still
        /// the key and _Id is still the mapped field.
        /// </summary>
        [UseVariableAttribute("_Id")]
        [Microsoft.Synchronization.ClientServices.KeyAttribute()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        [UseVariableAttribute("_Name")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        [UseVariableAttribute("_Active")]
        public System.Nullable<bool> Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                this._Active = value;
            }
        }

        [UseVariableAttribute("_Syncable")]
        public bool Syncable
        {
            get
            {
                return this._Syncable;
            }
            set
            {
                this._Syncable = value;
            }
        }
    }
}
