/*
 * Links an OTNo to a ProductHandleId as a Siaqodb offline entity for sync. The key is that pair,
 * so three handles for one OTNo are three objects sharing the same OTNo. Properties store and
 * return their fields with no checks.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class OutletwiseProductHandle:SiaqodbOfflineEntity
	{
		public OutletwiseProductHandle()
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
         /// This is the second key part. OTNo "A" with ProductHandleId 4 and with 9 are two rows,
         /// while a second save of "A" and 4 repeats an existing key.
         /// </summary>
         [IndexAttribute]
    private int _ProductHandleId;
    [UseVariableAttribute("_ProductHandleId")]
    [Key]
    public int ProductHandleId
    {
        get
        {
            return _ProductHandleId;
        }
        set
        {
                    _ProductHandleId = value;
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
    /// Active is a stored flag. A new object starts false, and nothing in this class sets it.
    /// </summary>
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
    /// VisitDate is not part of the key.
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
