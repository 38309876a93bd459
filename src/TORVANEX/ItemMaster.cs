/*
 * A Siaqodb offline record for one catalogue item. It holds ERP codes, descriptive text, numeric
 * ids of related groups and categories, optional measurements, status flags, audit fields, picture
 * bytes and a sync flag. Each property only reads or writes its matching private field; no
 * property computes, validates or changes another. As a result, the class enforces no link between
 * fields: group ids, timestamps and flags mean only what callers store in them.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;

namespace TORVANEX
{
    public class ItemMaster : SiaqodbOfflineEntity
    {
        
        /// <summary>
        /// The only indexed field, so Id is the one member Siaqodb can look up through an index.
        /// </summary>
        [Index]
        private int _Id;
        [UseVariable("_Id")]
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
        /// <summary>
        /// ERPItemCode and ERPItemCode2 are separate strings, and nothing ties one to the other or
        /// requires either to be set.
        /// </summary>
        private string _ERPItemCode;
        [UseVariable("_ERPItemCode")]
        public string ERPItemCode
        {
            get
            {
                return _ERPItemCode;
            }
            set
            {
                _ERPItemCode = value;
            }
        }
        private string _ERPItemCode2;
        [UseVariable("_ERPItemCode2")]
        public string ERPItemCode2
        {
            get
            {
                return _ERPItemCode2;
            }
            set
            {
                _ERPItemCode2 = value;
            }
        }
        private string _Name;
        [UseVariable("_Name")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        /// <summary>
        /// Stored separately from Name; neither value is derived from the other.
        /// </summary>
        private string _SearchDescription;
        [UseVariable("_SearchDescription")]
        public string SearchDescription
        {
            get
            {
                return _SearchDescription;
            }
            set
            {
                _SearchDescription = value;
            }
        }
        private string _NameCode;
        [UseVariable("_NameCode")]
        public string NameCode
        {
            get
            {
                return _NameCode;
            }
            set
            {
                _NameCode = value;
            }
        }
        /// <summary>
        /// Free text; the class does not use it to scale StdLength, StdWeight or StdVolume.
        /// </summary>
        private string _Unit;
        [UseVariable("_Unit")]
        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                _Unit = value;
            }
        }
        /// <summary>
        /// This and the other nullable id fields below hold null when the item has no such link. A
        /// number is kept without checking that the related record exists.
        /// </summary>
        private int? _InventPostingGroupId;
        [UseVariable("_InventPostingGroupId")]
        public int? InventPostingGroupId
        {
            get
            {
                return _InventPostingGroupId;
            }
            set
            {
                _InventPostingGroupId = value;
            }
        }
        private int? _GenProdPostGroupId;
        [UseVariable("_GenProdPostGroupId")]
        public int? GenProdPostGroupId
        {
            get
            {
                return _GenProdPostGroupId;
            }
            set
            {
                _GenProdPostGroupId = value;
            }
        }
        private int? _ItemCategoryId;
        [UseVariable("_ItemCategoryId")]
        public int? ItemCategoryId
        {
            get
            {
                return _ItemCategoryId;
            }
            set
            {
                _ItemCategoryId = value;
            }
        }
        private int? _ProductGroupId;
        [UseVariable("_ProductGroupId")]
        public int? ProductGroupId
        {
            get
            {
                return _ProductGroupId;
            }
            set
            {
                _ProductGroupId = value;
            }
        }
        private int? _BudgetGroupId;
        [UseVariable("_BudgetGroupId")]
        public int? BudgetGroupId
        {
            get
            {
                return _BudgetGroupId;
            }
            set
            {
                _BudgetGroupId = value;
            }
        }
        private int? _CreditPeriodId;
        [UseVariable("_CreditPeriodId")]
        public int? CreditPeriodId
        {
            get
            {
                return _CreditPeriodId;
            }
            set
            {
                _CreditPeriodId = value;
            }
        }
        /// <summary>
        /// StdLength, StdWeight and StdVolume are optional decimals stored as given, with no range
        /// or unit check.
        /// </summary>
        private decimal? _StdLength;
        [UseVariable("_StdLength")]
        public decimal? StdLength
        {
            get
            {
                return _StdLength;
            }
            set
            {
                _StdLength = value;
            }
        }
        private decimal? _StdWeight;
        [UseVariable("_StdWeight")]
        public decimal? StdWeight
        {
            get
            {
                return _StdWeight;
            }
            set
            {
                _StdWeight = value;
            }
        }
        private decimal? _StdVolume;
        [UseVariable("_StdVolume")]
        public decimal? StdVolume
        {
            get
            {
                return _StdVolume;
            }
            set
            {
                _StdVolume = value;
            }
        }
        /// <summary>
        /// Null means no position was given; nothing here keeps the values unique or in order.
        /// </summary>
        private int? _Sequence;
        [UseVariable("_Sequence")]
        public int? Sequence
        {
            get
            {
                return _Sequence;
            }
            set
            {
                _Sequence = value;
            }
        }
        private int? _ColourId;
        [UseVariable("_ColourId")]
        public int? ColourId
        {
            get
            {
                return _ColourId;
            }
            set
            {
                _ColourId = value;
            }
        }
        /// <summary>
        /// A nullable byte rather than a bool, so it can hold 0 to 255 or null, apart from the
        /// Active flag.
        /// </summary>
        private byte? _Blocked;
        [UseVariable("_Blocked")]
        public byte? Blocked
        {
            get
            {
                return _Blocked;
            }
            set
            {
                _Blocked = value;
            }
        }
        /// <summary>
        /// Defaults to false. It is set on its own, with no tie to Blocked.
        /// </summary>
        private bool _Active;
        [UseVariable("_Active")]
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
        /// The created and last-modified fields are never filled in by this class. They hold only
        /// what a caller assigns, and the DateTime ones stay null until set.
        /// </summary>
        private string _CreatedBy;
        [UseVariable("_CreatedBy")]
        public string CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                _CreatedBy = value;
            }
        }
        private DateTime? _CreatedDateTime;
        [UseVariable("_CreatedDateTime")]
        public DateTime? CreatedDateTime
        {
            get
            {
                return _CreatedDateTime;
            }
            set
            {
                _CreatedDateTime = value;
            }
        }
        private string _LastModifiedBy;
        [UseVariable("_LastModifiedBy")]
        public string LastModifiedBy
        {
            get
            {
                return _LastModifiedBy;
            }
            set
            {
                _LastModifiedBy = value;
            }
        }
        private DateTime? _LastModifiedDateTime;
        [UseVariable("_LastModifiedDateTime")]
        public DateTime? LastModifiedDateTime
        {
            get
            {
                return _LastModifiedDateTime;
            }
            set
            {
                _LastModifiedDateTime = value;
            }
        }
        /// <summary>
        /// Returns the stored array itself, so changing its bytes in place changes the item's
        /// picture without going through the setter.
        /// </summary>
        private byte[] _Picture;
        [UseVariable("_Picture")]
        public byte[] Picture
        {
            get
            {
                return _Picture;
            }
            set
            {
                _Picture = value;
            }
        }
        /// <summary>
        /// A flag the class itself never reads; new items start with false.
        /// </summary>
        private bool _Syncable;
        [UseVariable("_Syncable")]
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
    }
}
