/*
 * Holds one loyalty-program result row as a Siaqodb offline entity synchronised by the sync
 * provider. Its identity is a composite of five indexed properties marked Key: CustomerId,
 * LoyaltyProgramId, StartDate, BudgetGroupId and ERPCusCode. The same customer and program can
 * therefore appear once per start date, budget group and ERPCusCode. Target, Achivement and
 * Incentive are nullable decimals and the staff and center links are nullable ints, so a missing
 * value can be told apart from zero. Every property is a bare accessor over its field with no
 * derived values.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class LoyaltyProgramResultForRep:SiaqodbOfflineEntity
	{
		public LoyaltyProgramResultForRep()
		{
    	}
	   	   /// <summary>
	   	   /// This is the first key part. For example, customer 7 in program 3 with two different
	   	   /// StartDate values gives two distinct rows.
	   	   /// </summary>
	   	   [IndexAttribute]
    private int _CustomerId;
    [UseVariableAttribute("_CustomerId")]
    [Key]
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
         /// This is the second key part, paired with CustomerId.
         /// </summary>
         [IndexAttribute]
    private int _LoyaltyProgramId;
    [UseVariableAttribute("_LoyaltyProgramId")]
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
    /// Target and Achivement are stored side by side, but nothing here compares them or computes a
    /// ratio. A null in either stays null.
    /// </summary>
    private decimal? _Target;
    [UseVariableAttribute("_Target")]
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
         
    private decimal? _Achivement;
    [UseVariableAttribute("_Achivement")]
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
         /// StartDate is a non-nullable key part while EndDate is nullable. A row therefore always
         /// has a start value, DateTime.MinValue if never set, but may have no end.
         /// </summary>
         [IndexAttribute]
    private DateTime _StartDate;
    [UseVariableAttribute("_StartDate")]
    [Key]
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
         
    private DateTime? _EndDate;
    [UseVariableAttribute("_EndDate")]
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
         
    private decimal? _Incentive;
    [UseVariableAttribute("_Incentive")]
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
    /// The nullable ids from here on are plain data, not keys; null means no value was stored.
    /// </summary>
    private int? _SalesRepAccId;
    [UseVariableAttribute("_SalesRepAccId")]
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
    [UseVariableAttribute("_SalesRepId")]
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
         
    private int? _AreaSalesManagerAccId;
    [UseVariableAttribute("_AreaSalesManagerAccId")]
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
    [UseVariableAttribute("_AreaSalesManagerId")]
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
    [UseVariableAttribute("_DistributionCenterId")]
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
         /// BudgetGroupId is a key part, so the same customer, program and StartDate under two
         /// budget groups are two rows.
         /// </summary>
         [IndexAttribute]
    private int _BudgetGroupId;
    [UseVariableAttribute("_BudgetGroupId")]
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
         
    private string _UserId;
    [UseVariableAttribute("_UserId")]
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
    /// Syncable and Active are independent stored flags, and this class attaches no behaviour to
    /// either.
    /// </summary>
    private bool _Syncable;
    [UseVariableAttribute("_Syncable")]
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
         
    private bool _Active;
    [UseVariableAttribute("_Active")]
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
         
    private DateTime _VisitDate;
    [UseVariableAttribute("_VisitDate")]
    public DateTime VisitDate
    {
        get
        {
            return _VisitDate;
        }
        set
        {
                    _VisitDate = value;
                    }
    }
         /// <summary>
         /// ERPCusCode is the last key part and, as a string, may be null. It is stored alongside
         /// the integer CustomerId with no check that the two agree.
         /// </summary>
         [IndexAttribute]
    private string _ERPCusCode;
    [UseVariableAttribute("_ERPCusCode")]
    [Key]
    public string ERPCusCode
    {
        get
        {
            return _ERPCusCode;
        }
        set
        {
                    _ERPCusCode = value;
                    }
    }
         
    private int _ZENVAROAccId;
    [UseVariableAttribute("_ZENVAROAccId")]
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
