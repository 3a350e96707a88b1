/*
 * Shows a captured hive photo and uploads it for that hive. Initialize takes the photo and the
 * hive record from navigation parameters. RetakeCommand replaces the photo from the camera.
 * SaveCommand posts the image bytes with the hive id, the user id and a new Guid. On success it
 * stores the returned history id on HivesData, resets navigation to HiveTaskPage with that hive
 * and shows a toast; on failure it shows the server's error message.
 */
using System;
using System.Threading;
using Prism.Navigation;
using fentaTo.AppResource;
using static rentaLix.ServiceConfiguration.Constants;
using Microsoft.Maui.Devices.Sensors;
using CommunityToolkit.Maui.Alerts;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ServiceConfiguration;
using rentaLix.Helpers;
using Plugin.Media;
using Plugin.Media.Abstractions;
using rentaLix.Model;
using Mopups.Services;
using Microsoft.Maui.ApplicationModel;
using Location = Microsoft.Maui.Devices.Sensors.Location;
using CommunityToolkit.Maui.Core;
using Prism.Commands;


namespace rentaLix.ViewModels
{
    public class ImagePreviewPageViewModel : ViewModelBase
    {
        public ImagePreviewPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {

        }
        public HivesQrCodeModel HivesData { get; private set; }

        private ImageSource _ImageSource;
        public ImageSource ImageSource { get => _ImageSource; set => SetProperty(ref _ImageSource, value); }
        /// <summary>
        /// Item1 holds the bytes that are uploaded and Item2 holds the preview image; keeping them
        /// together ensures the saved bytes match what is shown.
        /// </summary>
        private Tuple<byte[],ImageSource> Image { get; set; }
        #region Overide Method
        public override void Initialize(INavigationParameters parameters)
        {
            // Both the "Image" and "Hive" keys are expected whenever any parameter is present.
            if (parameters.Count != 0)
            {
                Image = parameters["Image"] as Tuple<byte[], ImageSource>;
                HivesData = parameters["Hive"] as HivesQrCodeModel;
                ImageSource = Image.Item2;
            }
        }
        public async void GetPicture()
        {
            Image = await CommanHelper.CameraService(false);
            ImageSource = Image.Item2;
        }
        public DelegateCommand SaveCommand => new DelegateCommand(async () =>
        {
           
            var picture = new TakePictureModel();
            picture.HiveID = HivesData.HiveID;
            picture.HivePictureData = Image.Item1;
            picture.CreatedBy = CommanDetails.UserID;
            picture.UniqueID = Guid.NewGuid();
             IsBusy = true;
            var response = await ApiCall.PostHiveImageUrl(picture);
            IsBusy = false;
            if (response.IsSuccess)
            {
                HivesData.HivesPictureHistoryID = response.Data.HivesPictureHistoryID;
              
                // The leading "/" makes Prism rebuild the navigation stack from DashBoardPage, so
                // this preview cannot be returned to with back navigation. The updated hive is
                // passed to the task page.
                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HiveTaskPage", ("Hive", HivesData));
   
                var cancellationTokenSource = new CancellationTokenSource();
                // The toast appears only after navigation finishes.
                await Toast.Make(AppResources.Picturehasbeensaved, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));
            }
        });

        public DelegateCommand RetakeCommand => new DelegateCommand(() =>
        {
            // GetPicture is async void, so this command returns before the new photo replaces
            // Image and ImageSource.
            GetPicture();
        
        });
        #endregion
    }
}
