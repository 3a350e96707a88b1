/*
 * Plain data carrier for an account request: username and password, plus the client's platform,
 * app name and version.
 */
namespace rentaLix.Model
{
    public class AccountModelReq
    {
        public int? CreatedBy { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Platform { get; set; }
        public AppNames AppName { get; set; }
        public string CurrentVersion { get; set; }
    }
}
