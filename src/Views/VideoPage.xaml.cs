/*
 * Page code-behind that only loads its XAML-defined layout.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using fentaTo.AppResource;

namespace rentaLix.Views;

public partial class VideoPage : ContentPage
{
	public VideoPage()
	{
		InitializeComponent();
	}
}
