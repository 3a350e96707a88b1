/*
 * Data for a signed-in user: id, user name, full name, contact number, role id and access token.
 * It also holds an optional Lat and Lang and optional flags about password state, sign-up and
 * notification testing.
 */
namespace rentaLix.Model
{
    public class clsAccessToken
    {
        public int User_Idx { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string ContactNo { get; set; }
        public int Roleid { get; set; }
        public string access_token { get; set; }
        public bool Approvedswarmcollector { get; set; }
        public decimal? Lat { get; set; }
        public decimal? Lang { get; set; }
        public bool? CanTestNotification { get; set; }
        public bool? IsPasswordChanged { get; set; }
        public bool? IsCommonPassword { get; set; }
        public bool? IsSignUpCompleted { get; set; }
    }
}
