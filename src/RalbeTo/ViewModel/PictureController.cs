/*
 * Stores photos in the local Siaqodb offline store and supplies the active picture categories to
 * choose from. A PictureViewModel sets the shared Common.sOffline store when constructed, and its
 * methods then cast that store to Siaqodb to query Config, PictureCategory and Pictures objects.
 * insertPic opens a transaction, builds the picture number from the user's Config row, stores the
 * picture, advances that row's counter and commits, so the number and the counter move together.
 * The outcome is left in blsucess for the caller to read.
 */
using System;
using System.Linq;
using TORVANEX;
using Sqo;
using Sqo.Transactions;
using System.Collections.ObjectModel;

namespace RalbeTo.ViewModel
{
    class PictureViewModel
    {
        public bool blsucess;
        public int groupid;
        /// <summary>
        /// Filled by GetPictureCategoryOB, which appends without clearing, so a second call adds
        /// the categories again.
        /// </summary>
        public ObservableCollection<Piccategory> OBPictureCategory = new ObservableCollection<Piccategory>();


        /// <summary>
        /// Set by insertPic and passed to updatenumber so the counter change commits or rolls back
        /// together with the picture.
        /// </summary>
        ITransaction trans;
        string picno;


        public PictureViewModel()
        {

            // Points the shared Common.sOffline store at the TORVANEX sync scope before any
            // query runs.
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);


        }

        public ObservableCollection<Piccategory> GetPictureCategoryOB() {

            foreach (PictureCategory item in ((Siaqodb)Common.sOffline).Cast<PictureCategory>().Where(Pc => Pc.Active == true))
            {
                OBPictureCategory.Add(new Piccategory
                {
                    id = item.Id,
                    desc = item.Description
                });
            }

            return OBPictureCategory;


        }


        public void insertPic(string remark, string title, int catid, byte[] img, int type)
        {
            trans = ((Siaqodb)Common.sOffline).BeginTransaction();
            try
            {
                Pictures d = new Pictures();

                // Must run before updatenumber because it reads NextPictureNo before the
                // increment, e.g. prefix "P", user 7 and counter 12 give "P712", and the counter
                // then becomes 13.
                getNumber();
                d.PictureNo = picno;
                d.Picturedate = DateTime.Now.Date;
                d.Picture = img;
                d.PicCategoryId = catid;
                d.PictureType = type;
                d.GPSLong = float.Parse(Common.glong.ToString());
                d.GPSLat = float.Parse(Common.gLat.ToString());
                d.DistributionCenterId = 0;
                d.CustomerId = 0;
                d.AreaSalesManagerId = 0;
                d.AreaSalesManagerAccId = 0;
                d.VisitheaderId = "";
                d.SalesRepId = 0;
                d.SalesRepAccId = 0;
                d.RouteId = 0;
                d.UserId = Common.UserId;
                d.Remarks = remark;
                d.PictureTitle = title;
                // Hours in 24-hour form and minutes, e.g. 14:05.
                d.PictureTime = String.Format("{0:HH:mm}", DateTime.Now);
                d.ZENVAROAccId = Common.ZENVAROAccId;
                Common.sOffline.StoreObject(d, trans);
                updatenumber(trans);
                trans.Commit();
                blsucess = true;
                d = null;
                remark = "";
                img = null;
                title = "";
            }
            catch (Exception)
            {
                // Any failure undoes the picture and the counter together, and sets blsucess to
                // false.
                blsucess = false;
                trans.Rollback();
            }



        }

        public void updatenumber(ITransaction trans)
        {
            try
            {
                // Selects the Config row for the current user and account, the same row getNumber
                // reads.
                Config j = ((Siaqodb)Common.sOffline).Cast<Config>().Where(ca => ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();

                int j2 = Convert.ToInt32(j.NextPictureNo);
                int i = j2 + 1;
                j.NextPictureNo = i;
                Common.sOffline.StoreObject(j, trans);
            }
            catch { }



        }
        public void getNumber()
        {
            Config sss = ((Siaqodb)Common.sOffline).Cast<Config>().Where(cc => cc.UserId == Common.UserId && cc.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
            // The prefix is trimmed, then the user id and the counter are appended with no
            // separator.
            picno = sss.PictureNoPrefix.Trim() + Common.UserId + sss.NextPictureNo.ToString();
            sss = null;

        }

    }
    public class Piccategory
    {
        public int id { get; set; }
        public string desc { get; set; }
    }
}
