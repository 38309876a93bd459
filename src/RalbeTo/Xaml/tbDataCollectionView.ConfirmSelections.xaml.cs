namespace RalbeTo.Xaml
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using RalbeTo.ViewModel;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Xuni.Forms.Core;
	using Xuni.Forms.Input;

#if __ANDROID__
	using Android.Media;
	using Android.Telephony.Gsm;
#endif

	public partial class tbDataCollectionView : CarouselPage
	{

		#region Code Author

		private void btnOK_Clicked(object sender, EventArgs e)
		{
			if (objDcvm.listauthorityAssetClrBind.Count != 0)
			{
				selectedlist = objDcvm.listauthorityAssetClrBind.Where(x => x.Selected == true).ToList();
			}
			else
			{
				selectedlist = objDcvm.listauthorityAsset.Where(x => x.Selected == true).ToList();
			}

			string lblText = string.Empty;
			tempAuthorityAssest.Clear();
			for (int i = 0; i < selectedlist.Count; i++)
			{
				var count = selectedlist.Count;
				var Tempselectedlist = selectedlist[i];
				tempAuthorityAssest.Add(new ListSelectedAuthorityAssest
				{
					AuthorityAssestId = Tempselectedlist.Id,

				});
				lblText += Tempselectedlist.AuthorityAssest;
				if (i != selectedlist.Count - 1)
				{
					lblText += ", ";
				}

			}

			if (lblText == string.Empty)
			{
				lblText = "Select";
			}

			btnAA.Text = lblText;
			this.Children.Remove(pvtAuthorityAssessment);
			this.Children.Add(pvtProfileDetail);
			this.Children.Add(pvtCustomerContact);
			this.Children.Add(pvtMerchandsing);
			this.Children.Add(pvtOutletClassification);
			this.Children.Add(pvCompVA);
			this.Children.Add(pvtVolumnAssessment);
			this.CurrentPage = pvtProfileDetail;
		}

		#endregion

		#region Other product Sold

		private void OtherProdSold_Clicked(object sender, EventArgs e)
		{
			GC.Collect();
			this.Children.Remove(pvtProfileDetail);
			this.Children.Remove(pvtCustomerContact);
			this.Children.Remove(pvtMerchandsing);
			this.Children.Remove(pvtOutletClassification);
			this.Children.Remove(pvtVolumnAssessment);
			this.Children.Remove(pvCompVA);
			this.Children.Remove(cntStocksummary);
			this.Children.Add(pvtOtherprodSold);
			this.CurrentPage = pvtOtherprodSold;
		}

		private void btnOKOPS_Clicked(object sender, EventArgs e)
		{
			if (objDcvm.listOtherProductsClrBind.Count != 0)
			{
				selectedlist1 = objDcvm.listOtherProductsClrBind.Where(x => x.Selected == true).ToList();
			}
			else
			{
				selectedlist1 = objDcvm.listOtherProducts.Where(x => x.Selected == true).ToList();
			}

			string lblText = string.Empty;
			tempOtherProductSold.Clear();
			for (int i = 0; i < selectedlist1.Count; i++)
			{
				var count = selectedlist1.Count;
				var Tempselectedlist = selectedlist1[i];
				tempOtherProductSold.Add(new ListSelectedOtherProductSold
				{
					OtherProductId = Tempselectedlist.Id,

				});
				lblText += Tempselectedlist.OtherProduct;
				if (i != selectedlist1.Count - 1)
				{
					lblText += ", ";
				}

			}

			if (lblText == string.Empty)
			{
				lblText = "Select";
				chkbxOtherProductSold.IsEnabled = true;
			}

			if (lblText != "Select")
			{
				chkbxOtherProductSold.IsEnabled = false;
				if (tempProductHandle.Count != 0)
				{
					chkbxProductHandler.IsChecked = false;
					foreach (var item in tempProductHandle)
					{
						if (item.ProductHandleId == 13)
						{
							#region Retail And Wholesale Visibility

							txtRetailVol.Opacity = 1;
							txtRetailVol.IsEnabled = true;
							txtWholeSaleVol.Opacity = 1;
							txtWholeSaleVol.IsEnabled = true;

							#endregion
							break;
						}
						else
						{
							#region Retail And Wholesale InVisibility

							txtRetailVol.IsEnabled = false;
							txtWholeSaleVol.IsEnabled = false;

							#endregion
						}
					}
				}
				else
				{
					chkbxProductHandler.IsChecked = false;
					chkbxProductHandler.IsVisible = true;
					txtRetailVol.IsEnabled = false;
					txtWholeSaleVol.IsEnabled = false;
				}
			}

			OtherProdSold.Text = lblText;
			this.Children.Remove(pvtOtherprodSold);
			if (lstStatus.SelectedIndex == 2)
			{
				this.Children.Remove(pvtCustomerContact);
				this.Children.Remove(pvtMerchandsing);
				this.Children.Remove(pvtOutletClassification);
				this.Children.Remove(pvtVolumnAssessment);
				this.Children.Remove(pvCompVA);
				this.Children.Remove(cntStocksummary);
				this.Children.Add(pvtProfileDetail);
			}
			else
			{
				this.Children.Add(pvtProfileDetail);
				this.Children.Add(pvtCustomerContact);
				this.Children.Add(pvtMerchandsing);
				this.Children.Add(pvtOutletClassification);
				this.Children.Add(pvCompVA);
				this.Children.Add(pvtVolumnAssessment);
			}
			this.CurrentPage = pvtProfileDetail;
		}

		#endregion

		#region Canvass By

		void Canvassby_Clicked(object sender, EventArgs e)
		{
			GC.Collect();
			this.Children.Remove(pvtProfileDetail);
			this.Children.Remove(pvtCustomerContact);
			this.Children.Remove(pvtMerchandsing);
			this.Children.Remove(pvtOutletClassification);
			this.Children.Remove(pvtVolumnAssessment);
			this.Children.Remove(pvCompVA);
			this.Children.Remove(cntStocksummary);
			this.Children.Add(pvtCanvassBy);
			this.CurrentPage = pvtCanvassBy;
		}

		private void btnOKCB_Clicked(object sender, EventArgs e)
		{
			if (objDcvm.ListCanvassByClrBind.Count != 0)
			{
				selectedlist2 = objDcvm.ListCanvassByClrBind.Where(x => x.Selected == true).ToList();
			}
			else
			{
				selectedlist2 = objDcvm.ListCanvassBy.Where(x => x.Selected == true).ToList();
			}

			string lblText = string.Empty;
			tempCanvassBy.Clear();
			for (int i = 0; i < selectedlist2.Count; i++)
			{
				var count = selectedlist2.Count;
				var Tempselectedlist = selectedlist2[i];
				tempCanvassBy.Add(new ListSelectedCanvassBy
				{
					CanvassbyId = Tempselectedlist.Id,

				});
				lblText += Tempselectedlist.OtherProduct;
				if (i != selectedlist2.Count - 1)
				{
					lblText += ", ";
				}

			}

			if (lblText == string.Empty)
			{
				lblText = "Select";
				chkbxCanvassBy.IsEnabled = true;
			}

			if (lblText != "Select")
			{
				chkbxCanvassBy.IsEnabled = false;
				if (tempProductHandle.Count != 0)
				{
					chkbxProductHandler.IsChecked = false;
					foreach (var item in tempProductHandle)
					{
						if (item.ProductHandleId == 13)
						{
							#region Retail And Wholesale Visibility

							txtRetailVol.Opacity = 1;
							txtRetailVol.IsEnabled = true;
							txtWholeSaleVol.Opacity = 1;
							txtWholeSaleVol.IsEnabled = true;

							#endregion
							break;
						}
						else
						{
							#region Retail And Wholesale InVisibility
							txtRetailVol.IsEnabled = false;
							txtWholeSaleVol.IsEnabled = false;
							#endregion
						}
					}
				}
				else
				{
					chkbxProductHandler.IsVisible = true;
					txtRetailVol.IsEnabled = false;
					txtWholeSaleVol.IsEnabled = false;
				}
			}

			Canvassby.Text = lblText;
			this.Children.Remove(pvtCanvassBy);
			if (lstStatus.SelectedIndex == 2)
			{
				this.Children.Remove(pvtCustomerContact);
				this.Children.Remove(pvtMerchandsing);
				this.Children.Remove(pvtOutletClassification);
				this.Children.Remove(pvtVolumnAssessment);
				this.Children.Remove(pvCompVA);
				this.Children.Remove(cntStocksummary);
				this.Children.Add(pvtProfileDetail);
			}
			else
			{
				this.Children.Add(pvtProfileDetail);
				this.Children.Add(pvtCustomerContact);
				this.Children.Add(pvtMerchandsing);
				this.Children.Add(pvtOutletClassification);
				this.Children.Add(pvCompVA);
				this.Children.Add(pvtVolumnAssessment);
			}
			this.CurrentPage = pvtProfileDetail;
		}

		#endregion

		#region Other than Bat

		void OtherThanBat_Clicked(object sender, EventArgs e)
		{
			GC.Collect();
			this.Children.Remove(pvtProfileDetail);
			this.Children.Remove(pvtCustomerContact);
			this.Children.Remove(pvtMerchandsing);
			this.Children.Remove(pvtOutletClassification);
			this.Children.Remove(pvtVolumnAssessment);
			this.Children.Remove(pvCompVA);
			this.Children.Remove(cntStocksummary);
			this.Children.Add(pvtOtherThanBat);
			this.CurrentPage = pvtOtherThanBat;
		}

		private void btnOKOTB_Clicked(object sender, EventArgs e)
		{
			int counter = 0;
			if (objDcvm.listproducthandleClrBind.Count != 0)
			{
				selectedlist3 = objDcvm.listproducthandleClrBind.Where(x => x.Selected == true).ToList();
			}
			else
			{
				selectedlist3 = objDcvm.listproducthandle.Where(x => x.Selected == true).ToList();
			}

			string lblText = string.Empty;
			tempProductHandle.Clear();
			for (int i = 0; i < selectedlist3.Count; i++)
			{
				var count = selectedlist3.Count;
				var Tempselectedlist = selectedlist3[i];
				tempProductHandle.Add(new ListSelectedProductHandle
				{
					ProductHandleId = Tempselectedlist.Id,

				});
				lblText += Tempselectedlist.ProductHandle;
				if (i != selectedlist3.Count - 1)
				{
					lblText += ", ";
				}

			}
			if (lblText == string.Empty)
			{
				lblText = "Select";
				chkbxProductHandler.IsEnabled = true;
				txtRetailVol.Text = string.Empty;
				txtWholeSaleVol.Text = string.Empty;
				txtRetailVol.IsEnabled = false;
				txtWholeSaleVol.IsEnabled = false;
			}

			if (lblText != "Select")
			{
				if (tempProductHandle.Count != 0)
				{
					chkbxProductHandler.IsChecked = false;
					chkbxProductHandler.IsEnabled = false;


					foreach (var item in tempProductHandle)
					{
						if (item.ProductHandleId == 13)
						{
							#region Retail And Wholesale Visibility
							counter++;
							txtRetailVol.Opacity = 1;
							txtRetailVol.IsEnabled = true;
							if (txtRetailVol.Text == null || txtRetailVol.Text == "" || txtRetailVol.Text == " ")
							{
								txtRetailVol.Text = "0";
							}
							txtWholeSaleVol.Opacity = 1;
							txtWholeSaleVol.IsEnabled = true;
							if (txtWholeSaleVol.Text ==null|| txtWholeSaleVol.Text== ""|| txtWholeSaleVol.Text== " ")
							{
								txtWholeSaleVol.Text = "0";
							}
							break;

							#endregion
						}
						else
						{
							#region Retail And Wholesale InVisibility

							txtRetailVol.IsEnabled = false;
							txtWholeSaleVol.IsEnabled = false;
							#endregion
						}
					}
					if (counter == 0)
					{
						txtRetailVol.Text = string.Empty;
						txtWholeSaleVol.Text = string.Empty;
					}

				}
				else
				{
					chkbxProductHandler.IsVisible = true;
					txtRetailVol.IsEnabled = false;
					if(txtRetailVol.Text ==null|| txtRetailVol.Text == "")
					{
						txtRetailVol.Text = "0";
					}
					txtWholeSaleVol.IsEnabled = false;
					if(txtWholeSaleVol.Text ==null|| txtWholeSaleVol.Text == "")
					{
						txtWholeSaleVol.Text = "0";
					}
				}
			}

			OtherThanBat.Text = lblText;
			this.Children.Remove(pvtOtherThanBat);
			if (lstStatus.SelectedIndex == 2)
			{
				this.Children.Remove(pvtCustomerContact);
				this.Children.Remove(pvtMerchandsing);
				this.Children.Remove(pvtOutletClassification);
				this.Children.Remove(pvtVolumnAssessment);
				this.Children.Remove(pvCompVA);
				this.Children.Remove(cntStocksummary);
				this.Children.Add(pvtProfileDetail);
			}
			else
			{
				this.Children.Add(pvtProfileDetail);
				this.Children.Add(pvtCustomerContact);
				this.Children.Add(pvtMerchandsing);
				this.Children.Add(pvtOutletClassification);
				this.Children.Add(pvCompVA);
				this.Children.Add(pvtVolumnAssessment);
			}
			this.CurrentPage = pvtProfileDetail;
		}

		#endregion

		#region Language
		private void btnOKLang_Clicked(object sender, EventArgs e)
		{
			if (objDcvm.listLanguageClrBind.Count != 0)
			{
				selectedlist4 = objDcvm.listLanguageClrBind.Where(x => x.Selected == true).ToList();

			}
			else
			{
				selectedlist4 = objDcvm.listLanguage.Where(x => x.Selected == true).ToList();

			}

			string lblText = string.Empty;
			tempLanguage.Clear();
			for (int i = 0; i < selectedlist4.Count; i++)
			{
				var count = selectedlist4.Count;
				var Tempselectedlist = selectedlist4[i];
				tempLanguage.Add(new ListSelectedLanguage
				{
					LanguageId = Tempselectedlist.Id,

				});
				lblText += Tempselectedlist.Language;
				if (i != selectedlist4.Count - 1)
				{
					lblText += ", ";
				}

			}

			if (lblText == string.Empty)
			{
				lblText = "Select";
			}

			LanguageBtn.Text = lblText;
			this.Children.Remove(pvtLanguage);
			this.Children.Add(pvtProfileDetail);
			this.Children.Add(pvtCustomerContact);
			this.Children.Add(pvtMerchandsing);
			this.Children.Add(pvtOutletClassification);
			this.Children.Add(pvCompVA);
			this.Children.Add(pvtVolumnAssessment);
			this.CurrentPage = pvtCustomerContact;
		}

		void LanguageBtn_Clicked(object sender, EventArgs e)
		{
			GC.Collect();
			this.Children.Remove(pvtProfileDetail);
			this.Children.Remove(pvtCustomerContact);
			this.Children.Remove(pvtMerchandsing);
			this.Children.Remove(pvtOutletClassification);
			this.Children.Remove(pvtVolumnAssessment);
			this.Children.Remove(pvCompVA);
			this.Children.Add(pvtLanguage);
			this.CurrentPage = pvtLanguage;
		}

		#endregion
	}
}
