/*
 * Holds one support message: a byte subject code, description, optional bug picture bytes, send
 * date as DateTime and string, status name, read flag, app and device type.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class SupportMessageModel : BaseModel
    {
        public int SupportMessageID { get; set; }
        public byte Subject { get; set; }
        public string Description { get; set; }
        public byte[] BugPicture { get; set; }
        public DateTime? SendDate { get; set; }
        public string strSendDate { get; set; }
        public int CubeOrTagID { get; set; }
        public string StatusName { get; set; }
        public bool IsImageExist { get; set; }
        public int? MessageImageID { get; set; }
        public bool IsRead { get; set; }
        public AppNames AppID { get; set; }
        public string DeviceType { get; set; }
    }
}
