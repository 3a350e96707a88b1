/*
 * Code-behind for the home page that loads its XAML layout when the page is built.
 */
using Microsoft.Extensions.Logging;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class HomePage : ContentPage

{

    public HomePage()
    {
        try
        {
            InitializeComponent();


        }
        catch (Exception e)
        {

        }
       
   }
    
}
