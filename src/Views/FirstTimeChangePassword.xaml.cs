/*
 * Hosts the first-time password change page. The constructor only builds the XAML layout.
 */
#region Using directives

#endregion

namespace rentaLix.Views
{
    public partial class FirstTimeChangePassword : ContentPage
    {
        public FirstTimeChangePassword()
        {
            InitializeComponent();
        }
    }
}
