/*
 * Plain data holder for a selected activity: its ids, remark and two extra text fields, one date,
 * and start and end times.
 */
using System;
namespace RalbeTo.ViewModel
{
    public class ListSelectedActivities
    {
        public int ActivityId { get; set; }
        public string BusinessDevId { get; set; }

        public string CustomerId { get; set; }
        public string Remark { get; set; }
        public string OtherText1 { get; set; }
        public string OtherText2 { get; set; }
        public DateTime Date { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }

    }
}
