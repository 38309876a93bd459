/*
 * Declares the BudgetGroup record, which is stored in the local Siaqodb database and synced
 * through SiaqodbOfflineEntity. Each property reads and writes the private field named in its
 * UseVariableAttribute, with no checks on set. Id is both indexed and the key, and the rest are
 * plain values.
 */
using TORVANEX;
using Sqo;
using System;
using System.ComponentModel;
using RalbeTo.ViewModel;

namespace  TORVANEX
{
	public class BudgetGroup : SiaqodbSyncProvider.SiaqodbOfflineEntity {

        /// <summary>
        /// Id is the only indexed field in this record and, through the KeyAttribute on its
        /// property, also the record key.
        /// </summary>
        [Sqo.Attributes.IndexAttribute()]
        private int _Id;

        private string _Code;

        private string _Description;

        private int _No;

        private int _Length;

        /// <summary>
        /// MonthlyTarget and Active are nullable bools, so a record can hold null as a third state
        /// besides true and false. A test such as Active == true treats null as not active, because
        /// null == true is false in C#.
        /// </summary>
        private System.Nullable<bool> _MonthlyTarget;

        private int _Sequence;

        /// <summary>
        /// Picture holds raw bytes and may be null. The getter returns the stored array reference
        /// itself, so a caller that changes the array's contents changes the record's data.
        /// </summary>
        private byte[] _Picture;

        private System.Nullable<bool> _Active;

        [Microsoft.Synchronization.ClientServices.KeyAttribute()]
        [Sqo.Attributes.UseVariableAttribute("_Id")]
        public int Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_Code")]
        public string Code {
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_Description")]
        public string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_No")]
        public int No {
            get {
                return this._No;
            }
            set {
                this._No = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_Length")]
        public int Length {
            get {
                return this._Length;
            }
            set {
                this._Length = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_MonthlyTarget")]
        public System.Nullable<bool> MonthlyTarget {
            get {
                return this._MonthlyTarget;
            }
            set {
                this._MonthlyTarget = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_Sequence")]
        public int Sequence {
            get {
                return this._Sequence;
            }
            set {
                this._Sequence = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_Picture")]
        public byte[] Picture {
            get {
                return this._Picture;
            }
            set {
                this._Picture = value;
            }
        }

        [Sqo.Attributes.UseVariableAttribute("_Active")]
        public System.Nullable<bool> Active {
            get {
                return this._Active;
            }
            set {
                this._Active = value;
            }
        }
    }
}
