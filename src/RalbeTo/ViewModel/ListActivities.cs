/*
 * Plain data holders for activities: a customer-to-activity link, a checklist row that pairs an
 * activity with two string ids and a checked flag, and a recorded activity with its remark, extra
 * text fields, start and end times and a deleted flag.
 */
using System;
namespace RalbeTo.ViewModel
{
    public class ListCustomerActivities
    {
        public int CustomerId { get; set; }
        public int ActivityId { get; set; }
    }
    public class ListActivities
    {
        public int Id { get; set; }
        public string Activity { get; set; }
        public string chkId { get; set; }
        public string lblId { get; set; }
        public bool chkStatus { get; set; }
    }

    public class ListActivity
    {
        public string BusinessDevId { get; set; }
        public int activityId { get; set; }
        public string CustomerId { get; set; }
        public string Remark { get; set; }
        public string OtherText1 { get; set; }
        public string OtherText2 { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public bool Deleted { get; set; }

    }
}
