/*
 * Loads the XAML layout, and OnAppearing adds nothing to the base behaviour.
 */
using rentaLix.ViewModels;
using rentaLix.Model;

namespace rentaLix.Views;


public partial class MyProfilePage
{



    public MyProfilePage()
    {
        InitializeComponent();


    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        
    }

    
}
