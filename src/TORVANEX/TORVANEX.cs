#pragma warning disable 1591

namespace TORVANEX
{
	/// <summary>
	/// One flat record per outlet: the OTNo key, then location, contact, classification, audit and
	/// spare columns. Most value types are nullable, so null means the value was never captured
	/// while 0 or false is a real answer. Syncable and VisitDate are the exceptions here: they
	/// start as false and DateTime.MinValue on a new object.
	/// </summary>
	public class OutletInfo : SiaqodbSyncProvider.SiaqodbOfflineEntity
	{
		/// <summary>
		/// The index sits on the backing field rather than the property because Siaqodb stores
		/// fields, and lookups by OTNo use it. Nothing in this class rejects a null or empty OTNo.
		/// </summary>
		[Sqo.Attributes.Index]
		string _OTNo;
		/// <summary>
		/// Key makes OTNo alone the sync identity of an OutletInfo, and every link class below
		/// reuses the same string to refer to the outlet. UseVariable names the field in a string,
		/// so if _OTNo is renamed the text must change with it or the property loses its mapping.
		/// </summary>
		[Sqo.Attributes.UseVariable("_OTNo")]
		[Microsoft.Synchronization.ClientServices.Key]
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
		/// Region through SubRoute are free text, and this class checks none of them against a list
		/// of allowed values.
		/// </summary>
		string _Region;
		[Sqo.Attributes.UseVariable("_Region")]
		public string Region
		{
			get 
			{ 
				return _Region; 
			}
			set
			{
				_Region = value; 
			}
		}
	
		string _Distributor;
		[Sqo.Attributes.UseVariable("_Distributor")]
		public string Distributor
		{
			get 
			{ 
				return _Distributor; 
			}
			set
			{
				_Distributor = value; 
			}
		}
	
		string _Market;
		[Sqo.Attributes.UseVariable("_Market")]
		public string Market
		{
			get 
			{ 
				return _Market; 
			}
			set
			{
				_Market = value; 
			}
		}
	
		string _VehicleType;
		[Sqo.Attributes.UseVariable("_VehicleType")]
		public string VehicleType
		{
			get 
			{ 
				return _VehicleType; 
			}
			set
			{
				_VehicleType = value; 
			}
		}
	
		string _RouteNumber;
		[Sqo.Attributes.UseVariable("_RouteNumber")]
		public string RouteNumber
		{
			get 
			{ 
				return _RouteNumber; 
			}
			set
			{
				_RouteNumber = value; 
			}
		}
	
		string _SubRoute;
		[Sqo.Attributes.UseVariable("_SubRoute")]
		public string SubRoute
		{
			get 
			{ 
				return _SubRoute; 
			}
			set
			{
				_SubRoute = value; 
			}
		}
	
		/// <summary>
		/// The name, address, village, town and phone are stored as text. Keeping OTTelNo as a
		/// string preserves leading zeros and symbols that a numeric type would drop.
		/// </summary>
		string _OTName;
		[Sqo.Attributes.UseVariable("_OTName")]
		public string OTName
		{
			get 
			{ 
				return _OTName; 
			}
			set
			{
				_OTName = value; 
			}
		}
	
		string _OTAddress;
		[Sqo.Attributes.UseVariable("_OTAddress")]
		public string OTAddress
		{
			get 
			{ 
				return _OTAddress; 
			}
			set
			{
				_OTAddress = value; 
			}
		}
	
		string _OTVillage;
		[Sqo.Attributes.UseVariable("_OTVillage")]
		public string OTVillage
		{
			get 
			{ 
				return _OTVillage; 
			}
			set
			{
				_OTVillage = value; 
			}
		}
	
		string _OTTown;
		[Sqo.Attributes.UseVariable("_OTTown")]
		public string OTTown
		{
			get 
			{ 
				return _OTTown; 
			}
			set
			{
				_OTTown = value; 
			}
		}
	
		string _OTTelNo;
		[Sqo.Attributes.UseVariable("_OTTelNo")]
		public string OTTelNo
		{
			get 
			{ 
				return _OTTelNo; 
			}
			set
			{
				_OTTelNo = value; 
			}
		}
	
