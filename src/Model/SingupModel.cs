/*
 * Holds a user's registration and profile data: full, first and last names, date of birth as both
 * DateTime and string, and contact and address fields. It also carries country, role, app name and
 * sign-up method. Most ids are nullable ints, but RoleID is not. Mobile1 is virtual, so a derived
 * class can override it.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class SingupModel
    {

        public int? CreatedBy { get; set; }
        public string FullName { get; set; }
        public string FName { get; set; }
        public string LName { get; set; }


        public DateTime? DOB { get; set; }
        public string strDOB { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public int? OccupationID { get; set; }
        public string PostCode { get; set; }
        public int? CountryId { get; set; }
        public int? User_Idx { get; set; }
        public int? UserID { get; set; }
        public string ZipCode { get; set; }
        public string CountryName { get; set; }
        public int RoleID { get; set; }
        public AppNames? AppName { get; set; }
        public string AccessCode { get; set; }
        public byte? SignUpMethod { get; set; }
        public string Sex { get; set; }
        public virtual string Mobile1 { get; set; }
        public string AddressLine1 { get; set; }

    }
}
