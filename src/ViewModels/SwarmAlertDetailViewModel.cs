/*
 * Shows one swarm alert and lets the user collect it. Initialize takes the MessageModel passed as
 * "obj" and derives IsAdopt and IsContact from its IsCollected flag. GetData must run after
 * Initialize, because it reads MessageModel.SwarmID. It fetches the details, builds the image URLs
 * and fills the bound name, number, note and flag properties. The commands read the loaded
 * AlertDetail to open an image, dial the telephone or open the map. SaveCommand asks for
 * confirmation, calls NotifyCollectSwarm and, on success, moves to the swarm page and shows a
 * thank-you toast.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using Color = Microsoft.Maui.Graphics.Color;
using Location = Microsoft.Maui.Devices.Sensors.Location;

namespace rentaLix.ViewModels
{
    public class SwarmAlertDetailViewModel : ViewModelBase
    {
        #region Variables;

        /// <summary>
        /// Holds the URLs built in GetData. It is left unchanged when the loaded alert has no
        /// images.
        /// </summary>
        public List<string> _CollectionImageList;
        private MessageModel _MessageModel;
        private SwarmAlertDetailModel _AlertDetail;
        private bool _IsImageAvilable;
        private bool _IsNote;
        private bool _IsAdopt;
        private bool _IsContact;
        private string _Name;
        private string _Number;
        private string _Note;
        private string _ImageUrl;
        #endregion

        #region Porperty

        public List<string> CollectionImageList
        {
            get => _CollectionImageList;

            set => SetProperty(ref _CollectionImageList, value);
        }
        public MessageModel MessageModel
        {
            get => _MessageModel;

            set => SetProperty(ref _MessageModel, value);
        }
        public SwarmAlertDetailModel AlertDetail
        {
            get => _AlertDetail;

            set => SetProperty(ref _AlertDetail, value);
        }
        public bool IsImageAvilable
        {
            get => _IsImageAvilable;

            set => SetProperty(ref _IsImageAvilable, value);
        }
        public bool IsNote
        {
            get => _IsNote;

            set => SetProperty(ref _IsNote, value);
        }
        public bool IsAdopt
        {
            get => _IsAdopt;

            set => SetProperty(ref _IsAdopt, value);
        }
        public bool IsContact
        {
            get => _IsContact;

            set => SetProperty(ref _IsContact, value);
        }
        public string Name
        {
            get => _Name;

            set => SetProperty(ref _Name, value);
        }
        public string Number
        {
            get => _Number;

            set => SetProperty(ref _Number, value);
        }
        public string Note
        {
            get => _Note;

            set => SetProperty(ref _Note, value);
        }
        public string ImageUrl
        {
            get => _ImageUrl;

            set => SetProperty(ref _ImageUrl, value);
        }
        #endregion
        public SwarmAlertDetailViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        #region Function
        /// <summary>
        /// IsAdopt and IsContact are always set as opposites of each other. "obj" must be a
        /// MessageModel, since its IsCollected is read without a null check.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                MessageModel = parameters["obj"] as MessageModel;
                IsAdopt = MessageModel.IsCollected;
                IsContact = !MessageModel.IsCollected;
            }
        }

        /// <summary>
        /// IsBusy is cleared straight after the call returns, before the data is applied. A failed
        /// response shows its ErrorMessage, and any exception while applying a successful response
        /// is swallowed.
        /// </summary>
        public async Task GetData()
        {
            IsBusy = true;
            var response = await ApiCall.GetSwarmAlertDetails(MessageModel.SwarmID);
            IsBusy = false;
            if (response.IsSuccess)
            {
                try
                {
                    // A null ImagesList makes the lifted comparison false, so no URLs are built.
                    if (response.Data.ImagesList?.Count > 0)
                    {
                        response.Data.NewImageUrl = new List<string>();
                        for (int i = 0; i < response.Data.ImagesList.Count; i++)
                        {
                            // Each URL is Constants.ImageUrl + "swarmnotipicture_" + the image id
                            // + "&v=" + the current local time. For example, id 7 yields
                            // "…swarmnotipicture_7&v=<now>", so every load produces a different
                            // URL for the same image.
                            response.Data.NewImageUrl.Add(Constants.ImageUrl + "swarmnotipicture_" + response.Data.ImagesList[i].ToString() + "&v=" + DateTime.Now.ToString());
                        }
                        CollectionImageList = response.Data.NewImageUrl;
                    }
                    // AlertDetail is assigned before the fields below read from it. It is also
                    // what CallCommand and LocationCommand depend on.
                    AlertDetail = response.Data;
                    Name = AlertDetail.PName;
                    Number = AlertDetail.PTelephone;
                    Note = AlertDetail.Note;
                    // A missing image list counts as no images.
                    IsImageAvilable = AlertDetail.ImagesList?.Count > 0;
                    IsNote = !string.IsNullOrEmpty(AlertDetail.Note);
                }
                catch (Exception)
                {

                }
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));

            }
        }
        #endregion

        #region Command
        /// <summary>
        /// The parameter is one of the CollectionImageList URLs. It is wrapped as a URI image
        /// source and passed to ImagePage along with a title.
        /// </summary>
        public DelegateCommand<string> ImageCommand
        {
            get
            {
                return new DelegateCommand<string>(async (x) =>
                {
                    var param = new NavigationParameters();
                    param.Add("Image", ImageSource.FromUri(new Uri(x)));
                    param.Add("Title", AppResources.SwarmImage);
                    await NavigationPage.NavigateAsync(nameof(Views.ImagePage), param);
                });
            }
        }
        public DelegateCommand CallCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    try
                    {
                        // Before GetData has loaded anything, the null-conditional chain passes
                        // null to the dialer. Any failure is only written to the console.
                        PhoneDialer.Open(AlertDetail?.PTelephone?.ToString());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                });
            }
        }
        public DelegateCommand LocationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Nothing opens until GetData has set AlertDetail.
                    if (AlertDetail == null)
                        return;
                    // The coordinates are cast to double for the MAUI Location, and the map open
                    // is started without being awaited.
                    Map.OpenAsync(new Location { Latitude = (double)AlertDetail.Latitude, Longitude = (double)AlertDetail.Longitude });
                });
            }
        }
        /// <summary>
        /// Only the callback handed to the confirmation popup calls the API. The "Yes" and "No"
        /// strings are the popup's button labels.
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.SwarmCollection, AppResources.Doyouwanttocollecthisswar, async () =>
                      {
                          IsBusy = true;
                          // The swarm id comes from the MessageModel given to Initialize, not from
                          // AlertDetail, so this call works even if GetData failed.
                          var response = await ApiCall.NotifyCollectSwarm(MessageModel.SwarmID);
                          IsBusy = false;
                          if (response.IsSuccess)
                          {
                              // The absolute path resets navigation to the swarm page first, and
                              // only then is the toast shown.
                              await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/SwarmPage");

                              // This token is never cancelled, so the toast runs for its full
                              // short duration.
                              var cancellationTokenSource = new CancellationTokenSource();
                              await Toast.Make(AppResources.ThankyouforAdoptingthisswarm, ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                          }
                          else
                          {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage));

                          }
                      }, "Yes", "No"));
                });
            }
        }
        #endregion
    }
}
