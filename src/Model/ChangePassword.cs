/*
 * Password-reset fields plus the old password, which a change needs.
 */
namespace rentaLix.Model
{
    public class ChangePassword : PasswordResetModel
    {
        public string OldPassword { get; set; }
    }
}
