/*
 * Holds one loyalty program group row, with a target, an incentive and an active flag.
 * LoyaltyProGroupId, LoyaltyProgramId and BudgetGroupId are each indexed and each carry the Key
 * attribute. All three are non-nullable ints that read as 0 until assigned. Every property is a
 * plain pass-through to its field.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;

namespace TORVANEX
{
    public class LoyaltyProgramGroup : SiaqodbOfflineEntity
    {
        /// <summary>
        /// One of three properties marked Key; it is indexed and is 0 when never set.
        /// </summary>
        [Index]
        private int _LoyaltyProGroupId;
        [UseVariable("_LoyaltyProGroupId")]
        [Key]
        public int LoyaltyProGroupId
        {
            get
            {
                return _LoyaltyProGroupId;
            }
            set
            {
                _LoyaltyProGroupId = value;
            }
        }
        
        /// <summary>
        /// Also indexed and marked Key; the number is kept without any check that it matches a
        /// LoyaltyProgram record.
        /// </summary>
        [Index]
        private int _LoyaltyProgramId;
        [UseVariable("_LoyaltyProgramId")]
        [Key]
        public int LoyaltyProgramId
        {
            get
            {
                return _LoyaltyProgramId;
            }
            set
            {
                _LoyaltyProgramId = value;
            }
        }
        
        /// <summary>
        /// Target and Incentive are nullable decimals, so null is different from zero. No code here
        /// derives one from the other.
        /// </summary>
        private decimal? _Target;
        [UseVariable("_Target")]
        public decimal? Target
        {
            get
            {
                return _Target;
            }
            set
            {
                _Target = value;
            }
        }
        
        private decimal? _Incentive;
        [UseVariable("_Incentive")]
        public decimal? Incentive
        {
            get
            {
                return _Incentive;
            }
            set
            {
                _Incentive = value;
            }
        }
        
        /// <summary>
        /// Defaults to false, so a new row is inactive until Active is set.
        /// </summary>
        private bool _Active;
        [UseVariable("_Active")]
        public bool Active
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
        
        /// <summary>
        /// The third property marked Key. Here it is a non-nullable int, so an unset value reads as
        /// 0, not null.
        /// </summary>
        [Index]
        private int _BudgetGroupId;
        [UseVariable("_BudgetGroupId")]
        [Key]
        public int BudgetGroupId
        {
            get
            {
                return _BudgetGroupId;
            }
            set
            {
                _BudgetGroupId = value;
            }
        }
    }
}
