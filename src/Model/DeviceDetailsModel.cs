/*
 * Describes the phone: push token, serial number, model, maker and app id.
 */
namespace rentaLix.Model
{
    public class DeviceDetailsModel
    {       
        public string? DeviceToken { get; set; }       
        public string? SerialNo { get; set; }        
        public string? PhoneModel { get; set; }        
        public string? Manufacturer { get; set; }

        /// <summary>
        /// If it is not set, AppID takes the enum's zero value.
        /// </summary>
        public AppNames AppID { get; set; }
    }
}
