/*
 * Declares platform hooks for location prompts and accuracy, and for reading and toggling push
 * status.
 */
namespace rentaLix.DependencyServices
{
    public interface ILocationPopUp
    {
        void LocationPopup();
        int ChackLocationStatus();
        void ChangeLocationAccuarcy();
        bool CheckPushStatus();
        void ChangePushStatus();
    }
}
