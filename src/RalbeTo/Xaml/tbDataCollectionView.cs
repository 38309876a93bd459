/*
 * Validates and saves a customer outlet record entered across the pages of a carousel, then starts
 * a background sync. The save handler checks the fields in page order. On the first gap it shows
 * an alert, switches the carousel to the page holding that field, focuses the field where it can,
 * and returns without saving. When every check passes, picker positions become ids from the view
 * model's lists, text is trimmed, and everything goes to AddCustomerData in one call. The shared
 * flags Common.flgStatus and Common.NewCustomer decide which sections are checked and saved, and
 * which menu opens after the save.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo;
using RalbeTo.ViewModel;
using RalbeTo.Xaml;
namespace RalbeTo.Xaml
{
	public partial class tbDataCollectionView : CarouselPage
	{
		/// <summary>
		/// Save handler for the whole carousel. Each failing check returns at once, so only the
		/// first missing or invalid field is reported per tap. Picker checks treat index 0 and -1
		/// (nothing chosen) as empty, because item 0 of each bound list is never used as a value.
		/// DisplayAlert is started without awaiting, so the page switch and focus happen while the
		/// alert is up.
		/// </summary>
		private void btnSaveAll_Clicked(object sender, EventArgs e)
		{
			GC.Collect();
			// The distributor check only runs when more than one distributor is listed. With a
			// single entry, whatever index the picker holds is used as is when the record is
			// built.
			if (this.objDcvm.listDistributor.Count > 1 && (this.listDistributors.SelectedIndex == 0 || this.listDistributors.SelectedIndex == -1))
			{
				// This alert-then-jump pattern repeats for every check below: it only changes
				// CurrentPage when the carousel is on another page.
				base.DisplayAlert("", "Select Distributor", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
				}
				return;
			}
			if (this.lstMarket.SelectedIndex == 0 || this.lstMarket.SelectedIndex == -1)
			{
				base.DisplayAlert("", "Select Market", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
				}
				return;
			}
			if (this.lstRoute.SelectedIndex == 0 || this.lstRoute.SelectedIndex == -1)
			{
				base.DisplayAlert("", "Select Route", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
				}
				return;
			}
			// The first comparison is also covered by IsNullOrWhiteSpace, so null, empty and blank
			// text all fail here.
			if (this.txtOutlet.Text == "" || string.IsNullOrWhiteSpace(this.txtOutlet.Text))
			{
				base.DisplayAlert("", "Enter Outlet Name", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.txtOutlet.Focus();
				}
				else
				{
					this.txtOutlet.Focus();
				}
				return;
			}
			if (this.txtStreet.Text == "" || string.IsNullOrWhiteSpace(this.txtStreet.Text))
			{
				base.DisplayAlert("", "Enter Street Name", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.txtStreet.Focus();
				}
				else
				{
					this.txtStreet.Focus();
				}
				return;
			}
			// Village is checked for null or whitespace; the result matches the other text checks.
			if (this.txtVillage.Text == null || string.IsNullOrWhiteSpace(this.txtVillage.Text))
			{
				base.DisplayAlert("", "Enter Village Name", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.txtVillage.Focus();
				}
				else
				{
					this.txtVillage.Focus();
				}
				return;
			}
			if (this.txtTown.Text == "" || string.IsNullOrWhiteSpace(this.txtTown.Text))
			{
				base.DisplayAlert("", "Enter Town Name", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.txtTown.Focus();
				}
				else
				{
					this.txtTown.Focus();
				}
				return;
			}
			if (this.lstProvince.SelectedIndex == 0 || this.lstProvince.SelectedIndex == -1)
			{
				base.DisplayAlert("", "Select Province", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
				}
				return;
			}
			if (this.lstDistrict.SelectedIndex == 0 || this.lstDistrict.SelectedIndex == -1)
			{
				base.DisplayAlert("", "Select District", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
				}
				return;
			}
			// Only empty, null or a single space counts as missing here; the format check below
			// catches the other blank values.
			if (this.txtTel.Text == "" || this.txtTel.Text == null || this.txtTel.Text == " ")
			{
				base.DisplayAlert("", "Enter Telephone No", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.txtTel.Focus();
				}
				else
				{
					this.txtTel.Focus();
				}
				return;
			}
			int length = this.txtTel.Text.Length;
			// A number must be exactly 10 characters and contain none of . * space # _ + -. For
			// example "0123456789" passes, while "012-345678" fails on the dash.
			if (length < 10 || length > 10 || this.txtTel.Text.Contains(".") || this.txtTel.Text.Contains("*") || this.txtTel.Text.Contains(" ") || this.txtTel.Text.Contains("#") || this.txtTel.Text.Contains("_") || this.txtTel.Text.Contains("+") || this.txtTel.Text.Contains("-"))
			{
				base.DisplayAlert("", "Enter a valid Telephone No", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.txtTel.Focus();
				}
				else
				{
					this.txtTel.Focus();
				}
				return;
			}
			if (this.lstGeo.SelectedIndex == 0 || this.lstGeo.SelectedIndex == -1)
			{
				base.DisplayAlert("", "Select Geo Location", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
				}
				return;
			}
			if (this.lstStatus.SelectedIndex == 0 || this.lstStatus.SelectedIndex == -1)
			{
				base.DisplayAlert("", "Select Status", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
				}
				return;
			}
			// Each multi-select section needs either at least one chosen item in its temp list or
			// the matching N/A checkbox ticked.
			if (this.tempOtherProductSold.Count == 0 && !this.chkbxOtherProductSold.IsChecked)
			{
				base.DisplayAlert("", "Select either Other Product Sold or N/A", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.lstOtherProductSold1.Focus();
				}
				else
				{
					this.lstOtherProductSold1.Focus();
				}
				return;
			}
			if (this.tempCanvassBy.Count == 0 && !this.chkbxCanvassBy.IsChecked)
			{
				base.DisplayAlert("", "Select either Canvass by or N/A", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.lstCanvassBy1.Focus();
				}
				else
				{
					this.lstCanvassBy1.Focus();
				}
				return;
			}
			if (this.tempProductHandle.Count == 0 && !this.chkbxProductHandler.IsChecked)
			{
				base.DisplayAlert("", "Select either Other than BAT or N/A", "Ok");
				if (base.CurrentPage != this.pvtProfileDetail)
				{
					base.CurrentPage = this.pvtProfileDetail;
					this.lstProductHandle1.Focus();
				}
				else
				{
					this.lstProductHandle1.Focus();
				}
				return;
			}
			// Product handle 13 makes the retail volume mandatory. A value of "0", or one that is
			// null, empty or only spaces, counts as empty.
			if (this.tempProductHandle.Count != 0)
			{
				// Stops at the first handle with id 13 while the retail volume is empty, so the
				// alert shows once even if several handles match.
				foreach (ListSelectedProductHandle current in this.tempProductHandle)
				{
					if (current.ProductHandleId == 13 && (this.txtRetailVol.Text == "0" || string.IsNullOrWhiteSpace(this.txtRetailVol.Text)))
					{
						base.DisplayAlert("", "Enter Retail Volume (stk)", "Ok");
						if (base.CurrentPage != this.pvtProfileDetail)
						{
							base.CurrentPage = this.pvtProfileDetail;
							this.txtRetailVol.Focus();
						}
						else
						{
							this.txtRetailVol.Focus();
						}
						return;
					}
				}
			}
			// With Common.flgStatus set, periphery, canvassing, share and authority checks are
			// skipped, and their values are saved as 0.
			if (!RalbeTo.ViewModel.Common.flgStatus)
			{
				if (this.lstPeriphery.SelectedIndex == 0 || this.lstPeriphery.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Periphery", "Ok");
					if (base.CurrentPage != this.pvtProfileDetail)
					{
						base.CurrentPage = this.pvtProfileDetail;
					}
					return;
				}
				if (this.lstCanvassing.SelectedIndex == 0 || this.lstCanvassing.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Canvassing Frequency", "Ok");
					if (base.CurrentPage != this.pvtProfileDetail)
					{
						base.CurrentPage = this.pvtProfileDetail;
						this.lstCanvassing.Focus();
					}
					return;
				}
				if (this.lstShare.SelectedIndex == 0 || this.lstShare.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select ASU  30Share", "Ok");
					if (base.CurrentPage != this.pvtProfileDetail)
					{
						base.CurrentPage = this.pvtProfileDetail;
					}
					return;
				}
				if (this.tempAuthorityAssest.Count == 0)
				{
					base.DisplayAlert("", "Select Authority Assement", "Ok");
					if (base.CurrentPage != this.pvtProfileDetail)
					{
						base.CurrentPage = this.pvtProfileDetail;
						this.lstAuthority1.Focus();
					}
					else
					{
						this.lstAuthority1.Focus();
					}
					return;
				}
			}
			// This second flgStatus block covers the contact, merchandising, outlet classification
			// and volume pages, in that order.
			if (!RalbeTo.ViewModel.Common.flgStatus)
			{
				if (this.lstTitle.SelectedIndex == 0 || this.lstTitle.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Title", "Ok");
					if (base.CurrentPage != this.pvtCustomerContact)
					{
						base.CurrentPage = this.pvtCustomerContact;
					}
					return;
				}
				if (this.txtFirstName.Text == "" || this.txtFirstName.Text == null || string.IsNullOrWhiteSpace(this.txtFirstName.Text))
				{
					base.DisplayAlert("", "Enter Calling Name", "Ok");
					if (base.CurrentPage != this.pvtCustomerContact)
					{
						base.CurrentPage = this.pvtCustomerContact;
						this.txtFirstName.Focus();
					}
					else
					{
						this.txtFirstName.Focus();
					}
					return;
				}
				if (this.lstEthnicity.SelectedIndex == 0 || this.lstEthnicity.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Ethnicity", "Ok");
					if (base.CurrentPage != this.pvtCustomerContact)
					{
						base.CurrentPage = this.pvtCustomerContact;
					}
					return;
				}
				if (this.tempLanguage.Count == 0)
				{
					base.DisplayAlert("", "Select Language", "Ok");
					if (base.CurrentPage != this.pvtCustomerContact)
					{
						base.CurrentPage = this.pvtCustomerContact;
					}
					return;
				}
				// The additional number is optional. When given, it must pass the same
				// 10-character format rule as the main telephone number.
				if (this.txtTpAdditional.Text != "" && this.txtTpAdditional.Text != null)
				{
					int length2 = this.txtTpAdditional.Text.Length;
					if (length2 < 10 || length2 > 10 || this.txtTpAdditional.Text.Contains(".") || this.txtTpAdditional.Text.Contains("*") || this.txtTpAdditional.Text.Contains(" ") || this.txtTpAdditional.Text.Contains("#") || this.txtTpAdditional.Text.Contains("_") || this.txtTpAdditional.Text.Contains("+") || this.txtTpAdditional.Text.Contains("-"))
					{
						base.DisplayAlert("", "Enter a valid Additional TP No", "Ok");
						if (base.CurrentPage != this.pvtCustomerContact)
						{
							base.CurrentPage = this.pvtCustomerContact;
							this.txtTpAdditional.Focus();
						}
						else
						{
							this.txtTpAdditional.Focus();
						}
						return;
					}
				}
				// Null becomes "" so the Trim call used when building the record does not fail on
				// an untouched field.
				if (this.txtTpAdditional.Text == null)
				{
					this.txtTpAdditional.Text = "";
				}
				// New customers must pick a smoking solution or tick N/A. Existing customers are
				// not blocked.
				if (RalbeTo.ViewModel.Common.NewCustomer)
				{
					if (this.tempSmokingSol.Count == 0 && !this.chkbxSmokingSol.IsChecked)
					{
						base.DisplayAlert("", "Select Smoking Solution", "Ok");
						if (base.CurrentPage != this.pvtMerchandsing)
						{
							base.CurrentPage = this.pvtMerchandsing;
							this.lstSmoking.Focus();
						}
						else
						{
							this.lstSmoking.Focus();
						}
						return;
					}
				}
				else if (this.tempSmokingSol.Count == 0 && !this.chkbxSmokingSol.IsChecked)
				{
					// For an existing customer with nothing chosen, N/A is ticked, so
					// IsSmokingSolutions is saved as 0.
					this.chkbxSmokingSol.IsChecked = true;
				}
				if (this.lstCounter.SelectedIndex == 0 || this.lstCounter.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Counter", "Ok");
					if (base.CurrentPage != this.pvtMerchandsing)
					{
						base.CurrentPage = this.pvtMerchandsing;
					}
					return;
				}
				if (this.lstDisplay.SelectedIndex == 0 || this.lstDisplay.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Display", "Ok");
					if (base.CurrentPage != this.pvtMerchandsing)
					{
						base.CurrentPage = this.pvtMerchandsing;
					}
					return;
				}
				if (RalbeTo.ViewModel.Common.NewCustomer)
				{
					if (this.tempCommunicationOpp.Count == 0 && !this.chkbxCommopp.IsChecked)
					{
						base.DisplayAlert("", "Select Communication Opportunities", "Ok");
						if (base.CurrentPage != this.pvtMerchandsing)
						{
							base.CurrentPage = this.pvtMerchandsing;
							this.lstCommuOpp1.Focus();
						}
						else
						{
							this.lstCommuOpp1.Focus();
						}
						return;
					}
				}
				else if (this.tempCommunicationOpp.Count == 0 && !this.chkbxCommopp.IsChecked)
				{
					// Same rule as smoking solutions: an existing customer with no choice is saved
					// as N/A.
					this.chkbxCommopp.IsChecked = true;
				}
				if (this.lstOutletType.SelectedIndex == 0 || this.lstOutletType.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Outlet Type", "Ok");
					if (base.CurrentPage != this.pvtOutletClassification)
					{
						base.CurrentPage = this.pvtOutletClassification;
					}
					return;
				}
				if (this.lstShopper.SelectedIndex == 0 || this.lstShopper.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Shopper Channel", "Ok");
					if (base.CurrentPage != this.pvtOutletClassification)
					{
						base.CurrentPage = this.pvtOutletClassification;
					}
					return;
				}
				if (this.lstSeatingArrange.SelectedIndex == 0 || this.lstSeatingArrange.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Seating Arrangement", "Ok");
					if (base.CurrentPage != this.pvtOutletClassification)
					{
						base.CurrentPage = this.pvtOutletClassification;
					}
					return;
				}
				if (this.lstLoyalty.SelectedIndex == 0 || this.lstLoyalty.SelectedIndex == -1)
				{
					base.DisplayAlert("", "Select Abisheka", "Ok");
					if (base.CurrentPage != this.pvtOutletClassification)
					{
						base.CurrentPage = this.pvtOutletClassification;
					}
					return;
				}
				// Only here and for total selling does the carousel always jump, even if that page
				// is already shown.
				if (this.getCompsummary.Count == 0)
				{
					base.DisplayAlert("", "Competitor Volume Assessment Cannot Be Empty", "Ok");
					base.CurrentPage = this.pvCompVA;
					return;
				}
				// Only the literal "0" or null blocks here. Other values pass unchecked.
				if (this.txtboxTotalSelling.Text == "0" || this.txtboxTotalSelling.Text == null)
				{
					base.DisplayAlert("", "Total selling cannot be zero", "Ok");
					base.CurrentPage = this.pvtVolumnAssessment;
					return;
				}
				// An empty, null or "0" entry counts as zero. Any other text goes through
				// Convert.ToInt32.
				int batVolume;
				if (this.txtbxBAT.Text == "0" || this.txtbxBAT.Text == "" || this.txtbxBAT.Text == null)
				{
					batVolume = 0;
				}
				else
				{
					batVolume = Convert.ToInt32(this.txtbxBAT.Text);
				}
				// A third-party value other than "0" is parsed. An empty or null entry counts
				// as 0.
				int thirdPartyVolume = (this.txtbxThirdParty.Text != "0" && !string.IsNullOrEmpty(this.txtbxThirdParty.Text)) ? Convert.ToInt32(this.txtbxThirdParty.Text) : 0;
				// The retail and wholesale totals must equal the txtbxBAT and third-party volumes.
				// For example, 30 + 20 against 40 + 10 gives 50 = 50 and passes, while 30 + 20
				// against 40 + 0 fails. This alert does not change the page.
				if (Convert.ToInt32(this.txtbxTotalR.Text) + Convert.ToInt32(this.txtbxTotalW.Text) != batVolume + thirdPartyVolume)
				{
					base.DisplayAlert("", "Volumn Total Assessment & Purchasing Behaviour Values are not equal", "Ok");
					return;
				}
				// Any third-party text other than "0", including an empty entry, makes the outlet
				// name and town on the stock summary page required.
				if (this.txtbxThirdParty.Text != "0")
				{
					if (this.txtboxOutletName.Text == "" || this.txtboxOutletName.Text == null || string.IsNullOrWhiteSpace(this.txtboxOutletName.Text))
					{
						base.DisplayAlert("", "Enter Outlet Name", "Ok");
						if (base.CurrentPage != this.cntStocksummary)
						{
							base.CurrentPage = this.cntStocksummary;
							this.txtboxOutletName.Focus();
						}
						else
						{
							this.txtboxOutletName.Focus();
						}
						return;
					}
					if (this.txtboxTown.Text == "" || this.txtboxTown.Text == null || string.IsNullOrWhiteSpace(this.txtboxTown.Text))
					{
						base.DisplayAlert("", "Enter Town", "Ok");
						if (base.CurrentPage != this.cntStocksummary)
						{
							base.CurrentPage = this.cntStocksummary;
							this.txtboxTown.Focus();
						}
						else
						{
							this.txtboxTown.Focus();
						}
						return;
					}
				}
			}
			// Pickers and view-model lists share positions, so SelectedIndex selects the item
			// directly. Index 0 was already rejected above.
			string distributor = this.objDcvm.listDistributor[this.listDistributors.SelectedIndex].Distributor;
			string market = this.objDcvm.listMarket[this.lstMarket.SelectedIndex].Markt;
			string route = this.objDcvm.listRoute[this.lstRoute.SelectedIndex].Route;
			string outletname = this.txtOutlet.Text.Trim();
			string street = this.txtStreet.Text.Trim();
			string village = this.txtVillage.Text.Trim();
			string town = this.txtTown.Text.Trim();
			int Id = this.objDcvm.listProvince[this.lstProvince.SelectedIndex].Id;
			// District pickers list only the chosen province's districts after one leading entry,
			// so the index is shifted by one. For example, SelectedIndex 3 gives the third
			// district of that province (ElementAt(2)).
			int districtId = this.objDcvm.listDistrict.Where((ListDistrict k) => k.ProviceId == Id).ElementAt(this.lstDistrict.SelectedIndex - 1).Id;
			string tpno = this.txtTel.Text.Trim();
			int geolocationId = this.objDcvm.listGeoLocation[this.lstGeo.SelectedIndex].Id;
			int statusId = this.objDcvm.listStatus[this.lstStatus.SelectedIndex].Id;
			// A ticked N/A box is saved as 0 and an unticked one as 100. Each of the five sections
			// follows this rule.
			int Isproducthandler = (!this.chkbxProductHandler.IsChecked) ? 100 : 0;
			int IsCommOpp = (!this.chkbxCommopp.IsChecked) ? 100 : 0;
			int IsSmokingSolutions = (!this.chkbxSmokingSol.IsChecked) ? 100 : 0;
			int IsOtherProductSold = (!this.chkbxOtherProductSold.IsChecked) ? 100 : 0;
			int IsCanvassBy = (!this.chkbxCanvassBy.IsChecked) ? 100 : 0;
			// These defaults are what gets saved for the sections that flgStatus skips.
			long retailvol = 0L;
			long wholesalevol = 0L;
			int periphery = 0;
			int counfreq = 0;
			int ASUshare = 0;
			int Title = 0;
			string fnmae = "";
			int ethuicity = 0;
			string additonaltp = "";
			int counter = 0;
			int display = 0;
			int outlettype = 0;
			int shopperchanel = 0;
			bool seating = false;
			int loyalty = 0;
			string seepages = "";
			string thirdpartypg = "";
			string otletnam = "";
			string otltown = "";
			if (!RalbeTo.ViewModel.Common.flgStatus)
			{
				// Convert.ToInt64 of a null string returns 0, so an empty or single-space volume
				// is saved as 0.
				retailvol = ((!(this.txtRetailVol.Text == "") && !(this.txtRetailVol.Text == " ")) ? Convert.ToInt64(this.txtRetailVol.Text) : Convert.ToInt64((string)null));
				wholesalevol = ((!(this.txtWholeSaleVol.Text == "") && !(this.txtWholeSaleVol.Text == " ")) ? Convert.ToInt64(this.txtWholeSaleVol.Text) : Convert.ToInt64((string)null));
				periphery = this.objDcvm.listPeriphery[this.lstPeriphery.SelectedIndex].Id;
				counfreq = this.objDcvm.listCanvassing[this.lstCanvassing.SelectedIndex].Id;
				ASUshare = this.objDcvm.listAsuShare[this.lstShare.SelectedIndex].Id;
				Title = this.objDcvm.listTitle[this.lstTitle.SelectedIndex].Id;
				fnmae = this.txtFirstName.Text.Trim();
				ethuicity = this.objDcvm.listEthnicity[this.lstEthnicity.SelectedIndex].Id;
				additonaltp = this.txtTpAdditional.Text.Trim();
				counter = this.objDcvm.listCounter[this.lstCounter.SelectedIndex].Id;
				display = this.objDcvm.listDisplay[this.lstDisplay.SelectedIndex].Id;
				outlettype = this.objDcvm.listOutletType[this.lstOutletType.SelectedIndex].Id;
				shopperchanel = this.objDcvm.listShopperChannel[this.lstShopper.SelectedIndex].Id;
				seating = false;
				// Seating is true only when the chosen arrangement has id 1. The assignment above
				// it is overwritten.
				seating = ((this.objDcvm.listSeatingArrange[this.lstSeatingArrange.SelectedIndex].Id != 1) ? false : true);
				loyalty = this.objDcvm.listLoyalty[this.lstLoyalty.SelectedIndex].Id;
				// The volume texts are saved as strings, with null stored as "".
				seepages = this.txtbxBAT.Text ?? "";
				thirdpartypg = this.txtbxThirdParty.Text ?? "";
				otletnam = ((!(this.txtboxOutletName.Text == "") && !(this.txtboxOutletName.Text == null)) ? this.txtboxOutletName.Text.Trim() : "");
				otltown = ((!(this.txtboxTown.Text == "") && !(this.txtboxTown.Text == null)) ? this.txtboxTown.Text.Trim() : "");
			}
			else
			{
				// With flgStatus set, a new customer's item and competitor summaries are emptied
				// so none are saved with the record.
				if (RalbeTo.ViewModel.Common.NewCustomer)
				{
					this.vm2.getitemssummary.Clear();
					this.getCompsummary.Clear();
				}
				retailvol = ((!(this.txtRetailVol.Text == "") && !(this.txtRetailVol.Text == " ")) ? Convert.ToInt64(this.txtRetailVol.Text) : Convert.ToInt64((string)null));
				wholesalevol = ((!(this.txtWholeSaleVol.Text == "") && !(this.txtWholeSaleVol.Text == " ")) ? Convert.ToInt64(this.txtWholeSaleVol.Text) : Convert.ToInt64((string)null));
			}
			// Creator and modifier are both the current user, and both dates are the same moment,
			// for new and updated records alike.
			string CreatedBy = RalbeTo.ViewModel.Common.UserId;
			DateTime CreatedDate = DateTime.Now;
			string ModifiedBy = RalbeTo.ViewModel.Common.UserId;
			DateTime ModifiedDate = DateTime.Now;
			RalbeTo.ViewModel.Common.DBSize = 0;
			try
			{
				// Passes all values, the temp selection lists and the summary lists in one call.
				// The parameter order must match AddCustomerData exactly.
				this.objDcvm.AddCustomerData(distributor, market, route, outletname, street, village, town, Id, districtId, tpno, geolocationId, statusId, tempOtherProductSold, IsOtherProductSold, tempCanvassBy, IsCanvassBy, tempProductHandle, Isproducthandler, periphery, counfreq, ASUshare, tempAuthorityAssest, Title, fnmae, ethuicity, tempLanguage, additonaltp, tempSmokingSol, IsSmokingSolutions, counter, display, tempCommunicationOpp, IsCommOpp, outlettype, shopperchanel, seating, loyalty, vm2.getitemssummary, getCompsummary, seepages, thirdpartypg, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate, otletnam, otltown, retailvol, wholesalevol);
			}
			catch (Exception ex)
			{
				// The section that failed, and those after it, are not saved: the error is shown and
				// the page stays.
				base.DisplayAlert("", ex.ToString(), "Ok");
				return;
			}
			// The main page is replaced, so this carousel is dropped after a successful save. New
			// customers go to MenuPage and updates go to CustomerMenu.
			if (RalbeTo.ViewModel.Common.NewCustomer)
			{
				base.DisplayAlert("", "Successfully Saved", "Ok");
				Application.Current.MainPage = new MenuPage();
			}
			else
			{
				base.DisplayAlert("", "Successfully Updated", "Ok");
				Application.Current.MainPage = new CustomerMenu();
			}
			// Queued on the main thread after the page switch: sync tables are registered and
			// dirty records marked before Synchronize reads them.
			Device.BeginInvokeOnMainThread(delegate
			{
				PLCommon.addsyncTables();
				RalbeTo.ViewModel.Common.checkdirtyrecords();
				Synchronize();
			});
		}

		/// <summary>
		/// Runs an offline sync only when an account id is set and a connection is present. Every
		/// error is reported and shown instead of thrown to the caller.
		/// </summary>
		private void Synchronize()
		{
			try
			{
				if (RalbeTo.ViewModel.Common.ZENVAROAccId != 0)
				{
					Device.BeginInvokeOnMainThread(delegate
					{
						if (RalbeTo.ViewModel.Common.IsInternet() && CrossConnectivity.Current.IsConnected)
						{
							// The inner dispatch runs the busy check and the sync as one
							// main-thread step after the connectivity test.
							Device.BeginInvokeOnMainThread(delegate
							{
								// Common.IsBusySync keeps a second sync from starting while one
								// runs. It is cleared after the try block, even when the sync
								// throws.
								if (!RalbeTo.ViewModel.Common.IsBusySync)
								{
									RalbeTo.ViewModel.Common.IsBusySync = true;
									try
									{
										// Only the first reported connection type is checked. A
										// device with no types gives the enum's default value.
										string text = CrossConnectivity.Current.ConnectionTypes.FirstOrDefault().ToString();
										bool isConnected = CrossConnectivity.Current.IsConnected;
										int serviceStatus = 1;
										string serviceState = DependencyService.Get<IImeiService>(DependencyFetchTarget.GlobalInstance).GetServiceState();
										// On cellular, the sync also needs the device service
										// state to read "Connected".
										if (text == "Cellular" && isConnected && serviceStatus > 0 && serviceState == "Connected")
										{
											RalbeTo.ViewModel.Common.sOffline.Synchronize();
										}
										else if (text != "Cellular")
										{
											// Any non-cellular connection, such as Wi-Fi, syncs
											// without the service-state check.
											RalbeTo.ViewModel.Common.sOffline.Synchronize();
										}
									}
									catch (Exception ex)
									{
										ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
										base.DisplayAlert("", ex.ToString(), "Ok");
									}
									RalbeTo.ViewModel.Common.IsBusySync = false;
									// Common.Initialcompltd is reset after every attempt, whether
									// it succeeded or failed.
									RalbeTo.ViewModel.Common.Initialcompltd = false;
								}
							});
						}
					});
				}
				else
				{
					// Account id 0 is treated as no account, so no sync is attempted.
					base.DisplayAlert("", "Invalid ZENVARO Account Id", "Ok");
				}
			}
			catch (Exception ex)
			{
				ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
				base.DisplayAlert("", ex.ToString(), "Ok");
			}
		}
	}
}
