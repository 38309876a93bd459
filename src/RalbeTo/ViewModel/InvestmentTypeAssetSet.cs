/*
 * Plain data holders for investment-type rows, with no logic beyond auto-properties.
 * InvestmentTypesSet and InvestmentTypesSummary share the same core fields, and the summary adds a
 * save id, customer id, a selected supplier and status flags. Both hold an observable list of
 * ListSupplier entries.
 */
using System;
using System.Collections.ObjectModel;
using RalbeTo.ViewModel;

namespace RalbeTo.ViewModel
{
    public class InvestmentTypesSet
    {
        public string New { get; set; }
        public string Repair { get; set; }
        public string Available { get; set; }
        public int investmentid { get; set; }
        public string investmentname { get; set; }
        /// <summary>
        /// These nullable flags, and the ones below, can be null as well as true or false.
        /// </summary>
        public bool? inUse { get; set; }
        public bool? NewB { get; set; }
        public bool? RepairB { get; set; }
        /// <summary>
        /// These are non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime startDateTime { get; set; }
        public DateTime endDateTime { get; set; }
        public bool? editable { get; set; }
        public int? SupplierId { get; set; }
        /// <summary>
        /// ObservableCollection notifies bound views when items are added or removed. The property
        /// itself stays null until it is assigned.
        /// </summary>
        public ObservableCollection<ListSupplier> SupplierListToPic { get; set; }
    }
    public class ListSupplier
    {
        public int Id { get; set; }
        public string Supplier { get; set; }
        public int OriginalId { get; set; }
    }
    public class InvestmentTypesSummary
    {
        public string InvestmentSaveId { get; set; }
        public string New { get; set; }
        public string Repair { get; set; }
        public string Available { get; set; }
        public int investmentid { get; set; }
        public string investmentname { get; set; }
        public bool? inUse { get; set; }
        public bool? NewB { get; set; }
        public bool? RepairB { get; set; }
        public bool? LabelVisible { get; set; }
        public DateTime startDateTime { get; set; }
        public DateTime endDateTime { get; set; }
        public string CustomerId { get; set; }
        public int? SupplierId { get; set; }
        public int? finalSuppId { get; set; }
        public ObservableCollection<ListSupplier> SupplierListToPic { get; set; }
        public bool? editableO { get; set; }
        /// <summary>
        /// Holds a single ListSupplier reference. Nothing here ties it to SupplierListToPic or
        /// finalSuppId.
        /// </summary>
        public ListSupplier ToselectedItem { get; set; }
        public bool? inProgress { get; set; }
    }
}
