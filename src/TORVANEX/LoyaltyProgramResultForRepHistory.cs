/*
 * Holds one loyalty-program result per period as a Siaqodb offline entity for sync. It has the
 * same fields as LoyaltyProgramResultForRep plus Year and Month. Its key combines seven indexed
 * properties: CustomerId, LoyaltyProgramId, StartDate, BudgetGroupId, Year, Month and ERPCusCode.
 * One program result can therefore repeat once per Year and Month pair. Nullable decimals and ints
 * let absent figures and ids stay null instead of zero, and every property only reads or writes
 * its backing field.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class LoyaltyProgramResultForRepHistory:SiaqodbOfflineEntity
	{
		public LoyaltyProgramResultForRepHistory()
		{
    	}
	   	   /// <summary>
	   	   /// This is the first of seven key parts. Customer 7 in program 3 with Month "01" and
	   	   /// Month "02" under the same Year yields two rows.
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
    /// Target, Achivement and Incentive are stored as given; the class derives nothing from them.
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
         /// StartDate is a key part and cannot be null, while EndDate is optional and outside the
         /// key.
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
    /// These nullable ids are stored data outside the key; null means none was recorded.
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
         /// BudgetGroupId is another part of the key.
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
         /// <summary>
         /// Year is held as a string, not a number, so key matches compare text. A value with a
         /// leading space or zero differs from one without, and null is accepted.
         /// </summary>
         [IndexAttribute]
    private string _Year;
    [UseVariableAttribute("_Year")]
    [Key]
    public string Year
    {
        get
        {
            return _Year;
        }
        set
        {
                    _Year = value;
                    }
    }
         /// <summary>
         /// Month is also a string key part, so "1" and "01" count as different values for key
         /// matching.
         /// </summary>
         [IndexAttribute]
    private string _Month;
    [UseVariableAttribute("_Month")]
    [Key]
    public string Month
    {
        get
        {
            return _Month;
        }
        set
        {
                    _Month = value;
                    }
    }
         /// <summary>
         /// ERPCusCode closes the key and is stored next to CustomerId, with nothing here making
         /// the two agree.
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
         
    /// <summary>
    /// UserId is a string outside the key and may be null.
    /// </summary>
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
    /// Syncable and Active are independent stored flags.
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
         
    /// <summary>
    /// VisitDate is outside the key and reads DateTime.MinValue until it is set.
    /// </summary>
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
    /// ZENVAROAccId is a plain int outside the key, 0 until assigned.
    /// </summary>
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