		/// <summary>
		/// District, province and geo location are stored as integer codes whose meanings are not
		/// defined in these classes. Null marks an outlet where no code was set.
		/// </summary>
		int? _OTDistrict;
		[Sqo.Attributes.UseVariable("_OTDistrict")]
		public int? OTDistrict
		{
			get 
			{ 
				return _OTDistrict; 
			}
			set
			{
				_OTDistrict = value; 
			}
		}
	
		int? _OTProvince;
		[Sqo.Attributes.UseVariable("_OTProvince")]
		public int? OTProvince
		{
			get 
			{ 
				return _OTProvince; 
			}
			set
			{
				_OTProvince = value; 
			}
		}
	
		int? _OTGeoLoc;
		[Sqo.Attributes.UseVariable("_OTGeoLoc")]
		public int? OTGeoLoc
		{
			get 
			{ 
				return _OTGeoLoc; 
			}
			set
			{
				_OTGeoLoc = value; 
			}
		}
	
		/// <summary>
		/// OTStatus, OTPeri, OTVisitFrequnce and OTASUShare are nullable integers used as they
		/// stand. The stored field names are the UseVariable strings, so renaming any of them
		/// changes what Siaqodb reads and writes.
		/// </summary>
		int? _OTStatus;
		[Sqo.Attributes.UseVariable("_OTStatus")]
		public int? OTStatus
		{
			get 
			{ 
				return _OTStatus; 
			}
			set
			{
				_OTStatus = value; 
			}
		}
	
		/// <summary>
		/// OTOtherProducts is a single nullable integer on the outlet, while
		/// OutletwiseOtherProducts below holds one row per product id for the same OTNo. No member
		/// in this file keeps the two in step.
		/// </summary>
		int? _OTOtherProducts;
		[Sqo.Attributes.UseVariable("_OTOtherProducts")]
		public int? OTOtherProducts
		{
			get 
			{ 
				return _OTOtherProducts; 
			}
			set
			{
				_OTOtherProducts = value; 
			}
		}
	
		int? _OTPeri;
		[Sqo.Attributes.UseVariable("_OTPeri")]
		public int? OTPeri
		{
			get 
			{ 
				return _OTPeri; 
			}
			set
			{
				_OTPeri = value; 
			}
		}
	
		int? _OTVisitFrequnce;
		[Sqo.Attributes.UseVariable("_OTVisitFrequnce")]
		public int? OTVisitFrequnce
		{
			get 
			{ 
				return _OTVisitFrequnce; 
			}
			set
			{
				_OTVisitFrequnce = value; 
			}
		}
	
		int? _OTASUShare;
		[Sqo.Attributes.UseVariable("_OTASUShare")]
		public int? OTASUShare
		{
			get 
			{ 
				return _OTASUShare; 
			}
			set
			{
				_OTASUShare = value; 
			}
		}
	
		/// <summary>
		/// The four OTAuthAsses flags each take one of three values: true, false, or null when
		/// unanswered. OutletwiseAuthorityAssesment below stores assessment ids per outlet as
		/// separate rows, and nothing here derives one from the other.
		/// </summary>
		bool? _OTAuthAssesOrder;
		[Sqo.Attributes.UseVariable("_OTAuthAssesOrder")]
		public bool? OTAuthAssesOrder
		{
			get 
			{ 
				return _OTAuthAssesOrder; 
			}
			set
			{
				_OTAuthAssesOrder = value; 
			}
		}
	
		bool? _OTAuthAssesDistribute;
		[Sqo.Attributes.UseVariable("_OTAuthAssesDistribute")]
		public bool? OTAuthAssesDistribute
		{
			get 
			{ 
				return _OTAuthAssesDistribute; 
			}
			set
			{
				_OTAuthAssesDistribute = value; 
			}
		}
	
		bool? _OTAuthAssesPrice;
		[Sqo.Attributes.UseVariable("_OTAuthAssesPrice")]
		public bool? OTAuthAssesPrice
		{
			get 
			{ 
				return _OTAuthAssesPrice; 
			}
			set
			{
				_OTAuthAssesPrice = value; 
			}
		}
	
		bool? _OTAuthAssesMerc;
		[Sqo.Attributes.UseVariable("_OTAuthAssesMerc")]
		public bool? OTAuthAssesMerc
		{
			get 
			{ 
				return _OTAuthAssesMerc; 
			}
			set
			{
				_OTAuthAssesMerc = value; 
			}
		}
	
