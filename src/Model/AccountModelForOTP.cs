/*
 * Carries a user name, a one-time password, a client IP and a Secure flag, with an optional
 * creator id.
 */
namespace rentaLix.Model
{
    public class AccountModelForOTP
    {
        public int? CreatedBy { get; set; }
        public string? UserName { get; set; }
        public string? Otp { get; set; }
        public string? ClientIp { get; set; }
        public bool Secure { get; set; }
    }
}
