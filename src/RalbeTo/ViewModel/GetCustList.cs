/*
 * Plain data holders with public get/set properties and no logic: an unplanned outlet with its
 * display colour, outlet counts for new, visited, remaining and deleted kept as strings, and a
 * latitude/longitude pair kept as strings.
 */
using TORVANEX;
using Xamarin.Forms;
using Sqo;
using System.Net.NetworkInformation;

namespace RalbeTo.ViewModel
{
    public class getUnplannedOutlets
    {
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public Color Bkcolor { get; set; }
        public string OwnerName { get; set; }
    }

    public class outletcount
    {
        public string NewOutlets { get; set; }
        public string VisitedOutlets { get; set; }
        public string RemainigOutlets { get; set; }
        public string Deleted { get; set; }
    }

    public class GetGps
    {
        public string glat { get; set; }
        public string glong { get; set; }
    }
}
