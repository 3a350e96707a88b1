/*
 * Carries device and session details: the device token and its id, OS, app name and version, user
 * id, serial number, and last login time as both DateTime and string. It also holds phone model,
 * manufacturer, phone name, version string and idiom, with the production and common-password
 * flags left nullable.
 */
using System;

namespace rentaLix.Model
{
    public class LogOutModel : BaseModel
    {
        public int DeviceToken_idx { get; set; }
        public string DeviceToken { get; set; }
        public string DeviceOS { get; set; }
        public string DisplayAppName { get; set; }
        public int UserID { get; set; }
        public string SerialNo { get; set; }
        public DateTime LastLoginTime { get; set; }
        public string strLastLoginTime { get; set; }
        public string AppVersion { get; set; }
        public bool? IsOnProduction { get; set; }
        public bool? IsCommonPassword { get; set; }
        public AppNames? AppName { get; set; }
        public string PhoneModel { get; set; }
        public string Manufacturer { get; set; }
        public string PhoneName { get; set; }
        public string VersionString { get; set; }
        public string Idiom { get; set; }
    }
}
