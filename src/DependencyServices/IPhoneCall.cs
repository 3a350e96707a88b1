/*
 * Declares a platform hook that dials a given phone number straight away.
 */
namespace rentaLix.DependencyServices
{
    public interface IPhoneCall
    {
        void MakeQuickCall(string PhoneNumber);
    }
}
