/*
 * Part of a view model that holds state for a data-collection screen: a set of transaction slots,
 * a Common helper, many observable lists, and two offline store handles. Each list is created
 * empty by its field initializer, so it can be bound or filled as soon as the object exists. The
 * constructor creates the Common helper and then asks SyncFactory for stores in the TORVANEX
 * scope, including the static Common.sOffline shared with other code. The transaction fields get
 * no value here and stay null until they are assigned.
 */
namespace RalbeTo.ViewModel
{
    using SiaqodbSyncProvider;
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
    using Plugin.Battery;
    using Plugin.Connectivity;
    using Plugin.DeviceInfo;
    using Sqo;
    using Sqo.Transactions;
    using RalbeTo;

    internal partial class DataCollectionViewModel
    {
        /// <summary>
        /// These ITransaction slots have no initializer, so each is null after construction; code
        /// that commits or reads one must first check that it has been assigned.
        /// </summary>
        ITransaction transaction;
        ITransaction trans;
        ITransaction transaction1;
        ITransaction transaction2;
          ITransaction transaction3;
          ITransaction transaction4;
          ITransaction transaction5;
          ITransaction transaction6;
          ITransaction transaction7;
          ITransaction transaction8;
          ITransaction transaction9;
          ITransaction transaction10;
          ITransaction transaction11;
          ITransaction transaction12;
          ITransaction transaction13;
          ITransaction transaction14;
          ITransaction transaction15;
        /// <summary>
        /// Assigned at the start of the constructor, before any store lookup, so it is non-null for
        /// the rest of the object's life unless reassigned.
        /// </summary>
        Common cmn;
           /// <summary>
           /// All collections below are public fields, not properties, so replacing a field with a
           /// new instance raises no change notification; bound views see updates only through Add,
           /// Remove or Clear on the existing instance.
           /// </summary>
           public ObservableCollection<CustomerData> customerData = new ObservableCollection<CustomerData>();
        /// <summary>
        /// The outlet-wise lists use distinct element types, for example ListOutletWiseCanvassing
        /// and ListOutletWiseLanguage, so each can only hold entries of its own type.
        /// </summary>
        public ObservableCollection<ListOutletWiseCanvassing> listOutletWiseCanvass = new ObservableCollection<ListOutletWiseCanvassing>();
        public ObservableCollection<ListOutletWiseOtherProducts> listOutletWiseOtherProducts = new ObservableCollection<ListOutletWiseOtherProducts>();
        public ObservableCollection<ListOutletWiseAuthorityAssessment> listOutletWiseAuthority = new ObservableCollection<ListOutletWiseAuthorityAssessment>();
        /// <summary>
        /// listOutletWiseProductHandle shares its element type ListProductHandle with the four
        /// listproducthandle collections below, so entries can be moved between them without
        /// conversion.
        /// </summary>
        public ObservableCollection<ListProductHandle> listOutletWiseProductHandle = new ObservableCollection<ListProductHandle>();
        public ObservableCollection<ListSelectedSmokingSol> listOutletWiseSmokingSol = new ObservableCollection<ListSelectedSmokingSol>();
        public ObservableCollection<ListSelectedCommunicationOpp> listOutletWiseComm = new ObservableCollection<ListSelectedCommunicationOpp>();
        public ObservableCollection<ListOutletWiseLanguage> listOutletWiseLang = new ObservableCollection<ListOutletWiseLanguage>();
        /// <summary>
        /// listVAitems and listCompetitorVAitems are separate collections with separate element
        /// types, so changing one does not affect the other.
        /// </summary>
        public ObservableCollection<ListItemsInItemMaster> listVAitems = new ObservableCollection<ListItemsInItemMaster>();
        public ObservableCollection<ListCompetitorVA> listCompetitorVAitems = new ObservableCollection<ListCompetitorVA>();
        public ObservableCollection<ListItemsSummery> getitemssummary = new ObservableCollection<ListItemsSummery>();
        public ObservableCollection<ListItems> listOV1 = new ObservableCollection<ListItems>();
        public ObservableCollection<ListSelectedOtherProductSold> listPreviousSelection = new ObservableCollection<ListSelectedOtherProductSold>();
        /// <summary>
        /// listDistributor, listMarket and listRoute each start empty and are independent
        /// instances; nothing here links their contents.
        /// </summary>
        public ObservableCollection<ListDistributor> listDistributor = new ObservableCollection<ListDistributor>();
        public ObservableCollection<MarketByDistributor> listMarket = new ObservableCollection<MarketByDistributor>();
        public ObservableCollection<RouteByMarket> listRoute = new ObservableCollection<RouteByMarket>();
        /// <summary>
        /// The province, district and geo-location lists, like every list here, begin empty and are
        /// only filled once items are added.
        /// </summary>
        public ObservableCollection<ListProvince> listProvince = new ObservableCollection<ListProvince>();
        public ObservableCollection<ListDistrict> listDistrict = new ObservableCollection<ListDistrict>();
        public ObservableCollection<ListGeoLocation> listGeoLocation = new ObservableCollection<ListGeoLocation>();
        public ObservableCollection<ListStatus> listStatus = new ObservableCollection<ListStatus>();
        public ObservableCollection<ListPeriphery> listPeriphery = new ObservableCollection<ListPeriphery>();
        public ObservableCollection<ListCanvassing> listCanvassing = new ObservableCollection<ListCanvassing>();
        public ObservableCollection<ListAsuShare> listAsuShare = new ObservableCollection<ListAsuShare>();
        public ObservableCollection<ListTitle> listTitle = new ObservableCollection<ListTitle>();
        public ObservableCollection<ListEthnicity> listEthnicity = new ObservableCollection<ListEthnicity>();
        /// <summary>
        /// listSmokingSol, listSmokingSolClrBind and listSmokingSolTest are three separate
        /// instances of the same element type, so an item added to one is not visible in the
        /// others.
        /// </summary>
        public ObservableCollection<ListSmokingSol> listSmokingSol = new ObservableCollection<ListSmokingSol>();
        public ObservableCollection<ListSmokingSol> listSmokingSolClrBind = new ObservableCollection<ListSmokingSol>();
         public ObservableCollection<ListSmokingSol> listSmokingSolTest = new ObservableCollection<ListSmokingSol>();
        public ObservableCollection<ListCounter> listCounter = new ObservableCollection<ListCounter>();
        public ObservableCollection<ListDisplay> listDisplay = new ObservableCollection<ListDisplay>();
        public ObservableCollection<ListOutletType> listOutletType = new ObservableCollection<ListOutletType>();
        public ObservableCollection<ListShopperChannel> listShopperChannel = new ObservableCollection<ListShopperChannel>();
        public ObservableCollection<ListLoyalty> listLoyalty = new ObservableCollection<ListLoyalty>();
        public ObservableCollection<ListSeatingArrange> listSeatingArrange = new ObservableCollection<ListSeatingArrange>();
        /// <summary>
        /// The authority-assessment pair follows the same pattern: listauthorityAsset and
        /// listauthorityAssetClrBind are distinct collections of ListAuthorityAssestment.
        /// </summary>
        public ObservableCollection<ListAuthorityAssestment> listauthorityAsset = new ObservableCollection<ListAuthorityAssestment>();
        public ObservableCollection<ListAuthorityAssestment> listauthorityAssetClrBind = new ObservableCollection<ListAuthorityAssestment>();
        /// <summary>
        /// Four ListProductHandle collections are declared, two with a 1 suffix and two with
        /// ClrBind in the name; each is its own empty instance.
        /// </summary>
        public ObservableCollection<ListProductHandle> listproducthandle1 = new ObservableCollection<ListProductHandle>();
        public ObservableCollection<ListProductHandle> listproducthandle = new ObservableCollection<ListProductHandle>();
        public ObservableCollection<ListProductHandle> listproducthandleClrBind1 = new ObservableCollection<ListProductHandle>();
        public ObservableCollection<ListProductHandle> listproducthandleClrBind = new ObservableCollection<ListProductHandle>();
        public ObservableCollection<ListLanguage> listLanguage = new ObservableCollection<ListLanguage>();
        public ObservableCollection<ListLanguage> listLanguageClrBind = new ObservableCollection<ListLanguage>();
        public ObservableCollection<ListComm> listComm = new ObservableCollection<ListComm>();
        public ObservableCollection<ListComm> listCommClrBind = new ObservableCollection<ListComm>();
        /// <summary>
        /// listOtherProducts and its variants all hold ListOtherProductSold items, the same element
        /// type as the ListCanvassBy collections below.
        /// </summary>
        public ObservableCollection<ListOtherProductSold> listOtherProducts1 = new ObservableCollection<ListOtherProductSold>();
        public ObservableCollection<ListOtherProductSold> listOtherProducts = new ObservableCollection<ListOtherProductSold>();
        public ObservableCollection<ListOtherProductSold> listOtherProductsClrBind1 = new ObservableCollection<ListOtherProductSold>();
        public ObservableCollection<ListOtherProductSold> listOtherProductsClrBind = new ObservableCollection<ListOtherProductSold>();
        /// <summary>
        /// The ListCanvassBy collections are typed as ListOtherProductSold, not as a canvassing
        /// type, so any code filling them must supply ListOtherProductSold objects.
        /// </summary>
        public ObservableCollection<ListOtherProductSold> ListCanvassBy1 = new ObservableCollection<ListOtherProductSold>();
        public ObservableCollection<ListOtherProductSold> ListCanvassBy = new ObservableCollection<ListOtherProductSold>();
        public ObservableCollection<ListOtherProductSold> ListCanvassByClrBind1 = new ObservableCollection<ListOtherProductSold>();
        public ObservableCollection<ListOtherProductSold> ListCanvassByClrBind = new ObservableCollection<ListOtherProductSold>();
        /// <summary>
        /// sof and sof2 are private handles filled by the constructor; before it runs they are
        /// null.
        /// </summary>
        SiaqodbOffline sof;
        SiaqodbOffline sof2;
       /// <summary>
       /// Field initializers run before this body, so every collection already exists when the
       /// store lookups start; if SyncFactory.GetInstance throws, construction fails and no
       /// instance is returned.
       /// </summary>
       public DataCollectionViewModel()
       {
           // cmn is created before the store lookups, so it is set even when the static assignment
           // that follows changes shared state.
           cmn = new Common();
           // Fills the shared static Common.sOffline as a side effect, so each new view model
           // replaces the store that other code reads through Common for the TORVANEX scope.
           Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
          // sof and sof2 are fetched for the same TORVANEX scope as Common.sOffline. Whether
          // the three fields share one store instance or hold separate ones depends on
          // SyncFactory.GetInstance, so check it before assuming a write through one is seen
          // through another.
          sof = SyncFactory.GetInstance(SyncScopes.TORVANEX);
          // sof2 is requested last; construction only finishes after all three GetInstance calls
          // return.
          sof2 = SyncFactory.GetInstance(SyncScopes.TORVANEX);
       }
    }
}
