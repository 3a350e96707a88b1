/*
 * Shows one mail message passed in from the message list and runs the actions available on it:
 * mark as read, delete, open its image, and open its map location or treatment details. Initialize
 * copies the "Sender" SentMailModel into bindable properties, and the commands then work from
 * those properties or from the stored model. Reading and deleting go through a WebServiceManager
 * owned by this view model, and a nonzero ErrorCode is reported in an alert popup. A successful
 * delete navigates back to the message list with a Type parameter that makes it reopen the same
 * folder.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Storage;
using Mopups.Pages;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using System;
using fentaTo.AppResource;
using fentaTo.ServiceConfiguration;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using fentaTo.Views;
using rentaLix.GlobalPopUpAndLoading;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels
{
    public class MessageDetailViewModel : ViewModelBase
    {
        /// <summary>
        /// Created in the constructor and used by ReadCommand and DeleteCommand.
        /// </summary>
        readonly WebServiceManager webServiceManager;
        private readonly INavigationService _navigationService;
        private bool _IsVisible;
        private bool _IsRead;
        private string _Title;
        private string _Body;
        private string _To;
        private string _strSendDate;
        private int _MailID;
        private bool _IsInbox;
        private string _FullName;
        private string _SendOrReceive;
        private string _ImageUrl;
        private bool _IsImageUrl;
        /// <summary>
        /// Kept from Initialize because LocationCommand and DetailsCommand need PrimaryID and
        /// PesticideName, which have no properties of their own.
        /// </summary>
        private SentMailModel model;
        public MessageDetailViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            webServiceManager = new WebServiceManager();
            _navigationService = navigationService;
        }
        public bool IsVisible
        {
            get { return _IsVisible; }
            set { SetProperty(ref _IsVisible, value); }
        }
        /// <summary>
        /// Holds the opposite of the message's own read flag, so it is true while the message is
        /// unread; ReadCommand sets it to false after a successful call.
        /// </summary>
        public bool IsRead
        {
            get { return _IsRead; }
            set { SetProperty(ref _IsRead, value); }
        }
        public string TitleX
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }
        public string Body
        {
            get { return _Body; }
            set { SetProperty(ref _Body, value); }
        }
        public string To
        {
            get { return _To; }
            set { SetProperty(ref _To, value); }
        }
        public string strSendDate
        {
            get { return _strSendDate; }
            set { SetProperty(ref _strSendDate, value); }
        }
        public int MailID
        {
            get { return _MailID; }
            set { SetProperty(ref _MailID, value); }
        }
        public bool IsInbox
        {
            get { return _IsInbox; }
            set { SetProperty(ref _IsInbox, value); }
        }
        public string FullName
        {
            get { return _FullName; }
            set { SetProperty(ref _FullName, value); }
        }
        public string SendOrReceive
        {
            get { return _SendOrReceive; }
            set { SetProperty(ref _SendOrReceive, value); }
        }
        public string ImageUrl
        {
            get { return _ImageUrl; }
            set { SetProperty(ref _ImageUrl, value); }
        }
        public bool IsImageUrl
        {
            get { return _IsImageUrl; }
            set { SetProperty(ref _IsImageUrl, value); }
        }

        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                model = new SentMailModel();
                // The "Sender" value must be a SentMailModel; a value of another type makes the
                // as-cast yield null, and the next line then throws.
                model = parameters["Sender"] as SentMailModel;
                TitleX = model.Title;
                Body = model.Body;
                // Inbox messages get the "from" label with the sender and sent messages the "to"
                // label with the recipient, chosen by the IsInbox flag that
                // MessagePageViewModel.ItemTapCommand sets.
                To = model.IsInbox ? AppResource.AppResources.Fromm : AppResource.AppResources.Too;
                SendOrReceive = model.IsInbox ? model.DisplaySendBy : model.DisplaySendTo;
                strSendDate = model.strSendDate;
                MailID = model.MailID;
                IsRead = !model.IsRead;
                IsInbox = model.IsInbox;
                FullName = model.FullName;
                ImageUrl = model.ImageUrl;
                // Null and empty both count as no image, which keeps ImageViewCommand from
                // building a Uri.
                if (ImageUrl == null || ImageUrl == "")
                {
                    IsImageUrl = false;
                }
                else
                {
                    IsImageUrl = true;
                }

                IsVisible = model.IsVisible;
            }
        }

        /// <summary>
        /// Each read of this property builds a new command, and its enabled state follows the
        /// shared CanExecute flag.
        /// </summary>
        public DelegateCommand ReadCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        // CanExecute is lowered for the length of the request and restored in
                        // finally, whether the call succeeds, fails or throws.
                        CanExecute = false;
                        IsBusy = true;
                        var result = await webServiceManager.ReadMessage(MailID.ToString());
                        IsBusy = false;
                        // A nonzero ErrorCode is shown as an alert and leaves IsRead unchanged.
                        if (result.ErrorCode != 0)
                        {
                            await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResource.AppResources.Alert, result.ErrorMessage));
                            return;
                        }
                        IsRead = false;
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    finally
                    {
                        CanExecute = true;
                    }
                }, () => { return CanExecute; });
            }
        }

        public DelegateCommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        CanExecute = false;
                        // Only the popup's callback deletes anything; the finally below restores
                        // CanExecute as soon as the popup is pushed, not after the user answers.
                        await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.NewConfirmPopup(AppResource.AppResources.Confirmation, AppResource.AppResources.wanttodelete, async () =>
                        {
                            IsBusy = true;
                            LoadingText = AppResource.AppResources.DeletingMessages;
                            // The server key is a folder prefix joined to the id: inbox message 57
                            // gives "157", and sent message 57 gives "257".
                            var type = IsInbox ? "1" : "2";
                            var result = await webServiceManager.DeleteMessage(type + MailID.ToString());
                            IsBusy = false;
                            if (result.ErrorCode != 0)
                            {
                                await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResource.AppResources.Alert, result.ErrorMessage));
                                return;
                            }
                            // nameof yields the key "Type"; MessagePageViewModel.Initialize opens
                            // the sent folder only when that value equals Outboxx, so passing
                            // Inbox reloads the inbox.
                            if (IsInbox)
                                await _navigationService.NavigateAsync("/DashBoardPage/NavigationPage/MessagePage",
                                                                    (nameof(AppResource.AppResources.Type), AppResource.AppResources.Inbox));
                            else
                                await _navigationService.NavigateAsync("/DashBoardPage/NavigationPage/MessagePage",
                                                                   (nameof(AppResource.AppResources.Type), AppResource.AppResources.Outboxx));
                            return;
                        }, "Yes", "No"));
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    finally
                    {
                        CanExecute = true;
                    }
                }, () => { return CanExecute; });
            }
        }

        public DelegateCommand ImageViewCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    try
                    {
                        // The navigation below is not awaited, so CanExecute comes back at once
                        // rather than after the image page opens.
                        CanExecute = false;
                        if (IsImageUrl)
                        {
                            // The image is cached for one day; a malformed ImageUrl makes the Uri
                            // constructor throw, and the catch swallows that.
                            var imageSource = new UriImageSource
                            {
                                Uri = new Uri(ImageUrl),
                                CachingEnabled = true,
                                CacheValidity = new System.TimeSpan(1, 0, 0, 0)
                            };
                            NavigationParameters parameters = new NavigationParameters();
                            parameters.Add("Image", imageSource);
                            parameters.Add("Title", AppResource.AppResources.Image);
                            _navigationService.NavigateAsync("ImagePage", parameters);
                        }
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    finally
                    {
                        CanExecute = true;
                    }
                }, () => { return CanExecute; });
            }
        }
        /// <summary>
        /// This command has no can-execute predicate, so it stays enabled while CanExecute is
        /// false.
        /// </summary>
        public DelegateCommand LocationCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    IsBusy = true;
                    // MapPageViewModel.Initialize reads this key with an as int? cast into its
                    // Treatment field when no activity model is passed.
                    await NavigationPage.NavigateAsync("MapPage",
                        ("TreatmentID", model.PrimaryID));
                    IsBusy = false;
                    return;
                });
            }
        }

        public DelegateCommand DetailsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    IsBusy = true;
                    NavigationParameters parameters = new NavigationParameters();
                    // Uses the same keys as MapPageViewModel.TrafficLightPage, with the id sent as
                    // a string and IsMap false instead of true.
                    parameters.Add("TreatmentId", model.PrimaryID.ToString());
                    parameters.Add("Title", model.PesticideName);
                    parameters.Add("IsMap", false);
                    await NavigationPage.NavigateAsync("TrafficLightPage", parameters);
                    IsBusy = false;
                    return;
                });
            }
        }
    }
}
