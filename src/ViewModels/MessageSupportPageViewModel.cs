/*
 * Backs a page where a user sends a support message. The user picks a subject from a popup, types
 * a description and can attach a photo; these are packed into a SupportMessageModel and posted
 * through WebServiceManager.SupportMessage. SelectSubject fills Subject and the numeric Value,
 * CameraAndShotCommand fills the picture bytes, and SendCommand checks the input, sends it and
 * routes the user on. The IsSubject and IsDes flags are raised when a check fails so the view can
 * show hints. IsInbox, read from the "Type" navigation parameter in Initialize, decides whether a
 * successful send lands on the inbox or the outbox view of MessagePage.
 */
using CommunityToolkit.Maui.Alerts;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using rentaLix.Model;
using rentaLix.ViewModels;
using fentaTo.AppResource;
using System;
using rentaLix.ServiceConfiguration;
using System.Threading;
using rentaLix.Helpers;
using rentaLix.Popup;
using rentaLix.GlobalPopUpAndLoading;
using System.Collections.Generic;

namespace rentaLix.ViewModels
{
    public class MessageSupportPageViewModel : ViewModelBase
    {
        #region Data List

        /// <summary>
        /// Both button colours start at the same gold. After a picture is taken, the button for the
        /// source used turns green and the other goes back to gold, so at most one of them is green
        /// at a time.
        /// </summary>
        Color _BtnAddColor = Color.FromArgb("#d9a340");
        public Color BtnAddColor
        {
            get { return _BtnAddColor; }
            set { SetProperty(ref _BtnAddColor, value); }
        }

        Color _BtnUseColor = Color.FromArgb("#d9a340");
        public Color BtnUseColor
        {
            get { return _BtnUseColor; }
            set { SetProperty(ref _BtnUseColor, value); }
        }

        private readonly WebServiceManager webServiceManager;
        private string date;
        private string _SelectCube = "";
        private string subject = AppResources.SelectSubject;
        private bool _IsSubject;
        private bool _IsCube;
        private bool _IsDes;
        private string _Description;
        private readonly INavigationService _navigationService;
        private bool _IsInbox;
        /// <summary>
        /// Raw image bytes returned by CameraService and sent as BugPicture. It is null until a
        /// picture is taken, and a later capture replaces the earlier one.
        /// </summary>
        private byte[] picture;
        private List<CubeListModel> cubeListModels;
        private CubeListModel cubemodel;
        #endregion

        #region Calling function

        /// <summary>
        /// Only the first character is upper-cased and the rest is kept, so "hello world" becomes
        /// "Hello world". A one-character string is upper-cased whole, an empty string comes back
        /// empty and null stays null.
        /// </summary>
        public string ToTitleCase(string str)
        {
            if (str == null)
            {
                return null;
            }
            if (str.Length > 1)
            {
                return char.ToUpper(str[0]) + str.Substring(1);
            }
            return str.ToUpper();
        }

        /// <summary>
        /// Builds day-month-year plus a 24-hour time from the current clock, with a localized month
        /// name and a day that is not zero-padded. On day 5 of the third month at 14:07 the result
        /// is "5-" + AppResources.March + "-" + year + two spaces + "14:07". The default branch
        /// cannot be reached because DateTime.Month is always 1 to 12.
        /// </summary>
        public string Translate_Date()
        {
            string month = "";
            switch (DateTime.Now.Month)
            {
                case 1: month = AppResources.January; break;
                case 2: month = AppResources.February; break;
                case 3: month = AppResources.March; break;
                case 4: month = AppResources.April; break;
                case 5: month = AppResources.May; break;
                case 6: month = AppResources.June; break;
                case 7: month = AppResources.July; break;
                case 8: month = AppResources.August; break;
                case 9: month = AppResources.September; break;
                case 10: month = AppResources.October; break;
                case 11: month = AppResources.November; break;
                case 12: month = AppResources.December; break;
                default: month = ""; break;
            }

            return DateTime.Now.Day + "-" + month + "-" + DateTime.Now.Year + "  " + DateTime.Now.ToString("HH:mm");
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// The getter rebuilds the text from the clock on every read rather than returning the
        /// stored field, so a bound label shows the time of its latest read.
        /// </summary>
        public string Date
        {
            get => this.Translate_Date();
            set => SetProperty(ref date, value);
        }

        public string SelectCube
        {
            get { return _SelectCube; }
            set => SetProperty(ref _SelectCube, value);
        }

        public string Subject
        {
            get { return subject; }
            set => SetProperty(ref subject, value);
        }

        public bool IsSubject
        {
            get { return _IsSubject; }
            set => SetProperty(ref _IsSubject, value);
        }

        public bool IsCube
        {
            get { return _IsCube; }
            set => SetProperty(ref _IsCube, value);
        }
        public bool IsDes
        {
            get { return _IsDes; }
            set => SetProperty(ref _IsDes, value);
        }

        public bool IsInbox
        {
            get { return _IsInbox; }
            set => SetProperty(ref _IsInbox, value);
        }

        /// <summary>
        /// Reading Description also refreshes IsDes. A non-null text that is empty or only
        /// whitespace sets it, other text clears it, and a null text leaves it unchanged. The
        /// returned value goes through ToTitleCase, so "fix login" reads back as "Fix login" while
        /// the field keeps the typed text.
        /// </summary>
        public string Description
        {
            get
            {
                if (_Description != null)
                {
#pragma warning disable CS8604 // Possible null reference argument.
                    if (string.IsNullOrEmpty(_Description?.Trim()))
                        {
                            IsDes = true;
                        }
                        else
                        {
                            IsDes = false;
                        }
#pragma warning restore CS8604 // Possible null reference argument.
                    }
                    return ToTitleCase(_Description);
                }
            set
            {
                SetProperty(ref _Description, value);
            }
        }
        #endregion


        #region Command Page
        public MessageSupportPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            webServiceManager = new WebServiceManager();
            _navigationService = navigationService;
        }