		/// <summary>
		/// CCTitle and CCEthnicity are integer codes, while CCFirstName is free text.
		/// </summary>
		int? _CCTitle;
		[Sqo.Attributes.UseVariable("_CCTitle")]
		public int? CCTitle
		{
			get 
			{ 
				return _CCTitle; 
			}
			set
			{
				_CCTitle = value; 
			}
		}
	
		string _CCFirstName;
		[Sqo.Attributes.UseVariable("_CCFirstName")]
		public string CCFirstName
		{
			get 
			{ 
				return _CCFirstName; 
			}
			set
			{
				_CCFirstName = value; 
			}
		}
	
		int? _CCEthnicity;
		[Sqo.Attributes.UseVariable("_CCEthnicity")]
		public int? CCEthnicity
		{
			get 
			{ 
				return _CCEthnicity; 
			}
			set
			{
				_CCEthnicity = value; 
			}
		}
	
		/// <summary>
		/// There is one nullable flag per language, so several can be true at once.
		/// OutletwiseLanguage below records languages as rows keyed by LanguageId instead, and
		/// nothing here links the two.
		/// </summary>
		bool? _CCLanguageSin;
		[Sqo.Attributes.UseVariable("_CCLanguageSin")]
		public bool? CCLanguageSin
		{
			get 
			{ 
				return _CCLanguageSin; 
			}
			set
			{
				_CCLanguageSin = value; 
			}
		}
	
		bool? _CCLanguageTam;
		[Sqo.Attributes.UseVariable("_CCLanguageTam")]
		public bool? CCLanguageTam
		{
			get 
			{ 
				return _CCLanguageTam; 
			}
			set
			{
				_CCLanguageTam = value; 
			}
		}
	
		bool? _CCLanguageEng;
		[Sqo.Attributes.UseVariable("_CCLanguageEng")]
		public bool? CCLanguageEng
		{
			get 
			{ 
				return _CCLanguageEng; 
			}
			set
			{
				_CCLanguageEng = value; 
			}
		}
	
		/// <summary>
		/// Each phone string has its own Primary flag. The class does not stop both flags from
		/// being true, or from both being null.
		/// </summary>
		string _CCTpMobile;
		[Sqo.Attributes.UseVariable("_CCTpMobile")]
		public string CCTpMobile
		{
			get 
			{ 
				return _CCTpMobile; 
			}
			set
			{
				_CCTpMobile = value; 
			}
		}
	
		bool? _CCTpMobilePrimary;
		[Sqo.Attributes.UseVariable("_CCTpMobilePrimary")]
		public bool? CCTpMobilePrimary
		{
			get 
			{ 
				return _CCTpMobilePrimary; 
			}
			set
			{
				_CCTpMobilePrimary = value; 
			}
		}
	
		string _CCTpLand;
		[Sqo.Attributes.UseVariable("_CCTpLand")]
		public string CCTpLand
		{
			get 
			{ 
				return _CCTpLand; 
			}
			set
			{
				_CCTpLand = value; 
			}
		}
	
		bool? _CCTpLandPrimary;
		[Sqo.Attributes.UseVariable("_CCTpLandPrimary")]
		public bool? CCTpLandPrimary
		{
			get 
			{ 
				return _CCTpLandPrimary; 
			}
			set
			{
				_CCTpLandPrimary = value; 
			}
		}
	
		/// <summary>
		/// MCDisplay through MCComOptu are nullable integer codes. Null separates a value that was
		/// never set from a stored 0.
		/// </summary>
		int? _MCDisplay;
		[Sqo.Attributes.UseVariable("_MCDisplay")]
		public int? MCDisplay
		{
			get 
			{ 
				return _MCDisplay; 
			}
			set
			{
				_MCDisplay = value; 
			}
		}
	
		int? _MCCounter;
		[Sqo.Attributes.UseVariable("_MCCounter")]
		public int? MCCounter
		{
			get 
			{ 
				return _MCCounter; 
			}
			set
			{
				_MCCounter = value; 
			}
		}
	
		int? _MCSmokingSol;
		[Sqo.Attributes.UseVariable("_MCSmokingSol")]
		public int? MCSmokingSol
		{
			get 
			{ 
				return _MCSmokingSol; 
			}
			set
			{
				_MCSmokingSol = value; 
			}
		}
	
		int? _MCComOptu;
		[Sqo.Attributes.UseVariable("_MCComOptu")]
		public int? MCComOptu
		{
			get 
			{ 
				return _MCComOptu; 
			}
			set
			{
				_MCComOptu = value; 
			}
		}
	
