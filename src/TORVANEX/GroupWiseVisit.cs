/*
 * Records a visit for a group as a Siaqodb offline entity for the sync provider, keyed by an
 * indexed integer Id. Properties only store and return their fields. The class carries VisitDate
 * and SyncVisitDate as independent values, and a Deleted flag that is kept as ordinary data and
 * not acted on here.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class GroupWiseVisit:SiaqodbOfflineEntity
	{
		public GroupWiseVisit()
		{
    	}
	   /// <summary>
	   /// Id is the only key. Because an int defaults to 0, every new object shares key 0 until Id
	   /// is assigned.
	   /// </summary>
	   [IndexAttribute]
    private int _Id;
    [UseVariableAttribute("_Id")]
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
         
    private int _GroupId;
    [UseVariableAttribute("_GroupId")]
    public int GroupId
    {
        get
        {
            return _GroupId;
        }
        set
        {
                    _GroupId = value;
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
    /// Nothing here links SyncVisitDate to VisitDate; the caller sets each one.
    /// </summary>
    private DateTime _SyncVisitDate;
    [UseVariableAttribute("_SyncVisitDate")]
    public DateTime SyncVisitDate
    {
        get
        {
            return _SyncVisitDate;
        }
        set
        {
                    _SyncVisitDate = value;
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
         
    /// <summary>
    /// Setting Deleted changes only this stored bool.
    /// </summary>
    private bool _Deleted;
    [UseVariableAttribute("_Deleted")]
    public bool Deleted
    {
        get
        {
            return _Deleted;
        }
        set
        {
                    _Deleted = value;
                    }
    }
         	}
}