        /// <summary>
        /// Each read of the property builds a new command. The string parameter picks "send" or
        /// "cancel"; any other value does nothing.
        /// </summary>
        public DelegateCommand<string> SendCommand
        {
            get
            {
                return new DelegateCommand<string>(async (x) =>
                {
                    switch (x)
                    {
                        case "send":
                            // Checks stop at the first failure. A subject still equal to the
                            // AppResources.SelectSubject prompt raises IsSubject; otherwise a
                            // blank description raises IsDes. The Description read here also
                            // updates IsDes through its getter.
                            if (Subject == AppResources.SelectSubject)
                            {
                                IsSubject = true;
                                return;
                            }
                            else if (string.IsNullOrEmpty(Description?.Trim()))
                            {
                                IsDes = true;
                                return;
                            }
                            else
                            {
                                // Subject carries the numeric Value chosen in SelectSubject (4 or
                                // 3), not the displayed text. CreatedBy falls back to 0 when no
                                // "UserID" preference is stored.
                                var msgModel = new SupportMessageModel()
                                {
                                    BugPicture = picture,
                                    Description = this.Description,
                                    Subject = this.Value,
                                    CreatedBy = Preferences.Get("UserID", 0),
                                    SendDate = DateTime.Now,
                                    CubeOrTagID = deviceId,
                                    AppID = AppNames.BeeWatch,
                                    DeviceType = Device.RuntimePlatform
                                };
                                this.IsBusy = true;
                                this.LoadingText = AppResources.Pleasewait;
                                var result = await this.webServiceManager.SupportMessage(msgModel);
                                IsBusy = false;
                                // An ErrorCode of 0 means success. Any other code shows the
                                // server's ErrorMessage in an alert popup and leaves the page and
                                // its input in place.
                                if (result.ErrorCode == 0)
                                {
                                    // The absolute route rebuilds the stack as dashboard,
                                    // navigation page and message page, with "Type" selecting the
                                    // inbox or outbox view. The thank-you toast appears after that
                                    // navigation.
                                    if (IsInbox)
                                        await _navigationService.NavigateAsync("/DashBoardPage/NavigationPage/MessagePage", (("Type", AppResources.Inbox)));
                                    else
                                        await _navigationService.NavigateAsync("/DashBoardPage/NavigationPage/MessagePage", (("Type", AppResources.Outboxx)));
                                    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                                    await Toast.Make(AppResources.ThankYouRespond, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);


                                }
                                else
                                {
                                    
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                                }
                                return;
                            }
                        case "cancel":
                            await _navigationService.GoBackAsync();
                            break;
                        default:
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Sent as CubeOrTagID in the message; it is 0 until assigned.
        /// </summary>
        public int deviceId { get; set; }

        /// <summary>
        /// Numeric subject code parsed in SelectSubject and sent as the message's Subject; it is 0
        /// until a subject is chosen.
        /// </summary>
        public byte Value { get; set; }
        /// <summary>
        /// Only the "subject" parameter opens the popup. Choosing an item copies its text into
        /// Subject, parses its Value into a byte (Issue gives 4, Feedback gives 3) and clears
        /// IsSubject. byte.Parse throws on text outside 0 to 255, so item values must stay small
        /// whole numbers.
        /// </summary>
        public DelegateCommand<string> SelectSubject
        {
            get
            {
                return new DelegateCommand<string>(async (z) =>
                {
                    if (z == "subject")
                    {
                        List<ItemModel> subjects = new List<ItemModel>()
                        {
                            new ItemModel(){ Text = AppResources.Issue, Value = "4"},
                            new ItemModel(){ Text = AppResources.Feedback, Value = "3"},

                        };
                        await MopupService.Instance.PushAsync(new TreatmentListPopup(subjects, (x) =>
                        {
                            var item = x as ItemModel;
                            Subject = item.Text;
                            Value = byte.Parse(item.Value);
                            IsSubject = false;
                            return;
                        }));
                    }
                });
            }
        }

        /// <summary>
        /// "camera" first requests camera permission and then calls CameraService(false); "shot"
        /// calls CameraService(true) without that step. A null result keeps the previous picture
        /// and colours. Any exception is written to the console with no state changed.
        /// </summary>
        public DelegateCommand<string> CameraAndShotCommand
        {
            get
            {
                return new DelegateCommand<string>(async (x) =>
                {

                    try
                    {

                        switch (x)
                        {
                            case "camera":

                                await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
                                var result = await CommanHelper.CameraService(false);
                                if (result != null)
                                {
                                    picture = result.Item1;
                                    BtnAddColor = Colors.Green;
                                    BtnUseColor = Color.FromArgb("#d9a340");
                                }

                                break;
                            case "shot":

                                var response = await CommanHelper.CameraService(true);
                                if (response != null)
                                {
                                    picture = response.Item1;
                                    BtnUseColor = Colors.Green;
                                    BtnAddColor = Color.FromArgb("#d9a340");
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }


                });

            }
        }
        #endregion
        /// <summary>
        /// IsInbox is set only when parameters were passed, and then "Type" must be present and a
        /// bool or the cast throws. With no parameters it stays false, so a successful send goes to
        /// the outbox view.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                IsInbox = (bool)parameters["Type"];
            }
        }
    }

}
