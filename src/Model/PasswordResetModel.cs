/*
 * Carries a user's id and name, a verification code, a new password with its confirmation, and a
 * self-changed flag.
 */
namespace rentaLix.Model
{
    public class PasswordResetModel
    {
        public int User_Idx { get; set; }
        public string UserName { get; set; }
        public string VerificationCode { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
        public bool IsSelfChanged { get; set; }
    }
}
