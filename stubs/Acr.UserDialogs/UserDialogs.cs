// Replacement for the Acr.UserDialogs package: the app only initialises it with its activity.
namespace Acr.UserDialogs;

public static class UserDialogs
{
    public static void Init(object activity) { }
}
