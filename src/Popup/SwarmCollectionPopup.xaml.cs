/*
 * A full content page that only loads its XAML layout and has no logic of its own.
 */
namespace rentaLix.Popup;

public partial class SwarmCollectionPopup : Microsoft.Maui.Controls.ContentPage
{
    public SwarmCollectionPopup()
	{
		InitializeComponent();
	}
}
