/*
 * Links an OTNo to a SmokingSolId as a Siaqodb offline entity handled by the sync provider. OTNo
 * and SmokingSolId together form the indexed key, giving one object per OTNo and SmokingSolId
 * pair. Every property is a direct read or write of its field.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class OutletwiseSmokingSolution:SiaqodbOfflineEntity
	{
		public OutletwiseSmokingSolution()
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
         /// This is the second key part. Since an int defaults to 0, an object whose SmokingSolId
         /// is never set carries 0 as that part.
         /// </summary>
         [IndexAttribute]
    private int _SmokingSolId;
    [UseVariableAttribute("_SmokingSolId")]
    [Key]
    public int SmokingSolId
    {
        get
        {
            return _SmokingSolId;
        }
        set
        {
                    _SmokingSolId = value;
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
    /// Syncable and Active both start false on a new object and change only when callers set them.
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
    /// VisitDate is not part of the key, so two saves for one OTNo and SmokingSolId with different
    /// visit dates share a key.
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