		/// <summary>
		/// Channel through LoyaltyProgram are nullable integer codes. ConTimeSpend is a whole
		/// number whose unit this class does not fix.
		/// </summary>
		int? _Channel;
		[Sqo.Attributes.UseVariable("_Channel")]
		public int? Channel
		{
			get 
			{ 
				return _Channel; 
			}
			set
			{
				_Channel = value; 
			}
		}
	
		int? _ReasonForVisit;
		[Sqo.Attributes.UseVariable("_ReasonForVisit")]
		public int? ReasonForVisit
		{
			get 
			{ 
				return _ReasonForVisit; 
			}
			set
			{
				_ReasonForVisit = value; 
			}
		}
	
		int? _ConTimeSpend;
		[Sqo.Attributes.UseVariable("_ConTimeSpend")]
		public int? ConTimeSpend
		{
			get 
			{ 
				return _ConTimeSpend; 
			}
			set
			{
				_ConTimeSpend = value; 
			}
		}
	
		int? _ShopperChannel;
		[Sqo.Attributes.UseVariable("_ShopperChannel")]
		public int? ShopperChannel
		{
			get 
			{ 
				return _ShopperChannel; 
			}
			set
			{
				_ShopperChannel = value; 
			}
		}
	
		int? _LoyaltyProgram;
		[Sqo.Attributes.UseVariable("_LoyaltyProgram")]
		public int? LoyaltyProgram
		{
			get 
			{ 
				return _LoyaltyProgram; 
			}
			set
			{
				_LoyaltyProgram = value; 
			}
		}
	
		/// <summary>
		/// SeatingArrangements is a three-valued flag, where null means the value was not recorded.
		/// </summary>
		bool? _SeatingArrangements;
		[Sqo.Attributes.UseVariable("_SeatingArrangements")]
		public bool? SeatingArrangements
		{
			get 
			{ 
				return _SeatingArrangements; 
			}
			set
			{
				_SeatingArrangements = value; 
			}
		}
	
		/// <summary>
		/// PBBat and PBThirdParty are kept as free text, not as codes.
		/// </summary>
		string _PBBat;
		[Sqo.Attributes.UseVariable("_PBBat")]
		public string PBBat
		{
			get 
			{ 
				return _PBBat; 
			}
			set
			{
				_PBBat = value; 
			}
		}
	
		string _PBThirdParty;
		[Sqo.Attributes.UseVariable("_PBThirdParty")]
		public string PBThirdParty
		{
			get 
			{ 
				return _PBThirdParty; 
			}
			set
			{
				_PBThirdParty = value; 
			}
		}
	
		/// <summary>
		/// Active is bool? here but a plain bool in every link class. So a filter such as Active ==
		/// true skips outlets where it is null, while a new link row starts at false.
		/// </summary>
		bool? _Confirm;
		[Sqo.Attributes.UseVariable("_Confirm")]
		public bool? Confirm
		{
			get 
			{ 
				return _Confirm; 
			}
			set
			{
				_Confirm = value; 
			}
		}
	
		bool? _Active;
		[Sqo.Attributes.UseVariable("_Active")]
		public bool? Active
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
		/// Syncable is a plain bool, so a newly built OutletInfo holds false until a caller sets
		/// it.
		/// </summary>
		bool _Syncable;
		[Sqo.Attributes.UseVariable("_Syncable")]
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
	
		string _UserId;
		[Sqo.Attributes.UseVariable("_UserId")]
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
		/// ReportedTime and CompletedTime are strings, while the audit and start/end times are
		/// DateTime?. Any text is accepted, and comparing two of these values compares characters,
		/// which orders them by time only if their format happens to sort that way.
		/// </summary>
		string _ReportedTime;
		[Sqo.Attributes.UseVariable("_ReportedTime")]
		public string ReportedTime
		{
			get 
			{ 
				return _ReportedTime; 
			}
			set
			{
				_ReportedTime = value; 
			}
		}
	
		string _CompletedTime;
		[Sqo.Attributes.UseVariable("_CompletedTime")]
		public string CompletedTime
		{
			get 
			{ 
				return _CompletedTime; 
			}
			set
			{
				_CompletedTime = value; 
			}
		}
	
