/*
 * Pairs a role id with an access code string; it is plain data with no behavior.
 */
namespace rentaLix.Model
{
    public class AccessCodeModel
    {        
        public int RoleID { get; set; }
        public string AccessCode { get; set; }
    }
}
