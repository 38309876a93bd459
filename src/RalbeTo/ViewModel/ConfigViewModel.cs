/*
 * Reads per-user configuration and checks whether a candidate invoice, receipt or cheque number is
 * already used, querying the Common.sOffline store. The constructor assigns Common.sOffline from
 * SyncFactory for the TORVANEX scope, so creating an instance resets the store that other view
 * models also query. Both getDetailsFromConfig methods filter by user and by the current
 * Common.ZENVAROAccId. Each CheckFieldExist method returns true when at least one stored record
 * already carries the given number.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Sqo;
using Xamarin.Forms;
using System.ComponentModel;
using System.Collections.ObjectModel;
using TORVANEX;

namespace RalbeTo.ViewModel
{
    class ConfigViewModel
    {
        private Common cmn;
        public ObservableCollection<Config> conff = new ObservableCollection<Config>();
        /// <summary>
        /// Each getDetailsFromConfig call replaces this with a new collection instead of clearing
        /// it. Bindings to an earlier instance therefore do not see new results.
        /// </summary>
        public ObservableCollection<Config> conf = new ObservableCollection<Config>();       
        public Config con = new Config();

        public ObservableCollection<ChkExist> congfChk = new ObservableCollection<ChkExist>();       
        public ConfigViewModel()
        {
            cmn = new Common();

            // Reassigns the shared static store on every construction, not just the first.
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
         }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips raising the event when nobody has subscribed.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        /// <summary>
        /// An unknown user, or one under a different account, yields an empty collection rather
        /// than null.
        /// </summary>
        public ObservableCollection<Config> getDetailsFromConfig(String userID)
        {
            var results = from c in Common.sOffline.Cast<Config>()
                          where c.UserId == userID && c.ZENVAROAccId == (Common.ZENVAROAccId)
                          select c;
            conf = new ObservableCollection<Config>(results);
            return conf;
        }

        /// <summary>
        /// Same query as getDetailsFromConfig, but it uses Common.UserId, so that must be set
        /// first.
        /// </summary>
        public ObservableCollection<Config> getDetailsFromConfig2()
        {
            var results = from c in Common.sOffline.Cast<Config>()
                          where c.UserId == Common.UserId && c.ZENVAROAccId == (Common.ZENVAROAccId)
                          select c;
            conf = new ObservableCollection<Config>(results);
            return conf;
        }

        #region Chk exist
        /// <summary>
        /// Returns true as soon as any InvoiceHeader has this InvoiceNo, and false when none
        /// matches. The loop only reassigns the same value and stores nothing.
        /// </summary>
        public Boolean CheckFieldExist1(string strNextInvNo)
        {
            Boolean flg = false;
            var invoiceHeaderIN = (from i in Common.sOffline.Cast<InvoiceHeader>()
                                   where i.InvoiceNo == strNextInvNo
                                   select i);

            foreach (var Header in invoiceHeaderIN)
            {
                Header.InvoiceNo = strNextInvNo;
                flg = true;
            }
            return flg;
        }

        /// <summary>
        /// Same check on InvoiceHeader.ReceiptNo; CheckFieldExist3TELBEZO runs the identical query.
        /// </summary>
        public Boolean CheckFieldExist4(string strNextReceiptNo)
        {
            Boolean flg = false;
            var invoiceHeaderIN = (from i in Common.sOffline.Cast<InvoiceHeader>()
                                   where i.ReceiptNo == strNextReceiptNo
                                   select i);

            foreach (var Header in invoiceHeaderIN)
            {
                Header.ReceiptNo = strNextReceiptNo;
                flg = true;
            }
            return flg;
        }

        /// <summary>
        /// Checks ChequeCollection.ChequeCollectionNo; CheckFieldExist5TELBEZO runs the identical
        /// query.
        /// </summary>
        public Boolean CheckFieldExist5(string strNextReceiptNo)
        {
            Boolean flg = false;
            var chequeIN = (from i in Common.sOffline.Cast<ChequeCollection>()
                            where i.ChequeCollectionNo == strNextReceiptNo
                            select i);

            foreach (var Header in chequeIN)
            {
                Header.ChequeCollectionNo = strNextReceiptNo;
                flg = true;
            }
            return flg;
        }

        public Boolean CheckFieldExist3TELBEZO(string strNextReceiptNo)
        {
            Boolean flg = false;
            var invoiceHeaderIN = (from i in Common.sOffline.Cast<InvoiceHeader>()
                                   where i.ReceiptNo == strNextReceiptNo
                                   select i);

            foreach (var Header in invoiceHeaderIN)
            {
                Header.ReceiptNo = strNextReceiptNo;
                flg = true;
            }
            return flg;
        }

        public Boolean CheckFieldExist5TELBEZO(string strNextReceiptNo)
        {
            Boolean flg = false;
            var chequeIN = (from i in Common.sOffline.Cast<ChequeCollection>()
                            where i.ChequeCollectionNo == strNextReceiptNo
                            select i);

            foreach (var Header in chequeIN)
            {
                Header.ChequeCollectionNo = strNextReceiptNo;
                flg = true;
            }
            return flg;
        }
        #endregion
    }

    /// <summary>
    /// Element type of congfChk, holding a single string value.
    /// </summary>
    public class ChkExist
    {
        public string strValue1 { get; set; }
    }
}
