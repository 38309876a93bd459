/*
 * Declares plain data-holder classes: most pair an integer Id with one text value, some add a
 * Selected or Active flag, and a few hold only ids or a bundle of customer fields. None of them
 * has logic beyond auto-properties, so each value stays at its default (0, false or null) until a
 * caller sets it. The partial DataCollectionViewModel declaration adds no members here.
 */
using System;
using TORVANEX;
using Sqo;
using Sqo.Transactions;

namespace RalbeTo.ViewModel
{
    partial class DataCollectionViewModel
	{
	}

    /// <summary>
    /// Id and text for one geo-location entry; the same Id-plus-text shape repeats in most of the
    /// List classes below.
    /// </summary>
    public class ListGeoLocation
    {
        public int Id { get; set; }
        public string GeoLocation { get; set; }
    }

    public class ListStatus
    {
        public int Id { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// Active and Selected are two independent flags; nothing here ties one to the other, so
    /// setting Selected leaves Active unchanged.
    /// </summary>
    public class ListProductHandle
    {
        public int Id { get; set; }
        public string ProductHandle { get; set; }
        public bool Active { get; set; }

		public bool Selected { get; set; }

    }

    public class ListPeriphery
    {
        public int Id { get; set; }
        public string Periphery { get; set; }
    }

    public class ListCanvassing
    {
        public int Id { get; set; }
        public string Canvassing { get; set; }
    }

    public class ListAsuShare
    {
        public int Id { get; set; }
        public string AsuShare { get; set; }
    }

    public class ListTitle
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }

    public class ListEthnicity
    {
        public int Id { get; set; }
        public string Ethnicity { get; set; }
    }

	public class ListProvince
	{
		public int Id { get; set; }
		public string Province { get; set; }
	}

    public class ListLoyalty
    {
        public int Id { get; set; }
        public string Loyalty { get; set; }
    }

    public class ListSeatingArrange
    {
        public int Id { get; set; }
        public string SeatingArrange { get; set; }
    }

    public class ListShopperChannel
    {
        public int Id { get; set; }
        public string ShopperChannel { get; set; }
    }

    public class ListOutletType
    {
        public int Id { get; set; }
        public string OutletType { get; set; }
    }

    public class ListDistributor
    {
        public int Id { get; set; }
        public string Distributor { get; set; }
    }

    public class ListDisplay
    {
        public int Id { get; set; }
        public string Display { get; set; }
    }

    public class ListCounter
    {
        public int Id { get; set; }
        public string Counter { get; set; }
    }

    public class ListSmokingSol
    {
        public int Id { get; set; }
        public string SmokingSol { get; set; }

		public bool Selected { get; set; }
    }

    public class ListAuthorityAssestment
    {
        public int Id { get; set; }
        public string AuthorityAssest { get; set; }
        public bool Selected { get; set; }
    }

    public class ListLanguage
    {
        public int Id { get; set; }
        public string Language { get; set; }
        public bool Selected { get; set; }
    }

    public class ListAuthority
    {
        public int Id { get; set; }
        public string Authority { get; set; }
    }

