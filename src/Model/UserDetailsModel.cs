/*
 * Carries one user's account and contact details, such as names, email, phone numbers, address,
 * postcode and country, plus an app name and access code, as settable properties on top of
 * BaseModel.
 */
namespace rentaLix.Model
{
    public class UserDetailsModel : BaseModel
    {
        public string UserName { get; set; }

        public string FName { get; set; }

        public string LName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string PostCode { get; set; }
        public string ZipCode { get; set; }
        public string Sex { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }

        public string CountryCodePreFix { get; set; }
        public string Country { get; set; }

        public string CountryName { get; set; }
        /// <summary>
        /// Nullable, so a missing country stays null instead of becoming 0.
        /// </summary>
        public int? CountryId { get; set; }
        public int User_Idx { get; set; }
        public AppNames? AppName { get; set; }
        public string AccessCode { get; set; }

        public string AddressLine1 { get; set; }
    }
}
