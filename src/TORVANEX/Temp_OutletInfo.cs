using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    /// <summary>
    /// Offline record of one outlet visit, stored by Siaqodb and synced through
    /// SiaqodbOfflineEntity. OTNo is the only key, so a second record with the same OTNo is treated
    /// as the same row, not a new one. Almost every field is nullable, so null means "not captured"
    /// and must be kept apart from false or zero.
    /// </summary>
    public class Temp_OutletInfo:SiaqodbOfflineEntity
    {
        /// <summary>
        /// Primary Key
        /// OutletRefNo in MineTra
        /// </summary>
        [Index]
        private string _OTNo;
        /// <summary>
        /// UseVariable ties this property to the backing field _OTNo by name. Siaqodb queries and
        /// sync read the field, so renaming the field without updating this string breaks lookups
        /// on the key. The same holds for every UseVariable attribute in these classes.
        /// </summary>
        [UseVariable("_OTNo")]
        [Key]
        public string OTNo
        {
            get { return _OTNo; }
            set { _OTNo = value; }
        }
        /// <summary>
        /// OutletRefNo in MineTra. New OTNo is assigned for outlet in repository.
        /// </summary>
        private string _Region;
        /// <summary>
        /// Despite its name, the existing comment says this holds the outlet's OutletRefNo. Use it
        /// by what it stores and don't assume it holds a region.
        /// </summary>
        [UseVariable("_Region")]
        public string Region
        {
            get { return _Region; }
            set { _Region = value; }
        }
        /// <summary>
        /// Repository Name
        /// </summary>
        private string _Distributor;
        [UseVariable("_Distributor")]
        public string Distributor
        {
            get { return _Distributor; }
            set { _Distributor = value; }
        }
        /// <summary>
        /// Depot Name
        /// </summary>
        private string _Market;
        [UseVariable("_Market")]
        public string Market
        {
            get { return _Market; }
            set { _Market = value; }
        }
        /// <summary>
        /// Route Book
        /// </summary>
        private string _VehicleType;
        [UseVariable("_VehicleType")]
        public string VehicleType
        {
            get { return _VehicleType; }
            set { _VehicleType = value; }
        }
        /// <summary>
        /// Sub route code
        /// </summary>
        private string _RouteNumber;
        [UseVariable("_RouteNumber")]
        public string RouteNumber
        {
            get { return _RouteNumber; }
            set { _RouteNumber = value; }
        }
        /// <summary>
        /// This is linked to the van.
        /// Van Load On(VanNo in MineTra)
        /// </summary>
        private string _SubRoute;
        [UseVariable("_SubRoute")]
        public string SubRoute
        {
            get { return _SubRoute; }
            set { _SubRoute = value; }
        }
        /// <summary>
        /// Outlet Name (OutletName MineTra)
        /// </summary>
        private string _OTName;
        [UseVariable("_OTName")]
        public string OTName
        {
            get { return _OTName; }
            set { _OTName = value; }
        }
        /// <summary>
        /// OutletAddress1 + OutletAddress2 (OutletAddress1 + OutletAddress2 in MineTra)
        /// </summary>
        private string _OTAddress;
        [UseVariable("_OTAddress")]
        public string OTAddress
        {
            get { return _OTAddress; }
            set { _OTAddress = value; }
        }
        /// <summary>
        /// OutletArea in MineTra
        /// </summary>
        private string _OTVillage;
        [UseVariable("_OTVillage")]
        public string OTVillage
        {
            get { return _OTVillage; }
            set { _OTVillage = value; }
        }
        /// <summary>
        /// OutletCity in MineTra
        /// </summary>
        private string _OTTown;
        [UseVariable("_OTTown")]
        public string OTTown
        {
            get { return _OTTown; }
            set { _OTTown = value; }
        }
        /// <summary>
        /// OutletTelNo in MineTra
        /// </summary>
        private string _OTTelNo;
        [UseVariable("_OTTelNo")]
        public string OTTelNo
        {
            get { return _OTTelNo; }
            set { _OTTelNo = value; }
        }
        /// <summary>
        /// OutletType in MineTra
        /// 480=Wholesaler
        /// 479=Free Trade Zone
        /// 478=Beach Resorts
        /// 477=Hotel
        /// 476=Super Market
        /// 475=Dept Store
        /// 474=Duty Free
        /// 473=Pharmacy
        /// 472=Bakery
        /// 471=Meat Shop World
        /// 470=Meat Shop
        /// 469=Liquor BS
        /// 468=Liquor Shop
        /// 467=Grocery
        /// 466=Provision Shop
        /// 465=Fishery Shop
        /// 464=SC Outlet District
        /// 463=SC Outlet Island
        /// 462=Cafeteria
        /// 461=Milk Food
        /// 460=Cat House
        /// 459=Shop-Ice Cream
        /// 458=Shop-Confectionary
        /// 457=Shop-Soft Drinks
        /// 456=Shop-Grocery
        /// 455=Restaurants
        /// 454=Mudalali Shops
        /// 453=Book Shops
        /// 452=Gift Shops
        /// 451=Hardware Shops
        /// 450=Hardwares
        /// 449=Department Stores
        /// 448=Fish Shops
        /// 447=Meet Shops
        /// 446=Sundry Shops
        /// 445=Grocery Supper Market
        /// </summary>
        private int? _OTDistrict;
        /// <summary>
        /// Stores the OutletType code listed above, not a district. Keep the number matching the
        /// server's lookup table, because it syncs as a raw int.
        /// </summary>
        [UseVariable("_OTDistrict")]
        public int? OTDistrict
        {
            get { return _OTDistrict; }
            set { _OTDistrict = value; }
        }
        /// <summary>
        /// OutletIslandGroup in MineTra
        /// 444=Wholesale
        /// 443=Super Market
        /// 442=Retail Outlet
        /// 441=SC Outlet
        /// 440=Hotel & Resort
        /// </summary>
        private int? _OTProvince;
        /// <summary>
        /// Stores the OutletIslandGroup code (440 to 444 above), not a province.
        /// </summary>
        [UseVariable("_OTProvince")]
        public int? OTProvince
        {
            get { return _OTProvince; }
            set { _OTProvince = value; }
        }
        private int? _OTGeoLoc;
        [UseVariable("_OTGeoLoc")]
        public int? OTGeoLoc
        {
            get { return _OTGeoLoc; }
            set { _OTGeoLoc = value; }
        }
        private int? _OTStatus;
        [UseVariable("_OTStatus")]
        public int? OTStatus
        {
            get { return _OTStatus; }
            set { _OTStatus = value; }
        }
        /// <summary>
        /// OutletPriority in MineTra
        /// 1=Very Good
        /// 2=Good
        /// 3=Fair
        /// </summary>
        private int? _OTOtherProducts;
        /// <summary>
        /// Stores the OutletPriority code (1 to 3 above), not an other-products value.
        /// </summary>
        [UseVariable("_OTOtherProducts")]
        public int? OTOtherProducts
        {
            get { return _OTOtherProducts; }
            set { _OTOtherProducts = value; }
        }
        private int? _OTPeri;
        [UseVariable("_OTPeri")]
        public int? OTPeri
        {
            get { return _OTPeri; }
            set { _OTPeri = value; }
        }
        /// <summary>
        /// OutletVisitFrequncy in MineTra
        /// 5=Forthnightly
        /// 4=Monthly
        /// 3=Weekly
        /// 2=Daily
        /// 1=Unmanning
        /// </summary>
        private int? _OTVisitFrequnce;
        /// <summary>
        /// Codes are not ordered by frequency. 5 is fortnightly and 4 is monthly, so don't compare
        /// the values as a scale.
        /// </summary>
        [UseVariable("_OTVisitFrequnce")]
        public int? OTVisitFrequnce
        {
            get { return _OTVisitFrequnce; }
            set { _OTVisitFrequnce = value; }
        }
        /// <summary>
        /// OutletSharePrice in MineTra
        /// </summary>
        private int? _OTASUShare;
        [UseVariable("_OTASUShare")]
        public int? OTASUShare
        {
            get { return _OTASUShare; }
            set { _OTASUShare = value; }
        }
        /// <summary>
        /// Eg. Shop Details
        /// </summary>
        private bool? _OTAuthAssesOrder;
        /// <summary>
        /// The four OTAuthAsses flags are nullable. Null means the assessment was not answered,
        /// which is different from false.
        /// </summary>
        [UseVariable("_OTAuthAssesOrder")]
        public bool? OTAuthAssesOrder
        {
            get { return _OTAuthAssesOrder; }
            set { _OTAuthAssesOrder = value; }
        }
        private bool? _OTAuthAssesDistribute;
        [UseVariable("_OTAuthAssesDistribute")]
        public bool? OTAuthAssesDistribute
        {
            get { return _OTAuthAssesDistribute; }
            set { _OTAuthAssesDistribute = value; }
        }
        /// <summary>
        /// Eg. Handling Credit
        /// </summary>
        private bool? _OTAuthAssesPrice;
        [UseVariable("_OTAuthAssesPrice")]
        public bool? OTAuthAssesPrice
        {
            get { return _OTAuthAssesPrice; }
            set { _OTAuthAssesPrice = value; }
        }
        /// <summary>
        /// Eg. Handling Cash
        /// </summary>
        private bool? _OTAuthAssesMerc;
        [UseVariable("_OTAuthAssesMerc")]
        public bool? OTAuthAssesMerc
        {
            get { return _OTAuthAssesMerc; }
            set { _OTAuthAssesMerc = value; }
        }
        /// <summary>
        /// ContactTitle in MineTra
        /// 275=Smt
        /// 5=Ms
        /// 4=Miss
        /// 3=Mrs
        /// 2=Mr
        /// 1=Mr
        /// </summary>
        private int? _CCTitle;
        /// <summary>
        /// Both 1 and 2 mean "Mr" in the list above, and 275 sits far outside the 1 to 5 range.
        /// Match on the exact code and not on the title text.
        /// </summary>
        [UseVariable("_CCTitle")]
        public int? CCTitle
        {
            get { return _CCTitle; }
            set { _CCTitle = value; }
        }
        /// <summary>
        /// Contact Name (ConOwnerName + ConOwnerSurname in MineTra)
        /// </summary>
        private string _CCFirstName;
        [UseVariable("_CCFirstName")]
        public string CCFirstName
        {
            get { return _CCFirstName; }
            set { _CCFirstName = value; }
        }
        /// <summary>
        /// Eithnicity in MineTra
        /// 431=Christians
        /// 430=Indian Tamils
        /// 429=Muslims
        /// 428=Tamils
        /// 427=Sinhalese
        /// </summary>
        private int? _CCEthnicity;
        [UseVariable("_CCEthnicity")]
        public int? CCEthnicity
        {
            get { return _CCEthnicity; }
            set { _CCEthnicity = value; }
        }
        /// <summary>
        /// Linked HandlingLanguage in MineTra
        /// </summary>
        private bool? _CCLanguageSin;
        /// <summary>
        /// The three language flags are independent, so an outlet can have several languages set at
        /// once.
        /// </summary>
        [UseVariable("_CCLanguageSin")]
        public bool? CCLanguageSin
        {
            get { return _CCLanguageSin; }
            set { _CCLanguageSin = value; }
        }
        /// <summary>
        /// Linked HandlingLanguage in MineTra
        /// </summary>
        private bool? _CCLanguageTam;
        [UseVariable("_CCLanguageTam")]
        public bool? CCLanguageTam
        {
            get { return _CCLanguageTam; }
            set { _CCLanguageTam = value; }
        }
        /// <summary>
        /// Linked HandlingLanguage in MineTra
        /// </summary>
        private bool? _CCLanguageEng;
        [UseVariable("_CCLanguageEng")]
        public bool? CCLanguageEng
        {
            get { return _CCLanguageEng; }
            set { _CCLanguageEng = value; }
        }
        private string _CCTpMobile;
        [UseVariable("_CCTpMobile")]
        public string CCTpMobile
        {
            get { return _CCTpMobile; }
            set { _CCTpMobile = value; }
        }
        private bool? _CCTpMobilePrimary;
        [UseVariable("_CCTpMobilePrimary")]
        public bool? CCTpMobilePrimary
        {
            get { return _CCTpMobilePrimary; }
            set { _CCTpMobilePrimary = value; }
        }
        private string _CCTpLand;
        [UseVariable("_CCTpLand")]
        public string CCTpLand
        {
            get { return _CCTpLand; }
            set { _CCTpLand = value; }
        }
        private bool? _CCTpLandPrimary;
        [UseVariable("_CCTpLandPrimary")]
        public bool? CCTpLandPrimary
        {
            get { return _CCTpLandPrimary; }
            set { _CCTpLandPrimary = value; }
        }
        /// <summary>
        /// Refrigerator Shelf : Number linked to Demand Generation
        /// </summary>
        private int? _MCDisplay;
        /// <summary>
        /// The count feeds demand generation, so null and 0 differ: null is not captured and 0
        /// means none.
        /// </summary>
        [UseVariable("_MCDisplay")]
        public int? MCDisplay
        {
            get { return _MCDisplay; }
            set { _MCDisplay = value; }
        }
        /// <summary>
        /// Number of Counter is used to calculate Target Value
        /// MineTraVariable : MCNumberOfShowcases
        /// </summary>
        private int? _MCCounter;
        /// <summary>
        /// The target value is calculated from this count, so a null here leaves no counter figure
        /// to work with.
        /// </summary>
        [UseVariable("_MCCounter")]
        public int? MCCounter
        {
            get { return _MCCounter; }
            set { _MCCounter = value; }
        }
        private int? _MCSmokingSol;
        [UseVariable("_MCSmokingSol")]
        public int? MCSmokingSol
        {
            get { return _MCSmokingSol; }
            set { _MCSmokingSol = value; }
        }
        /// <summary>
        /// "# Brand Ambassadors"
        /// </summary>
        private int? _MCComOptu;
        [UseVariable("_MCComOptu")]
        public int? MCComOptu
        {
            get { return _MCComOptu; }
            set { _MCComOptu = value; }
        }
        /// <summary>
        /// ConVisitSurveyType in MineTra
        /// 500=Phone
        /// 499=Email
        /// 498=Interview
        /// 497=Observation
        /// </summary>
        private int? _Channel;
        [UseVariable("_Channel")]
        public int? Channel
        {
            get { return _Channel; }
            set { _Channel = value; }
        }
        /// <summary>
        /// ConPurpose
        /// 512=Compliance
        /// 511=Monitor Payment Rules
        /// 510=Plan Display
        /// 509=Update Invoices
        /// 508=Order Taking
        /// 507=Sign MOU
        /// 506=Visibility
        /// 505=Promotion
        /// </summary>
        private int? _ReasonForVisit;
        [UseVariable("_ReasonForVisit")]
        public int? ReasonForVisit
        {
            get { return _ReasonForVisit; }
            set { _ReasonForVisit = value; }
        }
        /// <summary>
        /// ConVisitPurpose in MineTra
        /// 516=Activity not planned
        /// 515=Freebee Adjusted
        /// 514=Telecommunications Problem
        /// 513=Activity Completed
        /// 512=Complied with Activity Plan
        /// 511=No Purchase Activity Executed
        /// </summary>
        private int? _ConTimeSpend;
        /// <summary>
        /// Despite the name, this holds a ConVisitPurpose code. 511 and 512 are also used by
        /// ReasonForVisit for other meanings, so codes are only meaningful together with their
        /// field.
        /// </summary>
        [UseVariable("_ConTimeSpend")]
        public int? ConTimeSpend
        {
            get { return _ConTimeSpend; }
            set { _ConTimeSpend = value; }
        }
        /// <summary>
        /// ShoppersChannel in MineTra
        /// 517=Hotel
        /// 56=Immigrants
        /// 55=Duty Free
        /// 54=Direct to customer
        /// 53=General trade
        /// </summary>
        private int? _ShopperChannel;
        [UseVariable("_ShopperChannel")]
        public int? ShopperChannel
        {
            get { return _ShopperChannel; }
            set { _ShopperChannel = value; }
        }
        /// <summary>
        /// ConLoyaltyProgram in MineTra
        /// 543=None
        /// 542=MOU
        /// 541=Weekly Rebate
        /// 540=Fortnightly Rebate
        /// 539=Mounthly Rebate
        /// 538=Promotion License Rebate
        /// 537=First Sale Offer
        /// 536=Stock Replacements
        /// 535=Display Materials
        /// 534=Asu Free Samples
        /// 533=Plano Mercheandizers
        /// 532=End of Period Target Rebate
        /// 531=End of Year Target Rebate
        /// 530=Early Payment Rebate
        /// 529=Factory Incntive programe
        /// 528=Delivery Discount
        /// 527=Idea Merchandising
        /// 526=Discount for Cash Payment
        /// </summary>
        private int? _LoyaltyProgram;
        [UseVariable("_LoyaltyProgram")]
        public int? LoyaltyProgram
        {
            get { return _LoyaltyProgram; }
            set { _LoyaltyProgram = value; }
        }
        private bool? _SeatingArrangements;
        [UseVariable("_SeatingArrangements")]
        public bool? SeatingArrangements
        {
            get { return _SeatingArrangements; }
            set { _SeatingArrangements = value; }
        }
        /// <summary>
        ///  Mtbc in MineTra
        /// </summary>
        private string _PBBat;
        [UseVariable("_PBBat")]
        public string PBBat
        {
            get { return _PBBat; }
            set { _PBBat = value; }
        }
        /// <summary>
        /// LeadTimeDist in MineTra
        /// </summary>
        private string _PBThirdParty;
        [UseVariable("_PBThirdParty")]
        public string PBThirdParty
        {
            get { return _PBThirdParty; }
            set { _PBThirdParty = value; }
        }
        private bool? _Confirm;
        [UseVariable("_Confirm")]
        public bool? Confirm
        {
            get { return _Confirm; }
            set { _Confirm = value; }
        }
        /// <summary>
        /// "Active:1" and  "Activation not in Progress/Depletion of Trade Account:0" are the correct values.
        /// In Old DB if the outlet is not depleted(Active) "NEW" or "DROP" or "DROP DUPL" appears in the column..
        /// </summary>
        private bool? _Active;
        /// <summary>
        /// Nullable, so a missing status stays null rather than defaulting to inactive.
        /// </summary>
        [UseVariable("_Active")]
        public bool? Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        /// <summary>
        /// data From DB is updated in Server(sql server) and we can delete the record accordingly 0/1
        /// If Syncable=0 the outlet is not checked for update/delete when syncing the DB.
        /// </summary>
        private bool _Syncable;
        /// <summary>
        /// Non-nullable and defaults to false, so a new record is skipped for update/delete during
        /// sync until this is set true.
        /// </summary>
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }
            set { _Syncable = value; }
        }
        /// <summary>
        /// Linked to Account(User) in "Accounts" Table
        /// </summary>
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        /// <summary>
        /// ReportedTime in MineTra
        /// </summary>
        private string _ReportedTime;
        /// <summary>
        /// Kept as text, not DateTime, so no date parsing or ordering is applied here.
        /// </summary>
        [UseVariable("_ReportedTime")]
        public string ReportedTime
        {
            get { return _ReportedTime; }
            set { _ReportedTime = value; }
        }
        /// <summary>
        /// CompletedTime in MineTra
        /// </summary>
        private string _CompletedTime;
        [UseVariable("_CompletedTime")]
        public string CompletedTime
        {
            get { return _CompletedTime; }
            set { _CompletedTime = value; }
        }
        private string _Week;
        [UseVariable("_Week")]
        public string Week
        {
            get { return _Week; }
            set { _Week = value; }
        }
        /// <summary>
        /// This is Not Used so depleted outlets are also shown as the value is False for them
        /// </summary>
        private bool? _New;
        /// <summary>
        /// The existing comment says this flag is not used, and depleted outlets also carry false.
        /// Filtering on it does not separate new outlets from depleted ones.
        /// </summary>
        [UseVariable("_New")]
        public bool? New
        {
            get { return _New; }
            set { _New = value; }
        }
        private bool? _Deleted;
        [UseVariable("_Deleted")]
        public bool? Deleted
        {
            get { return _Deleted; }
            set { _Deleted = value; }
        }
        /// <summary>
        /// Outlet Data should be downloaded based on only this Information, so if the GPS ware invalidated the data should be downloaded without it.
        /// </summary>
        private float? _GPSLat;
        /// <summary>
        /// Float holds about 7 significant digits, so coordinates are stored with limited
        /// precision.
        /// </summary>
        [UseVariable("_GPSLat")]
        public float? GPSLat
        {
            get { return _GPSLat; }
            set { _GPSLat = value; }
        }
        private float? _GPSLong;
        [UseVariable("_GPSLong")]
        public float? GPSLong
        {
            get { return _GPSLong; }
            set { _GPSLong = value; }
        }
        private string _CreatedBy;
        [UseVariable("_CreatedBy")]
        public string CreatedBy
        {
            get { return _CreatedBy; }
            set { _CreatedBy = value; }
        }
        private DateTime? _CreatedDateTime;
        [UseVariable("_CreatedDateTime")]
        public DateTime? CreatedDateTime
        {
            get { return _CreatedDateTime; }
            set { _CreatedDateTime = value; }
        }
        private string _LastModifiedBy;
        [UseVariable("_LastModifiedBy")]
        public string LastModifiedBy
        {
            get { return _LastModifiedBy; }
            set { _LastModifiedBy = value; }
        }
        private DateTime? _LastModifiedDateTime;
        [UseVariable("_LastModifiedDateTime")]
        public DateTime? LastModifiedDateTime
        {
            get { return _LastModifiedDateTime; }
            set { _LastModifiedDateTime = value; }
        }
        /// <summary>
        /// Version : in MineTra
        /// set as "Retail"
        /// </summary>
        private string _Extra1;
        /// <summary>
        /// The existing comment says this is set as "Retail" and carries the Version value.
        /// </summary>
        [UseVariable("_Extra1")]
        public string Extra1
        {
            get { return _Extra1; }
            set { _Extra1 = value; }
        }
        private string _Extra2;
        [UseVariable("_Extra2")]
        public string Extra2
        {
            get { return _Extra2; }
            set { _Extra2 = value; }
        }
        private string _Extra3;
        [UseVariable("_Extra3")]
        public string Extra3
        {
            get { return _Extra3; }
            set { _Extra3 = value; }
        }
        private string _Extra4;
        [UseVariable("_Extra4")]
        public string Extra4
        {
            get { return _Extra4; }
            set { _Extra4 = value; }
        }
        private string _Version;
        [UseVariable("_Version")]
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        /// <summary>
        /// A Field is needed to Map old Outlets , OutletRefNo in MineTra can be copied.
        /// </summary>
        private string _OTNoMapping;
        [UseVariable("_OTNoMapping")]
        public string OTNoMapping
        {
            get { return _OTNoMapping; }
            set { _OTNoMapping = value; }
        }
        private DateTime? _StartDateTime;
        [UseVariable("_StartDateTime")]
        public DateTime? StartDateTime
        {
            get { return _StartDateTime; }
            set { _StartDateTime = value; }
        }
        private DateTime? _EndDateTime;
        [UseVariable("_EndDateTime")]
        public DateTime? EndDateTime
        {
            get { return _EndDateTime; }
            set { _EndDateTime = value; }
        }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _VisitDate;
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return _VisitDate; }
            set { _VisitDate = value; }
        }
        private int? _CustomerId;
        [UseVariable("_CustomerId")]
        public int? CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }
        /// <summary>
        /// Non-nullable int, so an unset account id reads as 0.
        /// </summary>
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }
        private bool? _Extra5;
        [UseVariable("_Extra5")]
        public bool? Extra5
        {
            get { return _Extra5; }
            set { _Extra5 = value; }
        }
        /// <summary>
        /// Alongside OTNo, this carries the newly assigned outlet number. The key stays OTNo.
        /// </summary>
        private string _NewOTNo;
        [UseVariable("_NewOTNo")]
        public string NewOTNo
        {
            get { return _NewOTNo; }
            set { _NewOTNo = value; }
        }
        private bool? _NewOTStatus;
        [UseVariable("_NewOTStatus")]
        public bool? NewOTStatus
        {
            get { return _NewOTStatus; }
            set { _NewOTStatus = value; }
        }
    }
}
