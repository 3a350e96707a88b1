/*
 * Static holder, shared app-wide, for an Id string and an IsMessage flag.
 */
using rentaLix.Model;

namespace rentaLix
{
    public static class NotificationClass
    {
        public static string Id { get; set; }
        public static bool IsMessage { get; set; }
    }
}
