using System;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// One call evaluation question with its answer for the current outlet. CalEvalId "0" means
    /// the answer is not stored yet.
    /// </summary>
    public class ListCallEvaluation
    {
        public string CalEvalId { get; set; }
        public string CustomerId { get; set; }
        public int QuestionId { get; set; }
        public string QuestionName { get; set; }
        public string Answer { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
    }
}