		/// <summary>
		/// New and Deleted are stored as ordinary nullable data. Setting Deleted only assigns the
		/// field and does not remove the object from the database.
		/// </summary>
		bool? _New;
		[Sqo.Attributes.UseVariable("_New")]
		public bool? New
		{
			get 
			{ 
				return _New; 
			}
			set
			{
				_New = value; 
			}
		}
	
		bool? _Deleted;
		[Sqo.Attributes.UseVariable("_Deleted")]
		public bool? Deleted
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
	
		/// <summary>
		/// The coordinates are single-precision floats with roughly seven significant digits. For a
		/// value between 64 and 128, such as 79.86, adjacent floats are 2^-17, about 0.0000076,
		/// apart, so finer digits are rounded away.
		/// </summary>
		float? _GPSLat;
		[Sqo.Attributes.UseVariable("_GPSLat")]
		public float? GPSLat
		{
			get 
			{ 
				return _GPSLat; 
			}
			set
			{
				_GPSLat = value; 
			}
		}
	
		float? _GPSLong;
		[Sqo.Attributes.UseVariable("_GPSLong")]
		public float? GPSLong
		{
			get 
			{ 
				return _GPSLong; 
			}
			set
			{
				_GPSLong = value; 
			}
		}
	
		/// <summary>
		/// The created and last-modified fields are plain data. The setters stamp nothing, so these
		/// stay null until something assigns them.
		/// </summary>
		string _CreatedBy;
		[Sqo.Attributes.UseVariable("_CreatedBy")]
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
	
		System.DateTime? _CreatedDateTime;
		[Sqo.Attributes.UseVariable("_CreatedDateTime")]
		public System.DateTime? CreatedDateTime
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
	
		string _LastModifiedBy;
		[Sqo.Attributes.UseVariable("_LastModifiedBy")]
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
	
		System.DateTime? _LastModifiedDateTime;
		[Sqo.Attributes.UseVariable("_LastModifiedDateTime")]
		public System.DateTime? LastModifiedDateTime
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
		/// Extra1 to Extra4 are spare string columns whose meaning is not defined in this class.
		/// </summary>
		string _Extra1;
		[Sqo.Attributes.UseVariable("_Extra1")]
		public string Extra1
		{
			get 
			{ 
				return _Extra1; 
			}
			set
			{
				_Extra1 = value; 
			}
		}
	
		string _Extra2;
		[Sqo.Attributes.UseVariable("_Extra2")]
		public string Extra2
		{
			get 
			{ 
				return _Extra2; 
			}
			set
			{
				_Extra2 = value; 
			}
		}
	
		string _Extra3;
		[Sqo.Attributes.UseVariable("_Extra3")]
		public string Extra3
		{
			get 
			{ 
				return _Extra3; 
			}
			set
			{
				_Extra3 = value; 
			}
		}
	
		string _Extra4;
		[Sqo.Attributes.UseVariable("_Extra4")]
		public string Extra4
		{
			get 
			{ 
				return _Extra4; 
			}
			set
			{
				_Extra4 = value; 
			}
		}
	
		/// <summary>
		/// Version is free text, and nothing here compares or increments it.
		/// </summary>
		string _Version;
		[Sqo.Attributes.UseVariable("_Version")]
		public string Version
		{
			get 
			{ 
				return _Version; 
			}
			set
			{
				_Version = value; 
			}
		}
	
		/// <summary>
		/// StartDateTime and EndDateTime may each be null. Nothing checks that the end falls after
		/// the start.
		/// </summary>
		System.DateTime? _StartDateTime;
		[Sqo.Attributes.UseVariable("_StartDateTime")]
		public System.DateTime? StartDateTime
		{
			get 
			{ 
				return _StartDateTime; 
			}
			set
			{
				_StartDateTime = value; 
			}
		}
	
		System.DateTime? _EndDateTime;
		[Sqo.Attributes.UseVariable("_EndDateTime")]
		public System.DateTime? EndDateTime
		{
			get 
			{ 
				return _EndDateTime; 
			}
			set
			{
				_EndDateTime = value; 
			}
		}
	
		/// <summary>
		/// VisitDate is not nullable, so an object that never had it set holds DateTime.MinValue
		/// rather than null. A query for a real visit date will not match such an object.
		/// </summary>
		System.DateTime _VisitDate;
		[Sqo.Attributes.UseVariable("_VisitDate")]
		public System.DateTime VisitDate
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
	
