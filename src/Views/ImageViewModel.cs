/*
 * View model holding an image and a title that come from the navigation parameters when the view
 * model is initialized.
 */
using Microsoft.Maui.Controls;
using Prism.Navigation;
using rentaLix.ViewModels;

namespace rentaLix.Views
{
    public class ImageViewModel : ViewModelBase
    {

        public ImageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        ImageSource _Image;
        public ImageSource Image
        {
            get => _Image;
            set
            {
                SetProperty(ref _Image, value);
            }
        }

        public override void Initialize(INavigationParameters parameters)
        {
            // With an empty parameter set, Image and Title keep their current values; the as-casts
            // set null for a value of another type.
            if (parameters.Count != 0)
            {
                Image = parameters["Image"] as ImageSource;
                Title = parameters["Title"] as string;
            }
        }
    }
}
