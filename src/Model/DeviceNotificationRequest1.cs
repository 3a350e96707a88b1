/*
 * Paged request for a user's device notifications of one MessageType. PageIndex and RecordPerPage
 * select the page.
 */
using rentaLix.ServiceConfiguration;

namespace rentaLix.Model
{
    public class DeviceNotificationRequest1
    {
        public int User_Idx { get; set; }        
        public MessageType type { get; set; }
        public int PageIndex { get; set; }
        public int RecordPerPage { get; set; }
    }
}
