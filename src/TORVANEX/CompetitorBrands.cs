/*
 * Holds an offline-synced record that pairs a numeric key with a brand string. The properties pass
 * values straight through to their fields.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class CompetitorBrands: SiaqodbOfflineEntity
    {
        /// <summary>
        /// Indexed and marked as the key; an unassigned Id is 0.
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
        private string _Brand;
        [UseVariable("_Brand")]
        public string Brand
        {
            get
            {
                return _Brand;
            }
            set
            {
                _Brand = value;
            }
        }
    }
}
