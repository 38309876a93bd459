/*
 * Stores a lookup row pairing an integer key with a competitor name and an active flag, as a
 * Siaqodb offline entity whose properties simply pass through to private fields.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class Competitors : SiaqodbOfflineEntity
    {
        #region Fields
        [Index]
        int _Id;
        string _Competitor;
        bool _Active;
        #endregion
        #region Properties
        /// <summary>
        /// Id is the only key here, so each row is identified by this integer alone.
        /// </summary>
        [Key]
        [UseVariable("_Id")]
        public int Id
        {
            get { return _Id; }
            set
            {
                _Id = value;
            }
        }
        [UseVariable("_Competitor")]
        public string Competitor
        {
            get { return _Competitor; }
            set
            {
                _Competitor = value;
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
        #endregion

    }
}
