/*
 * Holds an offline-synced record with a numeric key and a name. Both accessors pass values
 * straight through.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class Periphery : SiaqodbOfflineEntity
    {
        /// <summary>
        /// Indexed for queries by Id; an unset Id is 0.
        /// </summary>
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
    }
}
