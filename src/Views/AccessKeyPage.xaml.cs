/*
 * Content page whose constructor only loads its XAML-defined controls.
 */
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class AccessKeyPage : ContentPage
{

    public AccessKeyPage()
    {
        InitializeComponent();

    }

}
