/*
 * Carries one message for a list. ShowRead is always the inverse of IsRead and ignores
 * assignments, so changing IsRead is the only way to change it.
 */
using System.Collections.Generic;

namespace rentaLix.Model
{
    public class MessageListModel : BaseModel
    {
        public int MailID { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool IsRead { get; set; }
        public bool ShowRead
        {
            get { return !IsRead; }
            set { }
        }
        public string FullName { get; set; }
        public string From { get; set; }
        public List<string> ImagePath { get; set; }
        public string strSendDate { get; set; }
    }
}
