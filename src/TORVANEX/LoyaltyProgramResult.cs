/*
 * Holds one customer's result under a loyalty program as a Siaqodb offline record. It keeps
 * target, achievement and incentive amounts, a date range, numeric ids of the people and centre
 * involved, settlement state, a budget group, a user id and a sync flag. The key is a long, unlike
 * the int keys in the other entities here. Each property only stores and returns its own field, so
 * no amounts are calculated and no dates or settlement fields are kept consistent inside this
 * class.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class LoyaltyProgramResult : SiaqodbOfflineEntity
    {
        /// <summary>
        /// A long key, so ids can go past int.MaxValue; it is indexed and reads 0 until set.
        /// </summary>
        [Index]
        private long _Id;
        [UseVariable("_Id")]
        [Key]
        public long Id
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
        /// Non-nullable, so a result with no customer assigned reads as 0, not null.
        /// </summary>
        private int _CustomerId;
        [UseVariable("_CustomerId")]
        public int CustomerId
        {
            get
            {
                return _CustomerId;
            }
            set
            {
                _CustomerId = value;
            }
        }
        
        /// <summary>
        /// Not indexed here, unlike in LoyaltyProgramGroup, and an unset value reads as 0.
        /// </summary>
        private int _LoyaltyProgramId;
        [UseVariable("_LoyaltyProgramId")]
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
        
        /// <summary>
        /// Stored independently of Target. For example, Target 100 and Achivement 80 are kept as
        /// given, and no ratio is computed here.
        /// </summary>
        private decimal? _Achivement;
        [UseVariable("_Achivement")]
        public decimal? Achivement
        {
            get
            {
                return _Achivement;
            }
            set
            {
                _Achivement = value;
            }
        }
        
        /// <summary>
        /// A non-nullable DateTime, so an unset start reads as DateTime.MinValue, while EndDate
        /// stays null.
        /// </summary>
        private DateTime _StartDate;
        [UseVariable("_StartDate")]
        public DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                _StartDate = value;
            }
        }
        
        /// <summary>
        /// Null leaves the range open-ended; nothing checks that it falls after StartDate.
        /// </summary>
        private DateTime? _EndDate;
        [UseVariable("_EndDate")]
        public DateTime? EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                _EndDate = value;
            }
        }
        
        /// <summary>
        /// An optional amount, set only by callers and not computed from Target or Achivement.
        /// </summary>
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
        /// SalesRepAccId and SalesRepId are stored as two independent nullable ints; neither is
        /// filled from the other.
        /// </summary>
        private int? _SalesRepAccId;
        [UseVariable("_SalesRepAccId")]
        public int? SalesRepAccId
        {
            get
            {
                return _SalesRepAccId;
            }
            set
            {
                _SalesRepAccId = value;
            }
        }
        
        private int? _SalesRepId;
        [UseVariable("_SalesRepId")]
        public int? SalesRepId
        {
            get
            {
                return _SalesRepId;
            }
            set
            {
                _SalesRepId = value;
            }
        }
        
        /// <summary>
        /// AreaSalesManagerAccId and AreaSalesManagerId follow the same pattern, two unrelated
        /// nullable ints.
        /// </summary>
        private int? _AreaSalesManagerAccId;
        [UseVariable("_AreaSalesManagerAccId")]
        public int? AreaSalesManagerAccId
        {
            get
            {
                return _AreaSalesManagerAccId;
            }
            set
            {
                _AreaSalesManagerAccId = value;
            }
        }
        
        private int? _AreaSalesManagerId;
        [UseVariable("_AreaSalesManagerId")]
        public int? AreaSalesManagerId
        {
            get
            {
                return _AreaSalesManagerId;
            }
            set
            {
                _AreaSalesManagerId = value;
            }
        }
        
        private int? _DistributionCenterId;
        [UseVariable("_DistributionCenterId")]
        public int? DistributionCenterId
        {
            get
            {
                return _DistributionCenterId;
            }
            set
            {
                _DistributionCenterId = value;
            }
        }
        
        /// <summary>
        /// Settled and SettledDate are set separately, so either can be given without the other.
        /// </summary>
        private bool? _Settled;
        [UseVariable("_Settled")]
        public bool? Settled
        {
            get
            {
                return _Settled;
            }
            set
            {
                _Settled = value;
            }
        }
        
        private DateTime? _SettledDate;
        [UseVariable("_SettledDate")]
        public DateTime? SettledDate
        {
            get
            {
                return _SettledDate;
            }
            set
            {
                _SettledDate = value;
            }
        }
        
        /// <summary>
        /// Nullable here, although the matching key in LoyaltyProgramGroup is a non-nullable int.
        /// </summary>
        private int? _BudgetGroupId;
        [UseVariable("_BudgetGroupId")]
        public int? BudgetGroupId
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

        /// <summary>
        /// A string, unlike the numeric ids above, and it is stored without any format check.
        /// </summary>
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }

        /// <summary>
        /// A flag this class never reads; it is false until assigned.
        /// </summary>
        private bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get
            {
                return _Syncable;
            }
            set
            {
                _Syncable = value;
            }
        }

        /// <summary>
        /// ZENVAROAccId is non-nullable, while the other account ids are nullable. An unset value reads
        /// as 0.
        /// </summary>
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get
            {
                return _ZENVAROAccId;
            }
            set
            {
                _ZENVAROAccId = value;
            }
        }

    }
}
