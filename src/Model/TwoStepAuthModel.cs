/*
 * Carries two-step verification state for a role: whether a code was sent, a nullable enabled
 * flag, a byte code-sent-on value, and the mobile number and email.
 */
namespace rentaLix.Model
{
    public class TwoStepAuthModel
    {
        public int RoleID { get; set; }
        public bool IsVerificationCodeSent { get; set; }
        public bool? IsTwoStepVerificationEnabled { get; set; }
        public byte CodeSentOn { get; set; }
        public string MobileNo { get; set; }
        public string email { get; set; }
    }
}
