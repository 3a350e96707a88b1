/*
 * Code-behind that only loads the apiary details XAML layout.
 */
namespace rentaLix.Views;

public partial class ApiaryDetailsPage : ContentPage
{


	public ApiaryDetailsPage()
	{
		InitializeComponent();
	}
}
