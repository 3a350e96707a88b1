/*
 * Keeps the current user's identity, role, phone, location and flags in static properties, so all
 * code in the process reads and writes one shared copy.
 */
using rentaLix.Model;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Helpers
{
    public static class CommanDetails
    {
        public static string UserName { get; set; }
        public static int UserID { get; set; }
        public static string Password { get; set; }
        public static string Name { get; set; }
        public static string SerialNumber { get; set; }
        public static UserRole UserRole { get; set; }
        public static string PhoneNumber { get; set; }
        public static bool CanTestNotification { get; set; }
        /// <summary>
        /// Doubles default to 0, so an unset position reads as 0,0 rather than as missing.
        /// </summary>
        public static double Longitude { get; set; }
        public static double Latitude { get; set; }
        public static bool IsSwarmCollector { get; set; }
    }
}
