/*
 * Keeps one loyalty total per OTNo as a Siaqodb offline entity for sync. OTNo is the single
 * indexed key, and each property is a direct pass-through to its field.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class CustomerWiseLoyaltyTotal:SiaqodbOfflineEntity
	{
		public CustomerWiseLoyaltyTotal()
		{
    	}
	   [IndexAttribute]
    private string _OTNo;
    [UseVariableAttribute("_OTNo")]
    [Key]
    public string OTNo
    {
        get
        {
            return _OTNo;
        }
        set
        {
                    _OTNo = value;
                    }
    }
         
    /// <summary>
    /// Total is nullable, so a row can record that no total is known (null) as distinct from a
    /// total of zero. A new object starts at null.
    /// </summary>
    private decimal? _Total;
    [UseVariableAttribute("_Total")]
    public decimal? Total
    {
        get
        {
            return _Total;
        }
        set
        {
                    _Total = value;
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
    /// Unlike Total, VisitDate is not nullable and reads DateTime.MinValue until it is set.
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
