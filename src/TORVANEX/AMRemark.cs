/*
 * Holds one remark as an offline entity that Siaqodb stores locally and the sync provider
 * exchanges with a server. Each property reads and writes its private field directly, with no
 * checks or conversions. RemarkId is the only sync key and is also indexed.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class AMRemark:SiaqodbOfflineEntity
	{
		public AMRemark()
		{
    	}
	   [IndexAttribute]
    private string _RemarkId;
    /// <summary>
    /// UseVariableAttribute ties the property to its backing field, so Siaqodb queries written
    /// against RemarkId resolve to the indexed _RemarkId. A null or duplicate value is passed
    /// through unchanged here.
    /// </summary>
    [UseVariableAttribute("_RemarkId")]
    [Key]
    public string RemarkId
    {
        get
        {
            return _RemarkId;
        }
        set
        {
                    _RemarkId = value;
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
         
    private string _Remark;
    [UseVariableAttribute("_Remark")]
    public string Remark
    {
        get
        {
            return _Remark;
        }
        set
        {
                    _Remark = value;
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
