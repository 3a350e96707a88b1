/*
 * Page that shows one image, copying it from its ImageViewModel binding context into the image
 * view each time the page appears.
 */
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class ImagePage : ContentPage
{
    const double MinScale = 1;
    const double MaxScale = 4;
    double currentScale = 1;
    public ImagePage()
	{
		InitializeComponent();
	}
    protected override void OnAppearing()
    {
        base.OnAppearing();
        ImageViewModel imageViewModel = this.BindingContext as ImageViewModel;
        ImageUrl.Source = imageViewModel.Image;
    }
}
