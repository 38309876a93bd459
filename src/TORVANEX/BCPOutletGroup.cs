/*
 * Defines a record that Siaqodb stores locally and the sync provider can exchange as an offline
 * entity. It is keyed by an integer id and carries two text labels, a description, a second type
 * label and two flags. Every property reads and writes its own private field with no checks, so
 * values pass through unchanged.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
   public class BCPOutletGroup :SiaqodbOfflineEntity
    {
        #region Fields
        /// <summary>
        /// The id field is indexed so lookups by it can use the index; it backs the single key
        /// property below.
        /// </summary>
        [Index]
        int _OutletGroupId;
        string _OG;
        string _Name;
        string _Description;
        string _DesOutletType;
        bool _Active;
        bool _Syncable;
        #endregion

        #region Properties
        /// <summary>
        /// UseVariable names the backing field so Siaqodb queries on this property read that field;
        /// the string must match the field name.
        /// </summary>
        [UseVariable("_OutletGroupId")]
        [Key]
        public int OutletGroupId
        {
            get { return _OutletGroupId; }
            set
            {
                _OutletGroupId = value;
            }
        }
        [UseVariable("_OG")]
        public string OG
        {
            get { return _OG; }
            set
            {
                _OG = value;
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
        [UseVariable("_Description")]
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
            }
        }
        [UseVariable("_DesOutletType")]
        public string DesOutletType
        {
            get { return _DesOutletType; }
            set
            {
                _DesOutletType = value;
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
