using System;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// The idea start and end times of one outlet visit, as stored in IdeaDateTime.
    /// </summary>
    public class ListIdeas
    {
        public string OTNo { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public string UserId { get; set; }
        public DateTime VisitDate { get; set; }
        public string VisitDetailNo { get; set; }
        public bool Active { get; set; }
        public bool Syncable { get; set; }
    }
}
