/*
 * Plain data holders for surveys: an answer option with its id, and one survey response that links
 * a customer and question to an answer, a remark and start and end times.
 */
using System;
namespace RalbeTo.ViewModel
{
    public class ListSurveyMenuAnswer
    {
        public int Id { get; set; }
        public string Ans { get; set; }
    }
    public class ListSurveyMenu
    {
        public string SurveyMenuId { get; set; }
        public string CustomerId { get; set; }
        public int QuestionId { get; set; }
        public string QuestionName { get; set; }
        public string Answer { get; set; }
        public string Remark { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }
}
