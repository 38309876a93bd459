/*
 * Stores one line of a customer's invoice as a Siaqodb offline entity synchronised through the
 * sync provider. The key is the pair InvoiceNo and ItemMasterId, so an invoice with three items is
 * three objects sharing one InvoiceNo. Each property simply forwards to its private field. Nothing
 * here validates, totals or relates the values, so Qty and Total are whatever the caller stored.
 */
namespace TORVANEX
{
    using System;
    using Sqo;
    using Sqo.Attributes;
    using SiaqodbSyncProvider;
    using Microsoft.Synchronization.ClientServices;

	public class CustomerWiseLastInvoice:SiaqodbOfflineEntity
	{
		public CustomerWiseLastInvoice()
		{
    	}
	   /// <summary>
	   /// This field is indexed and is the first half of the composite key. A null InvoiceNo is not
	   /// rejected here.
	   /// </summary>
	   [IndexAttribute]
    private string _InvoiceNo;
    [UseVariableAttribute("_InvoiceNo")]
    [Key]
    public string InvoiceNo
    {
        get
        {
            return _InvoiceNo;
        }
        set
        {
                    _InvoiceNo = value;
                    }
    }
         /// <summary>
         /// This is the second key part. With InvoiceNo "INV1", items 10 and 20 give two distinct
         /// keys, while saving item 10 twice under "INV1" gives the same key. A new object leaves
         /// this at 0 until it is set.
         /// </summary>
         [IndexAttribute]
    private int _ItemMasterId;
    [UseVariableAttribute("_ItemMasterId")]
    [Key]
    public int ItemMasterId
    {
        get
        {
            return _ItemMasterId;
        }
        set
        {
                    _ItemMasterId = value;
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
         
    private int _CustomerId;
    [UseVariableAttribute("_CustomerId")]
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
    /// Qty is a double while Total is a decimal, so quantities can carry binary rounding that the
    /// money value does not.
    /// </summary>
    private double _Qty;
    [UseVariableAttribute("_Qty")]
    public double Qty
    {
        get
        {
            return _Qty;
        }
        set
        {
                    _Qty = value;
                    }
    }
         
    private decimal _Total;
    [UseVariableAttribute("_Total")]
    public decimal Total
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
         
    private DateTime _InvoiceDate;
    [UseVariableAttribute("_InvoiceDate")]
    public DateTime InvoiceDate
    {
        get
        {
            return _InvoiceDate;
        }
        set
        {
                    _InvoiceDate = value;
                    }
    }
         
    private string _ERPCusCode;
    [UseVariableAttribute("_ERPCusCode")]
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
    /// Syncable is a plain flag stored with the row, and no code in this class reads it.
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
         
    /// <summary>
    /// VisitDate and InvoiceDate are separate fields. A new object has both at DateTime.MinValue
    /// until they are assigned.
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
