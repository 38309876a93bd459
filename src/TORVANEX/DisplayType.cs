/*
 * A Siaqodb offline record for one display type, with a key, a name, raw image bytes and an
 * optional active flag. Each property maps straight onto its private field and does not validate
 * input.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class DisplayType : SiaqodbOfflineEntity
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
        private string _Name;
        [UseVariable("_Name")]
        public string Name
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
        /// <summary>
        /// The getter returns the same array that was set, not a copy, so any change to the
        /// returned bytes changes this record's image.
        /// </summary>
        private byte[] _Image;
        [UseVariable("_Image")]
        public byte[] Image
        {
            get
            {
                return _Image;
            }
            set
            {
                _Image = value;
            }
        }
        /// <summary>
        /// Nullable, so there are three states: true, false, and null when the flag was never
        /// given.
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
