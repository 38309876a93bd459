namespace RalbeTo.ViewModel
{
    /// <summary>
    /// The values read from TMEDB/Config.txt: sync address, account id (as text), name and company
    /// name.
    /// </summary>
    public class ConfigDetails
    {
        public string SyncURL { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string CompanyName { get; set; }
    }
}
