/*
 * Static UserId kept in the "UserID" preference; it reads 0 when nothing is stored.
 */
namespace fentaTo.ServiceConfiguration
{
    public class UserPrefrence
    {
        public static int UserId
        {
            get { return Preferences.Get("UserID", 0); }
            set { Preferences.Set("UserID", value); }
        }
    }

}
