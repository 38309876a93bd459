/*
 * Holds an offline-synced status record that pairs a numeric key with status text. The properties
 * store their values as given.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class OutletStatus : SiaqodbOfflineEntity
    {
        /// <summary>
        /// Indexed and used as the key; an Id that is never set reads as 0.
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
        private string _Status;
        [UseVariable("_Status")]
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }
    }
}
