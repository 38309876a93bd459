/*
 * Builds a carousel of data-collection pages for one customer outlet, trims it down to the profile
 * page and decides whether the save buttons can be used. The constructor gives the selection lists
 * their row templates, fills shared items through BindItems and BindCompetitorItems, removes eight
 * pages from Children, and reads today's visit status, the user's config and Common flags to
 * enable or dim the five save buttons. It then posts work to the main thread that either copies
 * new-customer fields from Common or loads the stored customer record through objDcvm into every
 * control. Last, it starts a location request whose callback writes coordinates into Common.
 */
using System;
using RalbeTo.ViewModel;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using TORVANEX;
using RalbeTo.Interfaces;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Connectivity;
using System.Collections.ObjectModel;

using Xuni.Forms.Core;
using Xuni.Forms.Input;
using System.Net.NetworkInformation;

namespace RalbeTo.Xaml
{
    public partial class tbDataCollectionView : CarouselPage
    {
        ObservableCollection<ListSelectedProductHandle> tempProductHandle = new ObservableCollection<ListSelectedProductHandle>();
        ObservableCollection<ListSelectedAuthorityAssest> tempAuthorityAssest = new ObservableCollection<ListSelectedAuthorityAssest>();
        ObservableCollection<ListSelectedLanguage> tempLanguage = new ObservableCollection<ListSelectedLanguage>();
        ObservableCollection<ListSelectedCommunicationOpp> tempCommunicationOpp = new ObservableCollection<ListSelectedCommunicationOpp>();
        ObservableCollection<ListItems> tempItems = new ObservableCollection<ListItems>();
        ObservableCollection<ListSelectedOtherProductSold> tempOtherProductSold = new ObservableCollection<ListSelectedOtherProductSold>();
        ObservableCollection<ListSelectedCanvassBy> tempCanvassBy = new ObservableCollection<ListSelectedCanvassBy>();
        ObservableCollection<ListSelectedSmokingSol> tempSmokingSol = new ObservableCollection<ListSelectedSmokingSol>();
        ObservableCollection<ListLanguage> tempLanguage1 = new ObservableCollection<ListLanguage>();

        ObservableCollection<ListDistrict> district = new ObservableCollection<ListDistrict>();

        ObservableCollection<MarketByDistributor> market = new ObservableCollection<MarketByDistributor>();
        ObservableCollection<RouteByMarket> route = new ObservableCollection<RouteByMarket>();

        public ObservableCollection<ListDistributor> listDistributorTest = new ObservableCollection<ListDistributor>();
        public ObservableCollection<ListCompetitorVA> getCompsummary = new ObservableCollection<ListCompetitorVA>();

        StackLayout panelC = new StackLayout();
        IList<TORVANEX.Config> lconf = new List<TORVANEX.Config>();
        public List<ListAuthorityAssestment> selectedlist = new List<ListAuthorityAssestment>();
        public List<ListOtherProductSold> selectedlist1 = new List<ListOtherProductSold>();
        public List<ListOtherProductSold> selectedlist2 = new List<ListOtherProductSold>();
        public List<ListProductHandle> selectedlist3 = new List<ListProductHandle>();
        public List<ListLanguage> selectedlist4 = new List<ListLanguage>();
        public List<ListSmokingSol> selectedlist5 = new List<ListSmokingSol>();
        public List<ListComm> selectedlist6 = new List<ListComm>();
        /// <summary>
        /// vm and vm2 are created at the start of the constructor and objDcvm after the pages are
        /// removed; objDcvm is the one the main-thread callback reads customer data and lookup
        /// lists from.
        /// </summary>
        DataCollectionViewModel vm, vm2, vmComp, objDcvm;
        ConfigViewModel configVM;
        CustomerVisitViewModel CustVisitVM;
        /// <summary>
        /// Both are filled from today's visit status; callend keeps its default of
        /// DateTime.MinValue when no status row exists, and that default is what marks the visit as
        /// still open.
        /// </summary>
        DateTime callstart, callend;
        /// <summary>
        /// Holds RCSEditable from the last config row read for the user; it stays false when the
        /// config list is empty, and that locks the save buttons for existing customers.
        /// </summary>
        bool isEditable;

