/*
 * Holds no state or behaviour beyond what BindableBase provides.
 */
namespace rentaLix.ViewModels
{
    public class HelpNewViewModel:Prism.Mvvm.BindableBase
    {
        public HelpNewViewModel()
        {

        }
    }
}
