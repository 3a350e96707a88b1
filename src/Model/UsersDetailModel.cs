/*
 * Holds one user's personal details, address, sign-up state, role and access-code ids, token and
 * image file info as settable values on top of BaseModel.
 */
namespace rentaLix.Model
{
    /// <summary>
    /// PROFILE PAGE MODEL
    /// </summary>
    public class UsersDetailModel : BaseModel
    {
        /// <summary>
        /// Dates are kept as strings here, with no parsing or format check in this class.
        /// </summary>
        public string strDOB { get; set; }
        public string FName { get; set; }
        public string LName { get; set; }
        public string Mobile1 { get; set; }
        public int? CountryId { get; set; }
        public string AddressLine1 { get; set; }
        public string Town { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Token { get; set; }
        public int? UserAccessCodeID { get; set; }
        public int? RoleID { get; set; }
        public byte? SignUpMethod { get; set; }
        /// <summary>
        /// Nullable, so an unknown sign-up state stays null, while IsDefaultConfigSet below is a
        /// plain bool that starts as false.
        /// </summary>
        public bool? IsSignUpCompleted { get; set; }
        public bool IsDefaultConfigSet { get; set; }
        public string strIntDOB { get; set; }
        public string ImageFilePath { get; set; }
        public string ImageFileExtension { get; set; }
        public string strExpiryDate { get; set; }
        public string CountryCodePreFix { get; set; }
        /// <summary>
        /// Declared as public fields rather than properties, unlike the other members.
        /// </summary>
        public int uarmAgentID;
        public string uarmAgentOrganization;
        public string Email { get; set; }
    }
}
