/*
 * Declares the Settings record, a Siaqodb-stored SiaqodbOfflineEntity keyed on the indexed int ID.
 * It carries values named for the user (UserName, UserId, Password), the device (DeviceId,
 * MacAddress) and a URL, plus a TransactionDate and several optional flags. Every property only
 * reads or writes the private field named in its UseVariableAttribute, with no validation, so any
 * value, including a null string, is stored as given.
 */
using Sqo.Attributes;
using Microsoft.Synchronization.ClientServices;
using SiaqodbSyncProvider;
using Xamarin.Forms.Xaml;
using System;

namespace TORVANEX {
	public class Settings : SiaqodbSyncProvider.SiaqodbOfflineEntity {
		
		[Sqo.Attributes.IndexAttribute()]
		private int _ID;
		
		private string _UserName;
		
		private string _UserId;
		
		private string _Password;
		
		private string _DeviceId;
		
		/// <summary>
		/// TransactionDate is a non-nullable DateTime, so a record that was never given one holds
		/// DateTime.MinValue rather than null.
		/// </summary>
		private System.DateTime _TransactionDate;
		
		/// <summary>
		/// SaveSequence, Extra4 and DBDelete are nullable bools, and Extra3 is a nullable int, so
		/// each can be left unset. Readers must decide how to treat null, since a check such as
		/// SaveSequence == true is false for null.
		/// </summary>
		private System.Nullable<bool> _SaveSequence;
		
		private string _Extra1;
		
		private string _Extra2;
		
		private System.Nullable<int> _Extra3;
		
		private System.Nullable<bool> _Extra4;
		
		private string _MacAddress;
		
		private string _URL;
		
		private System.Nullable<bool> _DBDelete;
		
		/// <summary>
		/// ZENVAROAccId is a plain int, so an unset value reads as 0.
		/// </summary>
		private int _ZENVAROAccId;
		
		/// <summary>
		/// ID is both the KeyAttribute key and the only indexed field in this record.
		/// </summary>
		[Microsoft.Synchronization.ClientServices.KeyAttribute()]
		[UseVariableAttribute("_ID")]
		public int ID {
			get {
				return this._ID;
			}
			set {
				this._ID = value;
			}
		}
		
		[UseVariableAttribute("_UserName")]
		public string UserName {
			get {
				return this._UserName;
			}
			set {
				this._UserName = value;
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
		
		[UseVariableAttribute("_Password")]
		public string Password {
			get {
				return this._Password;
			}
			set {
				this._Password = value;
			}
		}
		
		[UseVariableAttribute("_DeviceId")]
		public string DeviceId {
			get {
				return this._DeviceId;
			}
			set {
				this._DeviceId = value;
			}
		}
		
		[UseVariableAttribute("_TransactionDate")]
		public System.DateTime TransactionDate {
			get {
				return this._TransactionDate;
			}
			set {
				this._TransactionDate = value;
			}
		}
		
		[UseVariableAttribute("_SaveSequence")]
		public System.Nullable<bool> SaveSequence {
			get {
				return this._SaveSequence;
			}
			set {
				this._SaveSequence = value;
			}
		}
		
		[UseVariableAttribute("_Extra1")]
		public string Extra1 {
			get {
				return this._Extra1;
			}
			set {
				this._Extra1 = value;
			}
		}
		
		[UseVariableAttribute("_Extra2")]
		public string Extra2 {
			get {
				return this._Extra2;
			}
			set {
				this._Extra2 = value;
			}
		}
		
		[UseVariableAttribute("_Extra3")]
		public System.Nullable<int> Extra3 {
			get {
				return this._Extra3;
			}
			set {
				this._Extra3 = value;
			}
		}
		
		[UseVariableAttribute("_Extra4")]
		public System.Nullable<bool> Extra4 {
			get {
				return this._Extra4;
			}
			set {
				this._Extra4 = value;
			}
		}
		
		[UseVariableAttribute("_MacAddress")]
		public string MacAddress {
			get {
				return this._MacAddress;
			}
			set {
				this._MacAddress = value;
			}
		}
		
		[UseVariableAttribute("_URL")]
		public string URL {
			get {
				return this._URL;
			}
			set {
				this._URL = value;
			}
		}
		
		[UseVariableAttribute("_DBDelete")]
		public System.Nullable<bool> DBDelete {
			get {
				return this._DBDelete;
			}
			set {
				this._DBDelete = value;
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
