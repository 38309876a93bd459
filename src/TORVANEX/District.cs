/*
 * An offline-synced district record, with a key, a name and an optional province id that refers to
 * a province by number. Values are stored exactly as assigned.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class District : SiaqodbOfflineEntity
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
        /// Null leaves the district without a province; a number is kept without any check that it
        /// exists.
        /// </summary>
        private int? _ProvinceId;
        [UseVariable("_ProvinceId")]
        public int? ProvinceId
        {
            get
            {
                return _ProvinceId;
            }
            set
            {
                _ProvinceId = value;
            }
        }
    }
}