		/// <summary>
		/// ZENVAROAccId is a plain int and holds 0 when unset. Only the shown fields, not this one,
		/// form the sync key.
		/// </summary>
		int _ZENVAROAccId;
		[Sqo.Attributes.UseVariable("_ZENVAROAccId")]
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
		/// The spare columns continue with mixed types: Extra5 and Extra7 are bool?, Extra8 is
		/// int?, and Extra6 and Extra9 are strings.
		/// </summary>
		bool? _Extra5;
		[Sqo.Attributes.UseVariable("_Extra5")]
		public bool? Extra5
		{
			get 
			{ 
				return _Extra5; 
			}
			set
			{
				_Extra5 = value; 
			}
		}
	
		/// <summary>
		/// OTGroupId is a nullable integer, and no group type in this file refers to it.
		/// </summary>
		int? _OTGroupId;
		[Sqo.Attributes.UseVariable("_OTGroupId")]
		public int? OTGroupId
		{
			get 
			{ 
				return _OTGroupId; 
			}
			set
			{
				_OTGroupId = value; 
			}
		}
	
		string _Extra6;
		[Sqo.Attributes.UseVariable("_Extra6")]
		public string Extra6
		{
			get 
			{ 
				return _Extra6; 
			}
			set
			{
				_Extra6 = value; 
			}
		}
	
		bool? _Extra7;
		[Sqo.Attributes.UseVariable("_Extra7")]
		public bool? Extra7
		{
			get 
			{ 
				return _Extra7; 
			}
			set
			{
				_Extra7 = value; 
			}
		}
	
		int? _Extra8;
		[Sqo.Attributes.UseVariable("_Extra8")]
		public int? Extra8
		{
			get 
			{ 
				return _Extra8; 
			}
			set
			{
				_Extra8 = value; 
			}
		}
	
		string _Extra9;
		[Sqo.Attributes.UseVariable("_Extra9")]
		public string Extra9
		{
			get 
			{ 
				return _Extra9; 
			}
			set
			{
				_Extra9 = value; 
			}
		}
	}

	/// <summary>
	/// Holds volume figures per outlet and item. OTNo and ItemMasterId together form the key. For
	/// example, rows ("A1", 5) and ("A1", 6) are separate entities, while two objects both keyed
	/// ("A1", 5) name the same synced entity.
	/// </summary>
	public class OutletByVol : SiaqodbSyncProvider.SiaqodbOfflineEntity
	{
		/// <summary>
		/// Each key field has its own index, so a lookup by outlet alone or by item id alone can
		/// use one of them.
		/// </summary>
		[Sqo.Attributes.Index]
		string _OTNo;
		[Sqo.Attributes.UseVariable("_OTNo")]
		[Microsoft.Synchronization.ClientServices.Key]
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
		/// An int key starts at 0 on a new object, so a row saved without setting ItemMasterId is
		/// keyed by its OTNo and item 0.
		/// </summary>
		[Sqo.Attributes.Index]
		int _ItemMasterId;
		[Sqo.Attributes.UseVariable("_ItemMasterId")]
		[Microsoft.Synchronization.ClientServices.Key]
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
	
		/// <summary>
		/// Null means no figure was given, while 0 is a reported zero. Using long leaves room
		/// beyond int's limit of 2,147,483,647.
		/// </summary>
		long? _RetailVol;
		[Sqo.Attributes.UseVariable("_RetailVol")]
		public long? RetailVol
		{
			get 
			{ 
				return _RetailVol; 
			}
			set
			{
				_RetailVol = value; 
			}
		}
	
		long? _WholesaleVol;
		[Sqo.Attributes.UseVariable("_WholesaleVol")]
		public long? WholesaleVol
		{
			get 
			{ 
				return _WholesaleVol; 
			}
			set
			{
				_WholesaleVol = value; 
			}
		}
	
		string _UserId;
		[Sqo.Attributes.UseVariable("_UserId")]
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
		/// Syncable and Active are plain bools here, so a new row starts with both set to false.
		/// </summary>
		bool _Syncable;
		[Sqo.Attributes.UseVariable("_Syncable")]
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
	
