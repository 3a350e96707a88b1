/*
 * Shows data held on the device and reflects whether a video upload is in progress. Initialize
 * first awaits the inherited ApicallMethod and then subscribes to MyVideoUpload messages, which
 * update IsVideoUploading.
 */
using CommunityToolkit.Mvvm.Messaging;
using fentaTo.AppResource;
using fentaTo.ViewModels;
using System;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Prism.Navigation;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.LocalDataHelper;

namespace rentaLix.ViewModels
{
    public class LocalDataPageViewModel : PeltaviaHiveActionClass
    {
        private readonly LocalEnvironmentalHelper localEnvironmentalHelper;
        public LocalDataPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
        }


        /// <summary>
        /// Changed only by MyVideoUpload messages and raises change notification through
        /// SetProperty.
        /// </summary>
        bool _isVideoUploading;
        public bool IsVideoUploading
        {
            get { return _isVideoUploading; }
            set { SetProperty(ref _isVideoUploading, value); }
        }

        /// <summary>
        /// Initialize is async void, so navigation does not wait for it. The message registration
        /// runs only after ApicallMethod finishes, so earlier messages are not seen.
        /// </summary>
        public async override void Initialize(INavigationParameters parameters)
        {
            await ApicallMethod();

            // The messenger holds this recipient weakly.
            WeakReferenceMessenger.Default.Register<MyVideoUpload>(this, async (recipient, message) =>
            {
                // Handle the event
                IsVideoUploading = message.IsVideoUploading;
            });
        }
    }
}
