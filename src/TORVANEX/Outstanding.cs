/*
 * Holds a customer's credit usage at a distribution center as a Siaqodb offline entity for sync.
 * The key joins three indexed properties, DistributionCenterId, CustomerId and ERPCusCode, so one
 * customer has a separate row per distribution center. Every property just reads or writes its
 * field, with no limit or sign check on CreditUsage.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class Outstanding:SiaqodbOfflineEntity
	{
		public Outstanding()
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
         /// This is the second key part. Customer 12 at centers 1 and 2 gives two rows, each with
         /// its own CreditUsage.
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
    /// CreditUsage is a non-nullable decimal, so an unset value reads 0 and cannot be told apart
    /// from a real zero.
    /// </summary>
    private decimal _CreditUsage;
    [UseVariableAttribute("_CreditUsage")]
    public decimal CreditUsage
    {
        get
        {
            return _CreditUsage;
        }
        set
        {
                    _CreditUsage = value;
                    }
    }
         
    /// <summary>
    /// SalesRepAccId is an ordinary int outside the key, unlike the nullable one in the loyalty
    /// result classes.
    /// </summary>
    private int _SalesRepAccId;
    [UseVariableAttribute("_SalesRepAccId")]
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
         /// ERPCusCode is a string key part and may be null; nothing ties it to CustomerId.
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
