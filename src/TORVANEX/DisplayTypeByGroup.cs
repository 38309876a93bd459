/*
 * Links a named display group to an optional display type id and records a last-modified time, as
 * a Siaqodb offline entity. All properties are plain pass-throughs to their fields.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class DisplayTypeByGroup:SiaqodbOfflineEntity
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
        /// <summary>
        /// The group is stored as free text, so records match a group only when their strings are
        /// equal.
        /// </summary>
        private string _DisplayGroup;
        [UseVariable("_DisplayGroup")]
        public string DisplayGroup
        {
            get
            {
                return _DisplayGroup;
            }
            set
            {
                _DisplayGroup = value;
            }
        }
        /// <summary>
        /// Null means no display type is set. Nothing here checks the number against any
        /// DisplayType record.
        /// </summary>
        private int? _DisplayTypeId;
        [UseVariable("_DisplayTypeId")]
        public int? DisplayTypeId
        {
            get
            {
                return _DisplayTypeId;
            }
            set
            {
                _DisplayTypeId = value;
            }
        }
        /// <summary>
        /// Nothing in this class updates the value; it changes only when a caller assigns it.
        /// </summary>
        private DateTime? _LastModifiedDateTime;
        [UseVariable("_LastModifiedDateTime")]
        public DateTime? LastModifiedDateTime
        {
            get
            {
                return _LastModifiedDateTime;
            }
            set
            {
                _LastModifiedDateTime = value;
            }
        }
    }
}
