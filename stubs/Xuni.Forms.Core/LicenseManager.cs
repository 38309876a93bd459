// Stand-in for Xuni.Forms.Core.LicenseManager: only stores the key the app sets; no vendor
// licensing is modelled.
namespace Xuni.Forms.Core
{
    public static class LicenseManager
    {
        public static string Key { get; set; }
    }
}