		bool _Active;
		[Sqo.Attributes.UseVariable("_Active")]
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
		/// VisitDate is not part of the key, so a row for the same outlet and item on a later visit
		/// date has the same identity as the earlier one.
		/// </summary>
		System.DateTime _VisitDate;
		[Sqo.Attributes.UseVariable("_VisitDate")]
		public System.DateTime VisitDate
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
	
		/// <summary>
		/// This is a plain int that stays 0 until set. As in OutletInfo, it sits outside the key.
		/// </summary>
		int _ZENVAROAccId;
		[Sqo.Attributes.UseVariable("_ZENVAROAccId")]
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

	/// <summary>
	/// Pairs one outlet with one assessment id. OTNo and AuthoAssesmentId form the key, so an
	/// outlet with ids 1 and 3 has two rows, ("A1", 1) and ("A1", 3).
	/// </summary>
	public class OutletwiseAuthorityAssesment : SiaqodbSyncProvider.SiaqodbOfflineEntity
	{
		[Sqo.Attributes.Index]
		string _OTNo;
		[Sqo.Attributes.UseVariable("_OTNo")]
		[Microsoft.Synchronization.ClientServices.Key]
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
		/// AuthoAssesmentId starts at 0 on a new object, and nothing checks it against a list of
		/// assessments.
		/// </summary>
		[Sqo.Attributes.Index]
		int _AuthoAssesmentId;
		[Sqo.Attributes.UseVariable("_AuthoAssesmentId")]
		[Microsoft.Synchronization.ClientServices.Key]
		public int AuthoAssesmentId
		{
			get 
			{ 
				return _AuthoAssesmentId; 
			}
			set
			{
				_AuthoAssesmentId = value; 
			}
		}
	
		string _UserId;
		[Sqo.Attributes.UseVariable("_UserId")]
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
	
		bool _Syncable;
		[Sqo.Attributes.UseVariable("_Syncable")]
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
		/// Active starts at false on a new row, so a row meant to count must have Active set
		/// explicitly.
		/// </summary>
		bool _Active;
		[Sqo.Attributes.UseVariable("_Active")]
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
	
		System.DateTime _VisitDate;
		[Sqo.Attributes.UseVariable("_VisitDate")]
		public System.DateTime VisitDate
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
	
		int _ZENVAROAccId;
		[Sqo.Attributes.UseVariable("_ZENVAROAccId")]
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

	/// <summary>
	/// Pairs one outlet with one canvass-by id, keyed by OTNo and CanvassById, with the same shape
	/// as the other link classes.
	/// </summary>
	public class OutletwiseCanvassBy : SiaqodbSyncProvider.SiaqodbOfflineEntity
	{
		[Sqo.Attributes.Index]
		string _OTNo;
		[Sqo.Attributes.UseVariable("_OTNo")]
		[Microsoft.Synchronization.ClientServices.Key]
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
		/// CanvassById is an int key, so a row saved without it set is keyed by its OTNo and 0.
		/// </summary>
		[Sqo.Attributes.Index]
		int _CanvassById;
		[Sqo.Attributes.UseVariable("_CanvassById")]
		[Microsoft.Synchronization.ClientServices.Key]
		public int CanvassById
		{
			get 
			{ 
				return _CanvassById; 
			}
			set
			{
				_CanvassById = value; 
			}
		}
	
		string _UserId;
		[Sqo.Attributes.UseVariable("_UserId")]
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
	
		bool _Syncable;
		[Sqo.Attributes.UseVariable("_Syncable")]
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
	
		bool _Active;
		[Sqo.Attributes.UseVariable("_Active")]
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
		/// VisitDate sits outside the key, so later visits reuse the identity of the same outlet
		/// and id pair.
		/// </summary>
		System.DateTime _VisitDate;
		[Sqo.Attributes.UseVariable("_VisitDate")]
		public System.DateTime VisitDate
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
	
		int _ZENVAROAccId;
		[Sqo.Attributes.UseVariable("_ZENVAROAccId")]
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

	/// <summary>
	/// Pairs one outlet with one OPPId, keyed by the two together. The class has the same fields
	/// and defaults as the other link classes.
	/// </summary>
	public class OutletwiseCommunicationOpp : SiaqodbSyncProvider.SiaqodbOfflineEntity
	{
		[Sqo.Attributes.Index]
		string _OTNo;
		[Sqo.Attributes.UseVariable("_OTNo")]
		[Microsoft.Synchronization.ClientServices.Key]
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
		/// OPPId starts at 0 until set, and that 0 becomes part of the row's identity.
		/// </summary>
		[Sqo.Attributes.Index]
		int _OPPId;
		[Sqo.Attributes.UseVariable("_OPPId")]
		[Microsoft.Synchronization.ClientServices.Key]
		public int OPPId
		{
			get 
			{ 
				return _OPPId; 
			}
			set
			{
				_OPPId = value; 
			}
		}
	
