/*
 * Loads the caller's current swarm collection job and exposes its fields, with visibility flags
 * and image URLs, for binding. It also provides commands that view an image, dial a number, open
 * the map, take a photo, and either close the job or re-notify it. GetData fills obj.
 * LocationCommand, SaveCommand and reNotifyCommandAsync all read obj, so they depend on a
 * successful load first. ImageBytes is written by the camera paths and read by
 * reNotifyCommandAsync. SaveCommand's argument selects the flow: "2" re-notifies, "0" records an
 * unsuccessful collection, and any other value records a successful one.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Plugin.Media;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;
using rentaLix.ViewModels;

namespace rentaLix.ViewModels
{
    public class CollectionResultViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only when the loaded job has images, so a load with no images leaves the
        /// previously assigned list in place.
        /// </summary>
        public List<string> _CollectionImageList;
        bool _IsImageAvilable;
        bool _IsNote;
        string _LandOwnerName;
        string _LandOwnerNumber;
        string _NotiferOwnerName;
        string _NotiferOwnerNumber;
        string _Note;
        string _Description;
        string _AddressWithPostCode;
        bool _IsDescription;
        bool _IsAddressWithPostCode;
        bool _IsOwnerNumber;
        bool _IsNotifierNumber;
        bool _IsType;
        bool _NoData;
        bool _IsCallFromCollectionResult;
        string _ImageUrl;
        string _Type;


        public List<string> CollectionImageList
        {
            get => _CollectionImageList;
            set => SetProperty(ref _CollectionImageList, value);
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

        public string LandOwnerName
        {
            get => _LandOwnerName;
            set => SetProperty(ref _LandOwnerName, value);
        }

        public string LandOwnerNumber
        {
            get => _LandOwnerNumber;
            set => SetProperty(ref _LandOwnerNumber, value);
        }

        public string NotiferOwnerName
        {
            get => _NotiferOwnerName;
            set => SetProperty(ref _NotiferOwnerName, value);
        }

        public string NotiferOwnerNumber
        {
            get => _NotiferOwnerNumber;
            set => SetProperty(ref _NotiferOwnerNumber, value);
        }

        public string Note
        {
            get => _Note;
            set => SetProperty(ref _Note, value);
        }

        public string Description
        {
            get => _Description;
            set => SetProperty(ref _Description, value);
        }

        public string AddressWithPostCode
        {
            get => _AddressWithPostCode;
            set => SetProperty(ref _AddressWithPostCode, value);
        }

        public bool IsDescription
        {
            get => _IsDescription;
            set => SetProperty(ref _IsDescription, value);
        }
        public bool IsAddressWithPostCode
        {
            get => _IsAddressWithPostCode;
            set => SetProperty(ref _IsAddressWithPostCode, value);
        }

        public bool IsOwnerNumber
        {
            get => _IsOwnerNumber;
            set => SetProperty(ref _IsOwnerNumber, value);
        }
        public bool IsNotifierNumber
        {
            get => _IsNotifierNumber;
            set => SetProperty(ref _IsNotifierNumber, value);
        }

        public bool IsType
        {
            get => _IsType;
            set => SetProperty(ref _IsType, value);
        }

        public bool NoData
        {
            get => _NoData;
            set => SetProperty(ref _NoData, value);

        }

        public bool IsCallFromCollectionResult
        {
            get => _IsCallFromCollectionResult;
            set => SetProperty(ref _IsCallFromCollectionResult, value);
        }

        public string ImageUrl
        {
            get => _ImageUrl;
            set => SetProperty(ref _ImageUrl, value);
        }
        public string Type
        {
            get => _Type;
            set => SetProperty(ref _Type, value);
        }

        /// <summary>
        /// Null until GetData succeeds; a failed reload keeps the previous job here.
        /// </summary>
        public SwarmAlertDetailModel obj;
        /// <summary>
        /// Null until a photo is taken; reNotifyCommandAsync sends whatever value it holds at that
        /// moment.
        /// </summary>
        public byte[]? ImageBytes { get; private set; }


        public CollectionResultViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Starts true so the empty state holds until GetData succeeds.
            NoData = true;
        }

        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                // Here the "obj" parameter is a flag converted to bool, not the job model. It only
                // picks which title resource is shown.
                IsCallFromCollectionResult = Convert.ToBoolean(parameters["obj"]);
                Title = IsCallFromCollectionResult ? AppResources.CollectionResult : AppResources.CurrentCollection;
            }
        }

       public async Task GetData()
        {
            IsBusy = true;
            // The busy flag covers only the API call; the property mapping below runs after it is
            // cleared.
            var result = await ApiCall.ConfirmSwarmCollection(CommanDetails.UserID);
            IsBusy = false;
            if (result.IsSuccess)
            {
               
                NoData = false;
                obj = result.Data;
                // Appends the swarm id and the current time after "&v=", so the URL string differs
                // on every load.
                ImageUrl = Constants.ImageUrl + result.Data.SwarmID.ToString()+"&v="+DateTime.Now.ToString();
                
                // Notifier fields depend on SendBy. Any SendBy value other than the three tested
                // here leaves the notifier fields and IsType as a previous load set them.
                if (obj.SendBy == "Open System")
                {
                    NotiferOwnerName = obj.ClientDomainName;
                    if(obj.SwarmType== SwarmType.Bees)
                    {
                       
                        Type = "Bees";
                    }
                    if (obj.SwarmType == SwarmType.Wasps)
                    {

                        Type = "Wasps";
                    }
                    if (obj.SwarmType == SwarmType.Other)
                    {

                        // For example, Other = "Hornets" gives "Other(Hornets)". A SwarmType
                        // matching none of the three checks leaves Type unchanged.
                        Type = "Other(" + obj.Other + ")";
                    }

                    IsType = true;
                }
                else if (obj.SendBy == "Web" || obj.SendBy == "System")
                {
                    NotiferOwnerName = obj.PName;
                    // Set only in this branch; the "Open System" branch does not touch it.
                    IsNotifierNumber =( string.IsNullOrEmpty(obj.PTelephone)? false: true);
                    NotiferOwnerNumber = obj.PTelephone;
                    IsType = false;
                }
                LandOwnerName = obj.ContactOwnerName;
                LandOwnerNumber = obj.OwnerTelephoneNumber;
                AddressWithPostCode = obj.Address + " , " + obj.ZipCode;
                // Strips a leading comma when Address is empty. For example, Address "" and
                // ZipCode "AB1" give " , AB1", then ", AB1" after Trim, then " AB1" after
                // TrimStart.
                AddressWithPostCode = AddressWithPostCode.Trim().TrimStart(',');
                Note = obj.Note;
                Description = obj.Description;
                IsOwnerNumber = (string.IsNullOrEmpty(obj.OwnerTelephoneNumber)?false:true);
                // False only when both Address and ZipCode are null or empty.
                IsAddressWithPostCode = (string.IsNullOrEmpty(obj.Address) && string.IsNullOrEmpty(obj.ZipCode))?false:true;
                IsDescription = (string.IsNullOrEmpty(obj.Description) ? false : true);

                IsImageAvilable = obj.ImagesList.Count > 0 ? true : false;

                if (result.Data.ImagesList.Count>0)
                {
                     // The URL list is built on the result model and that same list instance is
                     // exposed as CollectionImageList.
                     result.Data.NewImageUrl = new List<string>();
                    for (int i = 0; i < result.Data.ImagesList.Count; i++)
                    {
                        // For example, an entry "a.jpg" becomes Constants.ImageUrl +
                        // "swarmnotipicture_a.jpg&v=" plus the current time.
                        result.Data.NewImageUrl.Add(Constants.ImageUrl +"swarmnotipicture_" + result.Data.ImagesList[i]+"&v=" + DateTime.Now.ToString());
                    }
                
                    CollectionImageList = result.Data.NewImageUrl;
                }
                IsNote =(string.IsNullOrEmpty(obj.Note)? false : true);

            }
            else
            {
                // Only the flag changes; fields from an earlier successful load keep their values.
                NoData = true;
            }
        }

        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand. The argument must be
        /// an absolute URI string for the Uri constructor.
        /// </summary>
        public DelegateCommand<string> ImageCommand =>
            new DelegateCommand<string>(async (x) =>
            {
                NavigationParameters ObjNavigationParameters = new NavigationParameters();
                ObjNavigationParameters.Add("Image", ImageSource.FromUri(new Uri(x)));
                ObjNavigationParameters.Add("Title", AppResources.SwarmImage);
                await NavigationPage.NavigateAsync("ImagePage", ObjNavigationParameters);
            });


        public DelegateCommand<string> CallCommand =>
            new DelegateCommand<string>((x) =>
            {
                // The bound string is passed straight to the platform dialer.
                PhoneDialer.Open(x);
            });

        public DelegateCommand LocationCommand =>
            new DelegateCommand(() =>
            {
                // Reads coordinates from obj, so obj must already be loaded. OpenAsync is not
                // awaited, so the command returns before the map opens.
                Map.OpenAsync(new Location
                {
                    Latitude = (double)obj.Latitude,
                    Longitude = (double)obj.Longitude
                });
            });


        public DelegateCommand CameraCommand =>
            new DelegateCommand(async () =>
            {
                // The awaited permission result is not inspected here; CameraService is called
                // next either way.
                await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
                var photo = await CommanHelper.CameraService(false);
                if (photo != null)
                {
                    // Only stores the bytes; nothing is uploaded until reNotifyCommandAsync runs.
                    ImageBytes = photo.Item1;
                }

            });


        public DelegateCommand<string> SaveCommand =>
            new DelegateCommand<string>(async (x) =>
            {
                try
                {
                    // "2" starts the re-notify flow. For the other codes, "0" maps to the
                    // not-collected texts and Unsuccessful status, and any other value maps to
                    // collected and Successful.
                    if (x == "2")
                    {
                        // "Yes" takes a new photo and re-notifies only if one was returned. "No"
                        // re-notifies at once with whatever ImageBytes already holds, which may be
                        // an earlier CameraCommand photo or null.
                        await MopupService.Instance.PushAsync(new ConfirmPopupYesNo(AppResources.Success, $"Do you want to take picture\n\n", async () =>
                        {

                            await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
                            var photo = await CommanHelper.CameraService(false);
                            if (photo != null)
                            {
                                ImageBytes = photo.Item1;

                                await reNotifyCommandAsync();


                            }

                            else
                                IsBusy = false;

                        }, async () =>
                        {
                            await reNotifyCommandAsync();
                        }, AppResources.Yes, AppResources.No));

                        // Returning here runs the finally block, which clears IsBusy as soon as
                        // the popup is pushed, before the user answers.
                        return;
                    }




                    var heading = x == "0" ? AppResources.Swarmnotcollected : AppResources.Swarmcollected;
                    var message = x == "0" ? AppResources.unabletocollect : AppResources.Youhavesuccessfullycollected;
                    // Confirming opens a second popup for the description; the API call runs only
                    // from that popup's callback.
                    await MopupService.Instance.PushAsync(new NewConfirmPopup(heading, message, async () =>
                    {

                        // description model
                        await MopupService.Instance.PushAsync(new DescriptionPopup("Description/Reason", async (text) =>
                        {

                            IsBusy = true;
                            var completeSwarm = new CompleteSwarmModel();
                            completeSwarm.Description = text;
                            completeSwarm.CollectorID = obj.CollectorID;
                            completeSwarm.SwarmID = obj.SwarmID;
                            completeSwarm.CreatedBy = Preferences.Get("UserID", 0);
                            // The user id comes from Preferences key "UserID", defaulting to 0,
                            // whereas GetData uses CommanDetails.UserID.
                            completeSwarm.CollectorStatus = x == "0" ? CollectorStatus.Unsuccessful : CollectorStatus.Successful;

                            WebServiceResult<bool> result = await ApiCall.CompleteSwarmAsync(completeSwarm);
                            IsBusy = false;
                            // Success here is ErrorCode 0; GetData checks IsSuccess instead.
                            if (result.ErrorCode == 0)
                            {
                                // The leading "/" makes Prism reset the navigation stack to this
                                // path. It passes the swarm id and the original code string.
                                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/SwarmPage", new (string, object)[] { ("SwarmID", this.obj.SwarmID), ("x", x) });

                            }

                            else
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage));

                        }), true);




                    }, AppResources.Confirm, AppResources.Cancel));

                }
                catch (Exception ex)
                {
                }
                finally
                {
                    // Runs when this lambda returns, which happens before any popup callback. The
                    // callbacks set and clear IsBusy themselves, and exceptions from the code
                    // above are caught and discarded.
                    IsBusy = false;
                }
            });


        /// <summary>
        /// Sends the swarm id with the current ImageBytes, which may be null, as a re-notification.
        /// Both SaveCommand answers in the "2" flow reach this method.
        /// </summary>
        async Task reNotifyCommandAsync()
        {
            try
            {
                var swarmNotification = new SwarmNotification
                {
                    CaptureImage = ImageBytes,
                    SwarmID = obj.SwarmID
                };
                IsBusy = true;
                WebServiceResult<bool> result = await ApiCall.ReNotifySwarm(swarmNotification);
                IsBusy = false;
                if (result.ErrorCode == 0)
                {
                    // Navigation back happens first, then the toast is shown. The token source is
                    // never cancelled, so the toast runs for its full short duration.
                    await NavigationPage.GoBackAsync();

                    var cancellationTokenSource = new CancellationTokenSource();


                    var toast = Toast.Make($"{AppResources.ReNotifiedSuccessfully}", ToastDuration.Short, 14);
                    await toast.Show(cancellationTokenSource.Token);

                }
                else
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage, async () =>
                    {
                        // On failure, the alert's callback navigates back as well, so both
                        // outcomes return to the previous page.
                        await NavigationPage.GoBackAsync();
                    }), true);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Clears the busy flag even when an exception occurs; the catch above discards the
                // exception silently.
                IsBusy = false;
            }
        }
    }
}
