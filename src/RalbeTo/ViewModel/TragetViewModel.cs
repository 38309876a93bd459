using Sqo;
using System.Collections.ObjectModel;
using TORVANEX;

namespace RalbeTo.ViewModel
{
    class TragetViewModel
    {
        public ObservableCollection<GetWeeklyTarget> OBTarget = new ObservableCollection<GetWeeklyTarget>();
        public ObservableCollection<GetWeeklyTargetActual> OBTargetAcc = new ObservableCollection<GetWeeklyTargetActual>();
        /// <summary>
        /// Rebinds the shared Common.sOffline store to the TORVANEX sync scope, so every later
        /// query in any view model runs against that scope once this is built.
        /// </summary>
        public TragetViewModel()
        {
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
        }
    }
    /// <summary>
    /// Nullable quantities let an item with no target or no recorded quantity stay distinct from a
    /// zero.
    /// </summary>
    public class GetWeeklyTarget
    {
        public int? ItemMasterId { get; set; }
        public string ItemCode { get; set; }
        public decimal? AccTargetQty { get; set; }
        public decimal? AccQty { get; set; }
        public decimal? BalanceQty { get; set; }
        /// <summary>
        /// Achievement is held as text, so callers format it before storing.
        /// </summary>
        public string AchievePerce { get; set; }
    }
    public class GetWeeklyTargetActual
    {
        public int? ItemMasterId { get; set; }
        public decimal? AccQty { get; set; }
    }

    public class RouteWiseBrandTarget
    {       
        public decimal CSR { get; set; }
        public decimal RSR { get; set; }
        public decimal Achieved { get; set; }
        public decimal dailytager { get; set; }
        public decimal BalancetoAchieve { get; set; }
    }
}
