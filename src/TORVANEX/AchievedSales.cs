/*
 * Defines two syncable record types kept in the local Siaqodb store: a route sync schedule entry
 * and an achieved-sales row. Both derive from SiaqodbOfflineEntity, and each exposes its private
 * fields through properties whose UseVariableAttribute names the field they wrap, so that string
 * must stay identical to the field name when either is renamed. Fields marked with IndexAttribute
 * are indexed by the store, and properties marked with KeyAttribute form the record key used by
 * the sync client.
 */
using System;
using SiaqodbSyncProvider;
using Sqo.Attributes;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX {
	/// <summary>
	/// One row per RouteSyncId, which is both the indexed field and the sole key; the other fields
	/// are plain values carried with it.
	/// </summary>
	public class RouteSyncSchedule : SiaqodbSyncProvider.SiaqodbOfflineEntity {
		[Sqo.Attributes.IndexAttribute()]
		private int _RouteSyncId;
		private string _UserId;
		private byte _InitSych;
		private int _ZENVAROAccId;

		[Microsoft.Synchronization.ClientServices.KeyAttribute()]
		[UseVariableAttribute("_RouteSyncId")]
		public int RouteSyncId {
			get {
				return this._RouteSyncId;
			}
			set {
				this._RouteSyncId = value;
			}
		}

		[UseVariableAttribute("_UserId")]
		public string UserId {
			get {
				return this._UserId;
			}
			set {
				this._UserId = value;
			}
		}
		
		[UseVariableAttribute("_InitSych")]
		public byte InitSych {
			get {
				return this._InitSych;
			}
			set {
				this._InitSych = value;
			}
		}

		[UseVariableAttribute("_ZENVAROAccId")]
		public int ZENVAROAccId {
			get {
				return this._ZENVAROAccId;
			}
			set {
				this._ZENVAROAccId = value;
			}
		}
	}

	/// <summary>
	/// Keyed on five properties together: InvoiceDate, DistributionCenterId, SalesRepAccId, RouteId
	/// and BudgetGroupId. Two rows are the same record only when all five match, so the same date,
	/// centre, rep and route under two budget groups makes two rows. Each of these key fields is
	/// also indexed.
	/// </summary>
	public class AchievedSales : SiaqodbSyncProvider.SiaqodbOfflineEntity {
		[Sqo.Attributes.IndexAttribute()]
		private System.DateTime _InvoiceDate;
		
		[Sqo.Attributes.IndexAttribute()]
		private int _DistributionCenterId;
		
		[Sqo.Attributes.IndexAttribute()]
		private int _SalesRepAccId;
		
		[Sqo.Attributes.IndexAttribute()]
		private int _RouteId;
		
		[Sqo.Attributes.IndexAttribute()]
		private int _BudgetGroupId;
		
		/// <summary>
		/// Qty and Amount are nullable, so a missing figure stays null rather than reading as 0,
		/// and code that totals them has to handle null.
		/// </summary>
		private System.Nullable<double> _Qty;
		
		private System.Nullable<decimal> _Amount;
		
		private string _UserId;
		
		private bool _Syncable;

		private int _ZENVAROAccId;
		
		[Microsoft.Synchronization.ClientServices.KeyAttribute()]
		[UseVariableAttribute("_InvoiceDate")]
		public System.DateTime InvoiceDate {
			get {
				return this._InvoiceDate;
			}
			set {
				this._InvoiceDate = value;
			}
		}
		
		[Microsoft.Synchronization.ClientServices.KeyAttribute()]
		[UseVariableAttribute("_DistributionCenterId")]
		public int DistributionCenterId {
			get {
				return this._DistributionCenterId;
			}
			set {
				this._DistributionCenterId = value;
			}
		}
		
		[Microsoft.Synchronization.ClientServices.KeyAttribute()]
		[UseVariableAttribute("_SalesRepAccId")]
		public int SalesRepAccId {
			get {
				return this._SalesRepAccId;
			}
			set {
				this._SalesRepAccId = value;
			}
		}
		
		[Microsoft.Synchronization.ClientServices.KeyAttribute()]
		[UseVariableAttribute("_RouteId")]
		public int RouteId {
			get {
				return this._RouteId;
			}
			set {
				this._RouteId = value;
			}
		}
		
		[Microsoft.Synchronization.ClientServices.KeyAttribute()]
		[UseVariableAttribute("_BudgetGroupId")]
		public int BudgetGroupId {
			get {
				return this._BudgetGroupId;
			}
			set {
				this._BudgetGroupId = value;
			}
		}
		
		[UseVariableAttribute("_Qty")]
		public System.Nullable<double> Qty {
			get {
				return this._Qty;
			}
			set {
				this._Qty = value;
			}
		}
		
		[UseVariableAttribute("_Amount")]
		public System.Nullable<decimal> Amount {
			get {
				return this._Amount;
			}
			set {
				this._Amount = value;
			}
		}
		
		[UseVariableAttribute("_UserId")]
		public string UserId {
			get {
				return this._UserId;
			}
			set {
				this._UserId = value;
			}
		}
		
		[UseVariableAttribute("_Syncable")]
		public bool Syncable {
			get {
				return this._Syncable;
			}
			set {
				this._Syncable = value;
			}
		}

		[UseVariableAttribute("_ZENVAROAccId")]
		public int ZENVAROAccId {
			get {
				return this._ZENVAROAccId;
			}
			set {
				this._ZENVAROAccId = value;
			}
		}
	}
}
