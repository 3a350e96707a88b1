/*
 * Carries device model and serial number, an access code, date of birth as text, email and full
 * name.
 */
namespace rentaLix.Model
{
    public class SignUpModel 
    {
        public string model_no { get; set; }
        public string serial_no { get; set; }
        public string AccessCode { get; set; }
        public string strDOB { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
    }
}