        public tbDataCollectionView()
        {
            InitializeComponent();
            // Four of the seven lists get templates built by methods and three take template
            // members directly.
            lstAuthority1.ItemTemplate = LoadDataTemplate();
            lstLanguage1.ItemTemplate = LoadDataTemplate1();
            lstSmoking.ItemTemplate = LoadDataTemplate2();
            lstOtherProductSold1.ItemTemplate = OtherProductTemplate;
            lstCanvassBy1.ItemTemplate = OtherProductSelectionTemplate;
            lstProductHandle1.ItemTemplate = ProductHandleTemplate;
            lstCommuOpp1.ItemTemplate = CreateCommunicTemplate();
            vm = new DataCollectionViewModel();
            vm2 = new DataCollectionViewModel();

            // These two calls run again inside the main-thread callback for existing customers, so
            // the pickers are refilled before the stored values are matched against them.
            BindItems();
            BindCompetitorItems();

            // Each removal is followed by setting CurrentPage back to pvtProfileDetail, so the
            // carousel stays on the profile page while the other pages are taken out.
            Children.Remove(pvtOtherprodSold);
            CurrentPage = pvtProfileDetail;
            Children.Remove(pvtCanvassBy);
            CurrentPage = pvtProfileDetail;
            Children.Remove(pvtOtherThanBat);
            CurrentPage = pvtProfileDetail;
            Children.Remove(pvtAuthorityAssessment);
            CurrentPage = pvtProfileDetail;
            Children.Remove(pvtLanguage);
            CurrentPage = pvtProfileDetail;
            Children.Remove(pvtSmokingSolution);
            CurrentPage = pvtProfileDetail;
            Children.Remove(pvtCommOpportunities);
            CurrentPage = pvtProfileDetail;
            Children.Remove(cntStocksummary);
            CurrentPage = pvtProfileDetail;

            objDcvm = new DataCollectionViewModel();
            configVM = new ConfigViewModel();
            CustVisitVM = new CustomerVisitViewModel();
            bindctrl();
            
            // Stamps the start of this edit session into shared state for use outside this page.
            Common.cusEditStartDateTime = DateTime.Now;

            // Replaces the CustomerVisitViewModel created a few lines earlier; getTodayStatus
            // fills listCustomerVisitStatus for Common.intCustomerId.
            CustVisitVM = new CustomerVisitViewModel();
            CustVisitVM.getTodayStatus(Common.intCustomerId);
            if (CustVisitVM.listCustomerVisitStatus.Count > 0)
            {
                // The loop keeps the last row's times; both nullable values are read with .Value,
                // so every row needs a start and an end set, and a null throws
                // InvalidOperationException outside any try block.
                foreach (var item in CustVisitVM.listCustomerVisitStatus)
                {
                    callstart = item.CallStartDateTime.Value;
                    callend = item.CallEndDateTime.Value;
                }
            }

            // The visit counts as completed only when a real end time was read; with no rows, or
            // an end left at MinValue, Common.isVisitCompleted becomes false.
            if (callend != DateTime.MinValue)
            {
                Common.isVisitCompleted = true;
                // A disabled save button is also dimmed to 0.3 opacity; an enabled one is set back
                // to full opacity, and all five buttons always move together.
                btnSaveAll.IsEnabled = false;
                btnSaveAll.Opacity = 0.3;

                btnSaveAll1.IsEnabled = false;
                btnSaveAll1.Opacity = 0.3;

                btnSaveAll2.IsEnabled = false;
                btnSaveAll2.Opacity = 0.3;

                btnSaveAll3.IsEnabled = false;
                btnSaveAll3.Opacity = 0.3;

                btnSaveAll4.IsEnabled = false;
                btnSaveAll4.Opacity = 0.3;


            }
            else
            {
                Common.isVisitCompleted = false;
            }

            // Save buttons end up enabled only when the visit is not completed and either the
            // customer is new or the user's config allows edits. For example, an existing customer
            // with RCSEditable true and no end time gets enabled buttons, while the same customer
            // after the call ends gets dimmed ones.
            if (Common.NewCustomer)
            {
               
                if (Common.isVisitCompleted)
                {
                    btnSaveAll.IsEnabled = false;
                    btnSaveAll.Opacity = 0.3;

                    btnSaveAll1.IsEnabled = false;
                    btnSaveAll1.Opacity = 0.3;

                    btnSaveAll2.IsEnabled = false;
                    btnSaveAll2.Opacity = 0.3;

                    btnSaveAll3.IsEnabled = false;
                    btnSaveAll3.Opacity = 0.3;

                    btnSaveAll4.IsEnabled = false;
                    btnSaveAll4.Opacity = 0.3;

                }
                else
                {
                    btnSaveAll.IsEnabled = true;
                    btnSaveAll.Opacity = 1;

                    btnSaveAll1.IsEnabled = true;
                    btnSaveAll1.Opacity = 1;

                    btnSaveAll2.IsEnabled = true;
                    btnSaveAll2.Opacity = 1;

                    btnSaveAll3.IsEnabled = true;
                    btnSaveAll3.Opacity = 1;

                    btnSaveAll4.IsEnabled = true;
                    btnSaveAll4.Opacity = 1;
                }



            }
            else
            {
               
                // Config is read for Common.UserId, and the loop keeps the RCSEditable value of
                // the last row.
                lconf = configVM.getDetailsFromConfig(Common.UserId);
                if (lconf.Count != 0)
                {
                    foreach (var item in lconf)
                    {
                        isEditable = item.RCSEditable;
                    }
                }

                if (isEditable)
                {
                    if (Common.isVisitCompleted)
                    {
                        btnSaveAll.IsEnabled = false;
                        btnSaveAll.Opacity = 0.3;

                        btnSaveAll1.IsEnabled = false;
                        btnSaveAll1.Opacity = 0.3;

                        btnSaveAll2.IsEnabled = false;
                        btnSaveAll2.Opacity = 0.3;

                        btnSaveAll3.IsEnabled = false;
                        btnSaveAll3.Opacity = 0.3;

                        btnSaveAll4.IsEnabled = false;
                        btnSaveAll4.Opacity = 0.3;

                    }
                    else
                    {
                        btnSaveAll.IsEnabled = true;
                        btnSaveAll.Opacity = 1;

                        btnSaveAll1.IsEnabled = true;
                        btnSaveAll1.Opacity = 1;

                        btnSaveAll2.IsEnabled = true;
                        btnSaveAll2.Opacity = 1;

                        btnSaveAll3.IsEnabled = true;
                        btnSaveAll3.Opacity = 1;

                        btnSaveAll4.IsEnabled = true;
                        btnSaveAll4.Opacity = 1;
                    }
                }
                else
                {
                    btnSaveAll.IsEnabled = false;
                    btnSaveAll.Opacity = 0.3;

                    btnSaveAll1.IsEnabled = false;
                    btnSaveAll1.Opacity = 0.3;

                    btnSaveAll2.IsEnabled = false;
                    btnSaveAll2.Opacity = 0.3;

                    btnSaveAll3.IsEnabled = false;
                    btnSaveAll3.Opacity = 0.3;

                    btnSaveAll4.IsEnabled = false;
                    btnSaveAll4.Opacity = 0.3;

                }
            }


            // Control filling is posted to the main thread, and each failure inside is shown as an
            // alert instead of leaving the constructor as an exception.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (Common.NewCustomer)
                {
                    // A new customer has no stored record, so the fields come from shared state
                    // and the volume boxes stay locked.
                    txtOutlet.Text = Common.CustomerName;
                    txtStreet.Text = Common.strAddress;
                    txtTown.Text = Common.Town;

                    txtRetailVol.IsEnabled = false;
                    txtWholeSaleVol.IsEnabled = false;
                }
                else
                {
                    try
                    {
                        BindItems();
                        BindCompetitorItems();

                        // getCustomerDetails fills objDcvm.customerData, and every record found
                        // there is written into the controls in turn.
                        objDcvm.getCustomerDetails(Common.intCustomerId);

                        txtRetailVol.IsEnabled = false;
                        txtWholeSaleVol.IsEnabled = false;

                        // Outlet name and town can't be edited for an existing customer.
                        txtboxOutletName.IsEnabled = false;
                        txtboxTown.IsEnabled = false;
                        if (objDcvm.customerData.Count > 0)
                        {
                            foreach (var item in objDcvm.customerData)
                            {
                                // Each First call throws InvalidOperationException when no entry
                                // matches. The catch then skips the rest of that record's fields,
                                // shows the message and moves on to the next record.
                                try
                                {
                                    // The distributor is matched by its Distributor text, not by
                                    // an id.
                                    listDistributors.SelectedItem = listDistributors.ItemsSource.OfType<ListDistributor>().First(i => i.Distributor == item.CusDistributor);

                                    txtOutlet.Text = item.CusOutlet;
                                    txtStreet.Text = item.CusAddress;
                                    txtTown.Text = item.CusTown;

                                    // The order matters: the market list is loaded for the
                                    // distributor and the route list for the market, and each
                                    // ItemsSource is set before its SelectedItem is searched in
                                    // it.
                                    lstMarket.ItemsSource = objDcvm.GetMarketByDistributor(item.CusDistributor);
                                    lstMarket.SelectedItem = lstMarket.ItemsSource.OfType<MarketByDistributor>().First(i => i.Markt == item.CusMarket);

                                    lstRoute.ItemsSource = objDcvm.GetRouteByMarket(item.CusMarket);
                                    lstRoute.SelectedItem = lstRoute.ItemsSource.OfType<RouteByMarket>().First(i => i.Route == item.CusRoute);

                                    txtVillage.Text = item.CusVillage;
                                    txtTel.Text = item.CusTelNo;

                                    // Province is stored as a picker index, and that same index is
                                    // passed to getDistrict to load the district list.
                                    lstProvince.SelectedIndex = item.CusProvince;

                                    lstDistrict.ItemsSource = objDcvm.getDistrict(lstProvince.SelectedIndex).ToList();
                                    lstDistrict.SelectedItem = lstDistrict.ItemsSource.OfType<ListDistrict>().First(i => i.Id == item.CusDistrict);
                                    // The district index is counted by position in the list rather than
                                    // taken from Id. For example, the third matching district gives
                                    // index 2.
                                    int _i = 0;
                                    // getDistrict is called a second time here; the loop leaves
                                    // SelectedIndex at the position of the last district whose Id
                                    // matches.
                                    foreach (var _data3 in objDcvm.getDistrict(lstProvince.SelectedIndex))
                                    {
                                        if (_data3.Id == item.CusDistrict)
                                        {
                                            lstDistrict.SelectedIndex = _i;
                                        }
                                        _i++;

                                    }
                                    lstGeo.SelectedIndex = item.CusGeo;
                                    lstStatus.SelectedIndex = item.CusStatus;
                                    lstCanvassing.SelectedIndex = item.VisitFrequency;

                                    lstPeriphery.SelectedIndex = item.OTPeri;
                                    lstShare.SelectedIndex = item.AsuShare;

                                    lstTitle.SelectedIndex = item.CusTitle;
                                    txtFirstName.Text = item.CusCallingName;

                                    lstEthnicity.SelectedIndex = item.CusEthnicity;

                                    txtTpAdditional.Text = item.CusTelephone;

                                    lstCounter.SelectedItem = lstCounter.ItemsSource.OfType<ListCounter>().First(i => i.Id == item.McCounter);
                                    // Like the district, the counter ends up selected by position
                                    // in objDcvm.listCounter. For example, a McCounter whose entry
                                    // is third in that list gives SelectedIndex 2.
                                    int _j = 0;
                                    foreach (var _data3 in objDcvm.listCounter)
                                    {
                                        if (_data3.Id == item.McCounter)
                                        {
                                            lstCounter.SelectedIndex = _j;
                                        }
                                        _j++;
                                    }

                                    lstDisplay.SelectedItem = lstDisplay.ItemsSource.OfType<ListDisplay>().First(i => i.Id == item.McDisplay);
                                    // The display picker is set the same way, by position of the
                                    // matching Id in objDcvm.listDisplay.
                                    int _k = 0;
                                    foreach (var _data3 in objDcvm.listDisplay)
                                    {
                                        if (_data3.Id == item.McDisplay)
                                        {
                                            lstDisplay.SelectedIndex = _k;
                                        }
                                        _k++;
                                    }


                                    lstShopper.SelectedIndex = item.ShopperChannel;
                                    lstOutletType.SelectedIndex = item.OutletType;
                                    // The boolean maps to picker positions: false selects index 2,
                                    // true selects index 1, and index 0 is never chosen here.
                                    if (!item.SeatingArrangement)
                                    {
                                        lstSeatingArrange.SelectedIndex = 2;
                                    }
                                    else
                                    {
                                        lstSeatingArrange.SelectedIndex = 1;
                                    }
                                    lstLoyalty.SelectedIndex = item.Loyalty;

                                    // Only status index 2 unlocks the volume boxes and loads VA
                                    // items. Volumes are shown only for rows with ItemId 2, and
                                    // the last such row wins.
                                    if (lstStatus.SelectedIndex == 2)
                                    {
                                        txtRetailVol.IsEnabled = true;
                                        txtWholeSaleVol.IsEnabled = true;

                                        objDcvm.getVAItems();

                                        if (objDcvm.listVAitems.Count > 0)
                                        {
                                            foreach (var lvnitm in objDcvm.listVAitems)
                                            {
                                                if (lvnitm.ItemId == 2)
                                                {
                                                    txtRetailVol.Text = Convert.ToDouble(lvnitm.RetailVol).ToString();
                                                    txtWholeSaleVol.Text = Convert.ToDouble(lvnitm.WholesaleVol).ToString();
                                                }
                                            }
                                        }

                                    }

                                    // BAT and third-party figures are formatted through double in
                                    // the same way.
                                    txtbxBAT.Text = Convert.ToDouble(item.BAT).ToString();
                                    txtbxThirdParty.Text = Convert.ToDouble(item.ThirdParty).ToString();

                                    txtboxOutletName.Text = item.OutletName;
                                    txtboxTown.Text = item.Town;

                                   

                                    

                                        // Each language row assigns SelectedItem in turn, ending
                                        // with the last row's match; a LanguageId missing from the
                                        // list throws from First and ends this record.
                                        objDcvm.getDataByOutletWiseLang(Common.intCustomerId);
                                        if (objDcvm.listOutletWiseLang.Count > 0)
                                        {
                                            foreach (var itm4 in objDcvm.listOutletWiseLang)
                                            {
                                                lstLanguage1.SelectedItem = lstLanguage1.ItemsSource.OfType<ListLanguage>().First(i => i.Id == itm4.LanguageId);
                                            }
                                        }

                                        // Authority rows are applied the same way, with the last
                                        // row's AuthorityId selected at the end.
                                        objDcvm.getDataByAuthority(Common.intCustomerId);
                                        if (objDcvm.listOutletWiseAuthority.Count > 0)
                                        {
                                            foreach (var itm2 in objDcvm.listOutletWiseAuthority)
                                            {
                                                lstAuthority1.SelectedItem = lstAuthority1.ItemsSource.OfType<ListAuthorityAssestment>().First(i => i.Id == itm2.AuthorityId);
                                            }
                                        }

                                        // Only a row with OtherProduct 0 that is also Active ticks
                                        // the checkbox and disables OtherProdSold; other rows
                                        // change nothing here.
                                        objDcvm.getDataByOtherProducts(Common.intCustomerId);
                                        if (objDcvm.listOutletWiseOtherProducts.Count > 0)
                                        {
                                            foreach (var otharprd in objDcvm.listOutletWiseOtherProducts)
                                            {
                                                if ((otharprd.OtherProduct == 0) && (otharprd.Active == true))
                                                {
                                                    chkbxOtherProductSold.IsChecked = true;
                                                    OtherProdSold.IsEnabled = false;
                                                }
                                            }
                                        }

                                        // Rows are applied in list order. An active Id 0 row ticks
                                        // the checkbox and locks the volume boxes, and an Id 13
                                        // row unlocks them again and loads the ItemId 13 volumes.
                                        // For example, rows 0 then 13 leave the boxes editable,
                                        // while 13 then 0 leaves them locked with the loaded
                                        // values shown.
                                        objDcvm.getDataByProductHandle(Common.intCustomerId);
                                        if (objDcvm.listOutletWiseProductHandle.Count > 0)
                                        {
                                            foreach (var prodHandle in objDcvm.listOutletWiseProductHandle)
                                            {
                                                if ((prodHandle.Id == 0) && (prodHandle.Active == true))
                                                {
                                                    chkbxProductHandler.IsChecked = true;
                                                    OtherThanBat.IsEnabled = false;
                                                    txtRetailVol.IsEnabled = false;
                                                    txtWholeSaleVol.IsEnabled = false;
                                                }

                                                if (prodHandle.Id == 13)
                                                {

                                                    txtRetailVol.IsEnabled = true;
                                                    txtWholeSaleVol.IsEnabled = true;

                                                    // getdatabyOutlet1 fills listOV1, and only entries
                                                    // with ItemId 13 write volumes; the last such entry
                                                    // wins.
                                                    objDcvm.getdatabyOutlet1(Common.intCustomerId);
                                                    if (objDcvm.listOV1.Count > 0)
                                                    {
                                                        foreach (var itm1 in objDcvm.listOV1)
                                                        {

                                                            if (itm1.ItemId == 13)
                                                            {
                                                                txtRetailVol.Text = Convert.ToDouble(itm1.RetailVol).ToString();
                                                                txtWholeSaleVol.Text = Convert.ToDouble(itm1.WholesaleVol).ToString();

                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Canvassing follows the same rule: an active row with
                                        // CanvassId 0 ticks the checkbox and disables the
                                        // Canvassby button.
                                        objDcvm.getDataByCanvassing(Common.intCustomerId);
                                        if (objDcvm.listOutletWiseCanvass.Count > 0)
                                        {
                                            foreach (var cnvs in objDcvm.listOutletWiseCanvass)
                                            {
                                                if ((cnvs.CanvassId == 0) && (cnvs.Active == true))
                                                {
                                                    chkbxCanvassBy.IsChecked = true;
                                                    Canvassby.IsEnabled = false;
                                                }
                                            }
                                        }

                                        // Unlike the other sections, a smoking-solution row with
                                        // Id 0 ticks its checkbox without checking Active.
                                        objDcvm.getDataBySmokingSol(Common.intCustomerId);
                                        if (objDcvm.listOutletWiseSmokingSol.Count > 0)
                                        {
                                            foreach (var smoking in objDcvm.listOutletWiseSmokingSol)
                                            {
                                                if (smoking.SmokingSolId == 0)
                                                {
                                                    chkbxSmokingSol.IsChecked = true;
                                                    SmokingBtn.IsEnabled = false;
                                                }
                                            }
                                        }

                                        // An active communication row with CommunicationOppId 0
                                        // ticks the checkbox and disables BtnCO.
                                        objDcvm.getDataByOutletWiseComm(Common.intCustomerId);
                                        if (objDcvm.listOutletWiseComm.Count > 0)
                                        {
                                            foreach (var comm in objDcvm.listOutletWiseComm)
                                            {
                                                if ((comm.CommunicationOppId == 0) && comm.Active == true)
                                                {
                                                    chkbxCommopp.IsChecked = true;
                                                    BtnCO.IsEnabled = false;
                                                }
                                            }
                                        }

                                    

                                }
                                catch (Exception ex)
                                {
                                    // The alert is started without waiting for it, so the loop
                                    // goes straight on to the next customer record.
                                    DisplayAlert("", ex.Message, "Ok");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This outer catch covers failures in rebinding the lists and in loading
                        // customer details, before any record is applied.
                        DisplayAlert("", ex.Message, "Ok");
                    }
                }
            });

            // Any failure while setting up or starting location is swallowed, so the page still
            // opens, only without fresh coordinates.
            try
            {
                // The location service is fetched and its handler attached only while Common.loc
                // is null, so later pages reuse the same instance and don't add a second handler.
                if (Common.loc == null)
                {
                    Common.loc = DependencyService.Get<ILocation>();
                    Common.loc.locationObtained += (ss, ee) =>
                    {
                        
                            // Each location event overwrites the shared latitude and longitude
                            // with the newest reading.
                            Common.gLat = ee.lat;
                            Common.glong = ee.lng;
                       
                    };

                }
                // A new location request is started every time this page is built, whether or not
                // the service was just created.
                Common.loc.ObtainMyLocation();
                System.Threading.Tasks.Task.Delay(3000);
            }
            catch(Exception)
            {
            }
        }

    }
}
