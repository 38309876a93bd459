/*
 * Holds a picture category record synced offline, with a key, a description, a type string and an
 * optional active flag. Each property is a plain pass-through to its private field.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class PictureCategory : SiaqodbOfflineEntity
    {
        [Index]
        private int _Id;
        [UseVariable("_Id")]
        [Key]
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
        private string _Description;
        [UseVariable("_Description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }
        /// <summary>
        /// Free text; this class does not check it against a fixed set of values.
        /// </summary>
        private string _Type;
        [UseVariable("_Type")]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        /// <summary>
        /// Nullable, so a category can be active, inactive, or unspecified when null.
        /// </summary>
        private bool? _Active;
        [UseVariable("_Active")]
        public bool? Active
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
    }
}
