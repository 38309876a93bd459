/*
 * A Siaqodb offline record for a loyalty program, with a key, a name, an optional continuous flag
 * and an optional cutoff value. The properties pass values straight through and do not cross-check
 * one another.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class LoyaltyProgram : SiaqodbOfflineEntity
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
        /// Nullable, so a program can be continuous, not continuous, or unspecified when null.
        /// </summary>
        private bool? _Continuous;
        [UseVariable("_Continuous")]
        public bool? Continuous
        {
            get
            {
                return _Continuous;
            }
            set
            {
                _Continuous = value;
            }
        }
        /// <summary>
        /// Held as a nullable int, not a DateTime; this class does no date conversion, and null
        /// means no cutoff was given.
        /// </summary>
        private int? _CutoffDate;
        [UseVariable("_CutoffDate")]
        public int? CutoffDate
        {
            get
            {
                return _CutoffDate;
            }
            set
            {
                _CutoffDate = value;
            }
        }
    }
}
