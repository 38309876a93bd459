/*
 * Stores one suggested order quantity as a Siaqodb offline entity for sync. Its key has five
 * indexed parts: DistributionCenterId, SalesRepAccId, CustomerId, ItemMasterID and ERPCusCode.
 * That gives one suggestion per item for each combination of customer, SalesRepAccId and center.
 * SuggestedQty, CreatedDatetime and BudgetgroupId are nullable so they can be left empty, while
 * the key ints default to 0. Properties only pass values to and from their fields.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class SuggestedOrder:SiaqodbOfflineEntity
	{
		public SuggestedOrder()
		{
    	}
	   	   [IndexAttribute]
    private int _DistributionCenterId;
    [UseVariableAttribute("_DistributionCenterId")]
    [Key]
    public int DistributionCenterId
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
         /// SalesRepAccId is part of the key here, so the same customer and item under two
         /// SalesRepAccId values are two rows.
         /// </summary>
         [IndexAttribute]
    private int _SalesRepAccId;
    [UseVariableAttribute("_SalesRepAccId")]
    [Key]
    public int SalesRepAccId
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
         /// ItemMasterID completes the item side of the key. With center 1, SalesRepAccId 5 and
         /// customer 12, items 30 and 31 make two suggestions.
         /// </summary>
         [IndexAttribute]
    private int _ItemMasterID;
    [UseVariableAttribute("_ItemMasterID")]
    [Key]
    public int ItemMasterID
    {
        get
        {
            return _ItemMasterID;
        }
        set
        {
                    _ItemMasterID = value;
                    }
    }
         
    /// <summary>
    /// SuggestedQty is a nullable double, so null means no quantity was stored, which is distinct
    /// from 0.
    /// </summary>
    private double? _SuggestedQty;
    [UseVariableAttribute("_SuggestedQty")]
    public double? SuggestedQty
    {
        get
        {
            return _SuggestedQty;
        }
        set
        {
                    _SuggestedQty = value;
                    }
    }
         
    /// <summary>
    /// CreatedDatetime is nullable, unlike VisitDate, so an object can lack it entirely.
    /// </summary>
    private DateTime? _CreatedDatetime;
    [UseVariableAttribute("_CreatedDatetime")]
    public DateTime? CreatedDatetime
    {
        get
        {
            return _CreatedDatetime;
        }
        set
        {
                    _CreatedDatetime = value;
                    }
    }
         
    /// <summary>
    /// BudgetgroupId is nullable and outside the key, in contrast to BudgetGroupId in the loyalty
    /// result classes.
    /// </summary>
    private int? _BudgetgroupId;
    [UseVariableAttribute("_BudgetgroupId")]
    public int? BudgetgroupId
    {
        get
        {
            return _BudgetgroupId;
        }
        set
        {
                    _BudgetgroupId = value;
                    }
    }
         
    private string _ItemName;
    [UseVariableAttribute("_ItemName")]
    public string ItemName
    {
        get
        {
            return _ItemName;
        }
        set
        {
                    _ItemName = value;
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
         /// <summary>
         /// ERPCusCode is the fifth key part; as a string it accepts null.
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
    /// ZENVAROAccId is outside the key and reads 0 until it is set.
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