		string _UserId;
		[Sqo.Attributes.UseVariable("_UserId")]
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
	
		bool _Syncable;
		[Sqo.Attributes.UseVariable("_Syncable")]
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
	
		bool _Active;
		[Sqo.Attributes.UseVariable("_Active")]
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
	
		System.DateTime _VisitDate;
		[Sqo.Attributes.UseVariable("_VisitDate")]
		public System.DateTime VisitDate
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
	
		int _ZENVAROAccId;
		[Sqo.Attributes.UseVariable("_ZENVAROAccId")]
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

	/// <summary>
	/// Pairs one outlet with one LanguageId, keyed by the pair. This row form sits beside
	/// OutletInfo's per-language flags with no link between them.
	/// </summary>
	public class OutletwiseLanguage : SiaqodbSyncProvider.SiaqodbOfflineEntity
	{
		[Sqo.Attributes.Index]
		string _OTNo;
		[Sqo.Attributes.UseVariable("_OTNo")]
		[Microsoft.Synchronization.ClientServices.Key]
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
		/// Each language for an outlet is its own row. An outlet with LanguageId values 1 and 2
		/// holds two rows under the same OTNo.
		/// </summary>
		[Sqo.Attributes.Index]
		int _LanguageId;
		[Sqo.Attributes.UseVariable("_LanguageId")]
		[Microsoft.Synchronization.ClientServices.Key]
		public int LanguageId
		{
			get 
			{ 
				return _LanguageId; 
			}
			set
			{
				_LanguageId = value; 
			}
		}
	
		string _UserId;
		[Sqo.Attributes.UseVariable("_UserId")]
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
	
		bool _Syncable;
		[Sqo.Attributes.UseVariable("_Syncable")]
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
		/// Active is a plain bool here, unlike the nullable Active on OutletInfo.
		/// </summary>
		bool _Active;
		[Sqo.Attributes.UseVariable("_Active")]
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
	
		System.DateTime _VisitDate;
		[Sqo.Attributes.UseVariable("_VisitDate")]
		public System.DateTime VisitDate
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
	
		int _ZENVAROAccId;
		[Sqo.Attributes.UseVariable("_ZENVAROAccId")]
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

	/// <summary>
	/// Pairs one outlet with one OtherProductsId, keyed by the two together. It sits beside the
	/// single OTOtherProducts code on OutletInfo.
	/// </summary>
	public class OutletwiseOtherProducts : SiaqodbSyncProvider.SiaqodbOfflineEntity
	{
		[Sqo.Attributes.Index]
		string _OTNo;
		[Sqo.Attributes.UseVariable("_OTNo")]
		[Microsoft.Synchronization.ClientServices.Key]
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
		/// OtherProductsId is indexed and part of the key, and it starts at 0 on a new object.
		/// </summary>
		[Sqo.Attributes.Index]
		int _OtherProductsId;
		[Sqo.Attributes.UseVariable("_OtherProductsId")]
		[Microsoft.Synchronization.ClientServices.Key]
		public int OtherProductsId
		{
			get 
			{ 
				return _OtherProductsId; 
			}
			set
			{
				_OtherProductsId = value; 
			}
		}
	
		string _UserId;
		[Sqo.Attributes.UseVariable("_UserId")]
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
	
		bool _Syncable;
		[Sqo.Attributes.UseVariable("_Syncable")]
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
	
		bool _Active;
		[Sqo.Attributes.UseVariable("_Active")]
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
		/// VisitDate starts as DateTime.MinValue until set, and it is not part of the key.
		/// </summary>
		System.DateTime _VisitDate;
		[Sqo.Attributes.UseVariable("_VisitDate")]
		public System.DateTime VisitDate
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
	
		/// <summary>
		/// ZENVAROAccId is stored with each link row but takes no part in its sync identity.
		/// </summary>
		int _ZENVAROAccId;
		[Sqo.Attributes.UseVariable("_ZENVAROAccId")]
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
#pragma warning restore 1591
