using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using TORVANEX;
using SiaqodbSyncProvider;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// View model for login and the day's outlet list: reads this device's Settings row, checks
    /// user name and password, and lists the outlets planned for the transaction date.
    /// </summary>
    public class LoginViewModel
    {
        /// <summary>
        /// This device's Settings row, loaded by GetSettingDetails; null when the device has none.
        /// </summary>
        public Settings sets;
        public ObservableCollection<getPlannedOutlets> OBPCustomer = new ObservableCollection<getPlannedOutlets>();
        public ObservableCollection<getPlannedOutletsR> OBPCustomerR = new ObservableCollection<getPlannedOutletsR>();
        public ObservableCollection<ListRoute> OBUPRoute = new ObservableCollection<ListRoute>();
        Common cmn;
        SiaqodbOffline sof;

        public LoginViewModel()
        {
            cmn = new Common();
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
            sof = SyncFactory.GetInstance(SyncScopes.TORVANEX);
        }

        /// <summary>
        /// Loads the Settings row whose DeviceId is the given IMEI into sets, or null when there is
        /// none.
        /// </summary>
        public void GetSettingDetails(string imei)
        {
            sets = Common.sOffline.Cast<Settings>().Where(s => s.DeviceId == imei).FirstOrDefault();
        }

        /// <summary>
        /// Returns 0 when no Settings row has this user name, 1 when none of them has this
        /// password, and 2 when the user may log in.
        /// </summary>
        public int UserAccessibility(string user, string password)
        {
            List<Settings> users = Common.sOffline.Cast<Settings>().Where(s => s.UserName == user).ToList();
            if (users.Count == 0)
            {
                return 0;
            }
            if (!users.Any(s => s.Password == password))
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// Fills OBPCustomer with the outlets planned for the transaction date, numbered in plan
        /// order through sequence.
        /// </summary>
        public void GetCustomers()
        {
            OBPCustomer.Clear();
            List<OutletInfo> outlets = getPlannedOutletInfo();
            for (int i = 0; i < outlets.Count; i++)
            {
                OBPCustomer.Add(new getPlannedOutlets
                {
                    CustomerId = outlets[i].OTNo,
                    CutomerName = outlets[i].OTName,
                    Address = outlets[i].OTAddress,
                    OwnerName = outlets[i].CCFirstName,
                    sequence = getSequence(i, outlets.Count),
                    BackColor = Color.FromHex("#0000ff")
                });
            }
        }

        /// <summary>
        /// Fills OBPCustomerR with the planned outlets of one sub-route, keeping their plan order.
        /// </summary>
        public void GetCustomersR(string routeName)
        {
            OBPCustomerR.Clear();
            List<OutletInfo> outlets = getPlannedOutletInfo();
            for (int i = 0; i < outlets.Count; i++)
            {
                if (outlets[i].SubRoute == routeName)
                {
                    OBPCustomerR.Add(new getPlannedOutletsR
                    {
                        CustomerId = outlets[i].OTNo,
                        CutomerName = outlets[i].OTName,
                        Address = outlets[i].OTAddress,
                        OwnerName = outlets[i].CCFirstName,
                        sequence = getSequence(i, outlets.Count),
                        BackColor = Color.FromHex("#0000ff")
                    });
                }
            }
        }

        /// <summary>
        /// Fills OBUPRoute with "Select One" followed by each sub-route of the planned outlets.
        /// </summary>
        public void GetRoutes()
        {
            OBUPRoute.Clear();
            OBUPRoute.Add(new ListRoute { RouteName = "Select One" });
            foreach (string route in getPlannedOutletInfo().Select(o => o.SubRoute).Where(r => !string.IsNullOrEmpty(r)).Distinct())
            {
                OBUPRoute.Add(new ListRoute { RouteName = route });
            }
        }

        /// <summary>
        /// Returns the account's outlet with this number, or null.
        /// </summary>
        public OutletInfo GetCustomerDetail(string otNo)
        {
            return Common.sOffline.Cast<OutletInfo>().Where(o => o.OTNo == otNo && o.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
        }

        /// <summary>
        /// Gives the empty string when no title has this id; with duplicate ids the last one is
        /// used.
        /// </summary>
        public string getCustomerTitle(int id)
        {
            string Description = "";
            foreach (CcTitle b in Common.sOffline.Cast<CcTitle>().Where(q => q.Id == id).ToList())
            {
                Description = b.Title;
            }
            return Description;
        }

        /// <summary>
        /// True when a sync history row with this number is already stored.
        /// </summary>
        public bool IsSyncHistoryNoExist(string no)
        {
            return Common.sOffline.Cast<RouteSyncHistory>().Any(r => r.RouteSyncHistoryNo == no);
        }

        /// <summary>
        /// The user's group for the transaction date, found as VisitStatusViewModel.getCurrentGroupId
        /// does, then the account's non-deleted outlets of that group in stored order.
        /// </summary>
        List<OutletInfo> getPlannedOutletInfo()
        {
            int groupId = 0;
            var p = from groupVisit in Common.sOffline.Cast<GroupWiseVisit>()
                    join outletGroup in Common.sOffline.Cast<OutletGroup>() on groupVisit.GroupId equals outletGroup.GroupId
                    where groupVisit.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && outletGroup.UserId == Common.UserId && groupVisit.ZENVAROAccId == Common.ZENVAROAccId && groupVisit.Deleted == false && outletGroup.ZENVAROAccId == Common.ZENVAROAccId && outletGroup.Deleted == false
                    select groupVisit;
            foreach (var gvs in p)
            {
                groupId = gvs.GroupId;
            }

            return Common.sOffline.Cast<OutletInfo>().Where(o => o.OTGroupId == groupId && o.ZENVAROAccId == Common.ZENVAROAccId && o.Deleted != true).ToList();
        }

        /// <summary>
        /// Position in the plan as zero-padded text ("001", "002", ...), so a string sort keeps plan
        /// order.
        /// </summary>
        static string getSequence(int index, int count)
        {
            return (index + 1).ToString().PadLeft(Math.Max(3, count.ToString().Length), '0');
        }
    }

    /// <summary>
    /// One entry of the route picker.
    /// </summary>
    public class ListRoute
    {
        public string RouteName { get; set; }
    }
}
