/*
 * Holds an offline-synced lookup record with a numeric key and a title string. The accessors store
 * and return their values unchanged.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class CcTitle : SiaqodbOfflineEntity
    {
        /// <summary>
        /// Indexed for key lookups; a new instance has Id 0 until one is assigned.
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
        private string _Title;
        [UseVariable("_Title")]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }
    }
}