    public class ListComm
    {
        public int Id { get; set; }
        public string Communic { get; set; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// ProviceId is a plain int with no link enforced to any ListProvince.Id, so any match between
    /// the two is up to the code that fills it.
    /// </summary>
    public class ListDistrict
    {
        public int Id { get; set; }
        public string District { get; set; }
        public int ProviceId { get; set; }
    }

    /// <summary>
    /// Pairs a distributor with a market by their text values, not by ids, so lookups on these rows
    /// rely on exact string equality, including case and spacing.
    /// </summary>
    public class MarketByDistributor
    {
        public int Id { get; set; }
        public string Distributor { get; set; }
        public string Markt { get; set; }

    }

    /// <summary>
    /// Extends the same text-keyed pairing with a Route, so one row ties distributor, market and
    /// route together.
    /// </summary>
    public class RouteByMarket
    {
        public int Id { get; set; }
        public string Distributor { get; set; }
        public string Markt { get; set; }
        public string Route { get; set; }

    }

	/// <summary>
	/// RetailVol and WholesaleVol are nullable here but plain Int64 in ListItemsInItemMaster,
	/// ListCompetitorVA and ListItemsSummery; copying a null across needs a default, because
	/// reading .Value on a null long? throws InvalidOperationException.
	/// </summary>
	public class ListItems
	{
		public int ItemId { get; set; }
		public string ERPItemCode { get; set; }
		public Nullable<Int64> RetailVol { get; set; }
		public Nullable<Int64> WholesaleVol { get; set; }
		public string Name { get; set; }
	}

    public class ListOtherProductSold
    {
        public int Id { get; set; }
        public string OtherProduct { get; set; }

		public bool Selected { get; set; }
    }

    /// <summary>
    /// OtherProduct is an int here but a string in ListOtherProductSold, so the same property name
    /// carries a different type in the two classes.
    /// </summary>
    public class ListOutletWiseOtherProducts
    {
        public int OtherProduct { get; set; }
        public bool Active { get; set; }
    }

    public class ListOutletWiseCanvassing
    {
        public int CanvassId { get; set; }
        public bool Active { get; set; }
    }

    public class ListOutletWiseAuthorityAssessment
    {
        public int AuthorityId { get; set; }
        public string Authority { get; set; }
    }

    public class ListOutletWiseSmokingSolution
    {
        public int SmokingSolId { get; set; }
        public string Smoking { get; set; }
    }

    public class ListOutletWisecommunicationOpp
    {
        public int OPPId { get; set; }
    }

    public class ListOutletWiseLanguage
    {
        public int LanguageId { get; set; }
    }

	/// <summary>
	/// Active is a nullable bool, so it has three states: true, false and unset (null).
	/// </summary>
	public class ListItemsInItemMaster
	{
		public int ItemId { get; set; }
		public string Name { get; set; }
		public Nullable<bool> Active { get; set; }
		public string ERPItemCode { get; set; }
		public Int64 RetailVol { get; set; }
		public Int64 WholesaleVol { get; set; }
	}

	public class ListCompetitorVA
	{
		public int CompItemId { get; set; }
		public string Name { get; set; }
		public Int64 RetailVol { get; set; }
		public Int64 WholesaleVol { get; set; }
	}

    /// <summary>
    /// Same property names and types as ListItemsInItemMaster, so values copy across one to one
    /// with no conversion.
    /// </summary>
    public class ListItemsSummery
    {
		public int ItemId { get; set; }
		public string Name { get; set; }
		public Nullable<bool> Active { get; set; }
		public string ERPItemCode { get; set; }
		public Int64 RetailVol { get; set; }
		public Int64 WholesaleVol { get; set; }
	}

    public class ListOutletInfo
    {
        public string Outlet { get; set; }
        public string Village { get; set; }
        public string District { get; set; }
        public string TelNo { get; set; }
        public string OTGeoLoc { get; set; }
        public int OTStatus { get; set; }
        public int OTPeri { get; set; }
    }

    /// <summary>
    /// OTNo is a string here but an int in ListSelectedProductHandle, so joining the two needs a
    /// conversion such as int.Parse, which throws on non-numeric text.
    /// </summary>
    public class ListCustomerVillage
    {
        public string OTNo { get; set; }
        public string Village { get; set; }
    }

    public class ListSelectedProductHandle
    {
        public int OTNo { get; set; }
        public int ProductHandleId { get; set; }
    }

    public class ListSelectedAuthorityAssest
    {
        public int AuthorityAssestId { get; set; }
        public bool Selected { get; set; }
    }

    public class ListSelectedLanguage
    {
        public int LanguageId { get; set; }
    }

    public class ListSelectedCommunicationOpp
    {
        public int CommunicationOppId { get; set; }
        public bool Active { get; set; }
    }

    public class ListSelectedOtherProductSold
    {
        public int OtherProductId { get; set; }
        public bool Selected { get; set; }
    }

    public class ListSelectedCanvassBy
    {
        public int CanvassbyId { get; set; }
    }

    public class ListSelectedSmokingSol
    {
        public int SmokingSolId { get; set; }
    }

    public class ListBindLanguage
    {
        public int LanguageId { get; set; }
        public string Language { get; set; }
		/// <summary>
		/// Declared explicitly because adding the one-argument constructor removes the implicit
		/// parameterless one; without it, new ListBindLanguage() and argument-free object
		/// initializers would not compile.
		/// </summary>
		public ListBindLanguage(){
		}
        /// <summary>
        /// Sets only Language, so LanguageId stays 0 until assigned separately.
        /// </summary>
        public ListBindLanguage(string Language)
        {
            this.Language = Language;
        }
    }

	/// <summary>
	/// Gathers one customer's fields: text for names, address, phone and location, and ints for
	/// province, title, district, status, ethnicity and similar values, each of which reads 0 until
	/// set.
	/// </summary>
	public class CustomerData
	{
		public string CusDistributor{ get; set; }
		public string CusVillage{ get; set; }
		public string CusAddress{ get; set; }
		public string CusTown{ get; set; }
		public string CusMarket{ get; set; }
		public string CusRoute{ get; set; }
		public string CusOutlet{ get; set; }
		public int CusProvince{ get; set; }
		/// <summary>
		/// CusTelNo and CusTelephone are separate strings; setting one does not set the other.
		/// </summary>
		public string CusTelNo{ get; set; }
		public string CusCallingName{ get; set; }
		public string CusTelephone{ get; set; }
		public int CusTitle{ get; set; }
		public int AsuShare{ get; set; }
		public int OTPeri{ get; set; }
		public int McDisplay{ get; set; }
		public int McCounter{ get; set; }
		public int CusDistrict{ get; set; }
		public int CusGeo{ get; set; }
		public int CusStatus{ get; set; }
		public int CusEthnicity{ get; set; }
		/// <summary>
		/// Three separate flags, so any combination of Sinhala, English and Tamil, including none,
		/// can be recorded at once.
		/// </summary>
		public bool CusSinhala{ get; set; }
		public bool CusEnglish{ get; set; }
		public bool CusTamil{ get; set; }
		public int ShopperChannel{ get; set; }
		/// <summary>
		/// SeatingArrangement is a bool, so it records only yes or no, unlike the int fields beside
		/// it that hold a number.
		/// </summary>
		public bool SeatingArrangement{ get; set; }
		public int OutletType{ get; set; }
		public int Loyalty{ get; set; }
		public int VisitFrequency{ get; set; }
		public string BAT{ get; set; }
		/// <summary>
		/// ThirdParty is a double, the only floating-point field in the class, so it can hold
		/// fractional values.
		/// </summary>
		public double ThirdParty{ get; set; }
		public string OutletName{ get; set; }
		public string Town{ get; set; }
	}
}
