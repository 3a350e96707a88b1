/*
 * Drives the apiary map page. GetMapPoints fetches the map pins and passes them to the page
 * through WeakReferenceMessenger, and GetApries fills ApriesList in the background. A tap on a pin
 * is matched to an apiary by name and handled by TapCommand, which either offers to delete an
 * apiary with no hives or opens its details. CreateApiaryCommand gets the device location, looks
 * up its what3words text and asks for a name. It then saves the apiary on the server, or, when
 * offline on Android, in the local database with an index entry. The fields lat, lng and w3wData
 * are filled before the name popup and read again in its callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.Messaging;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using fentaTo.AppResource;
using fentaTo.ViewModels;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class ApiaryMapPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by the offline Android save in CreateApiaryCommand.
        /// </summary>
        private readonly LocalEnvironmentalHelper localEnvironmentalHelper;
        bool _IsList;
        ObservableCollection<ApriesModel> _ApriesList = new ObservableCollection<ApriesModel>();
        public ObservableCollection<ApriesModel> ApriesList
        {
            get { return _ApriesList; }
            set { SetProperty(ref _ApriesList, value); }
        }

        public bool IsApriesListVisible
        {
            get { return _IsList; }
            set { SetProperty(ref _IsList, value); }
        }
        /// <summary>
        /// A single source shared by every toast this view model shows; nothing here ever cancels
        /// it.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Set from the device location in CreateApiaryCommand and read later by getw3wdata and by
        /// the name popup's callback.
        /// </summary>
        public decimal? lat;
        public decimal? lng;
        public string w3wData;
        public ApiaryMapPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
            cancellationTokenSource = new CancellationTokenSource();
        }
        /// <summary>
        /// Returns null when offline, when the server reports failure (after an alert) or when the
        /// call throws. The callers in this view model ignore the returned list and rely on the
        /// message sent to the page.
        /// </summary>
        public async Task<List<MapPointModel>> GetMapPoints()
        {
            try
            {
                // Offline, the method returns null with no message and without touching IsBusy.
                if (Constants.Internet)
                {
                    IsBusy = true;
                    var res = await ApiCall.GetMapPin();
                    IsBusy = false;
                    if (res.IsSuccess)
                    {
                        WeakReferenceMessenger.Default.Send(new ApiaryMapWeakRef(res.Data));//Map reference back to mainpage view
                        return res.Data;

                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage));
                        return null;

                    }

                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
                return null;

            }

        }
        /// <summary>
        /// Leaves w3wData unchanged when the lookup fails and sets it to an empty string when there
        /// is no location or connection. It clears IsBusy on every path, including the busy state
        /// raised by CreateApiaryCommand.
        /// </summary>
        async Task getw3wdata()
        {
            try
            {
                // A coordinate of exactly 0 on either axis is treated as no location, so no lookup
                // is made.
                if (lat != 0 && lng != 0 && Constants.Internet)
                {

                    var res = await ApiCall.GetWhat3WordApi(lat.Value, lng.Value);
                    IsBusy = false;
                    if (res.IsSuccess)
                    {
                        w3wData = res.Data;


                    }
                    else
                    {
                        IsBusy = false;
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.NotFound));

                    }
                }
                else
                {
                    w3wData = "";
                    IsBusy = false;
                }

            }
            catch (Exception ex)

            {
                IsBusy = false;

            }
        }

        /// <summary>
        /// The work runs on a thread-pool task and the method returns at once, so ApriesList and
        /// IsApriesListVisible change some time after the caller has moved on.
        /// </summary>
        public void GetApries()
        {
            Task.Run(async () =>
            {
                if (Constants.Internet)
                {
                    var res = await ApiCall.GetApries();
                    // A failed fetch leaves the list and its visibility unchanged, and an empty
                    // result hides the list.
                    if (res.IsSuccess)
                    {
                        ApriesList = res.Data;
                        IsApriesListVisible = (ApriesList.Count == 0) ? false : true;
                    }
                   

                }
                else
                {
                    IsApriesListVisible = false;
                }
            });
        }
       

        #region COMMAND
        public DelegateCommand<ApriesModel> TapCommand
        {
            get
            {
                return new DelegateCommand<ApriesModel>(async (apiary) =>
                {
                    // Only an apiary with no hives is offered for deletion. Any other tap opens
                    // ApiaryDetailsPage, whose view model reads the apiary from the "obj"
                    // parameter.
                    if (apiary.TotalHives == 0)
                    {
                        await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.Confirmation, AppResources.wanttodelete, async () =>
                        {
                            IsBusy = true;
                            var res = await ApiCall.DeleteApiary(apiary.ApiaryID);
                            IsBusy = false;
                            // Success is judged by ErrorCode 0 rather than IsSuccess; afterwards
                            // both the pins and the list are fetched again from the server.
                            if (res.ErrorCode == 0)
                            {
                                await GetMapPoints();
                                GetApries();
                                await Toast.Make("Deleted successfully").Show(cancellationTokenSource.Token);
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage));
                            }
                        }, "Yes", "No"));

                    }
                    else
                    {
                        IsBusy = true;
                        await NavigationPage.NavigateAsync("ApiaryDetailsPage", ("obj", apiary));
                        IsBusy = false;
                    }

                });
            }
        }

        public DelegateCommand<string> MapTapCommand
        {
            get
            {
                return new DelegateCommand<string>((x) =>
                {

                    // Matches the pin label to an apiary by its trimmed name. With no match (the
                    // list has not loaded yet), the tap does nothing.
                    var apiary = ApriesList.Where(a => a.ApiaryName.Trim() == x.Trim()).FirstOrDefault();
                    if (apiary != null)
                        TapCommand.Execute(apiary);
                });
            }
        }
        public DelegateCommand CreateApiaryCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // A tap while IsBusy is set, whether from an earlier run or any other busy
                    // operation, is ignored.
                    if (IsBusy)
                        return;
                    // Offline creation is refused up front only on iOS; on other platforms the
                    // flow goes on, and the callback below decides what to do without a
                    // connection.
                    if (Device.RuntimePlatform == "iOS" && !Constants.Internet)
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.InternetMessage));
                        return;
                    }
                    IsBusy = true;
                    var location = await CommanHelper.GetLocationService();
                    // When no location is returned, the command clears IsBusy and stops without a
                    // message.
                    if (location == null)
                    {
                        IsBusy = false;
                        return;
                    }
                    lat = location.Item1;
                    lng = location.Item2;
                    await getw3wdata();
                    /// Popup For Set Location
                    await MopupService.Instance.PushAsync(new CreateApiaryPopup(w3wData,async (val) =>
                    {
                        // Connectivity is checked again when the name comes back, because it can
                        // change while the popup is open.
                        if (Constants.Internet)
                        {
                            string ApiaryName = val.ToString();
                            BeeKeeperModel aries = new BeeKeeperModel();
                            aries.ApiaryName = ApiaryName;
                            aries.CreatedBy = CommanDetails.UserID;
                            aries.ModifyBy = CommanDetails.UserID;
                            aries.lat = lat;
                            aries.lng = lng;
                            IsBusy = true;
                            LoadingText = AppResources.Pleasewait;
                            var res = await ApiCall.AddOrUpdateApiary(aries);
                            IsBusy = false;
                            // As in TapCommand, ErrorCode 0 means success, and the pins and list
                            // are refreshed before the toast is shown.
                            if (res.ErrorCode == 0)
                            {
                                await GetMapPoints();
                                GetApries();

                              await Toast.Make(AppResources.NewApiaryCreatedSuccessfully, ToastDuration.Short).Show(cancellationTokenSource.Token);

                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, res.ErrorMessage));
                            }

                        }
                        else
                        {
                            // Offline on any platform other than Android, the entered name is
                            // dropped and nothing is saved or shown.
                            if (Device.RuntimePlatform == "Android")
                            {
                                string ApiaryName = val.ToString();
                                BeeKeeperModel aries = new BeeKeeperModel();
                                aries.ApiaryName = ApiaryName;
                                aries.CreatedBy = CommanDetails.UserID;
                                aries.ModifyBy = CommanDetails.UserID;
                                aries.lat = lat;
                                aries.lng = lng;
                                // The local record gets its own new UniqueID, and the index entry
                                // below refers to the apiary through that same UniqueID.
                                aries.UniqueID = Guid.NewGuid();
                                IsBusy = true;
                                int res_local = await localEnvironmentalHelper.UpdateOrAddNewApiaryInDB(aries);

                                LocalDBIndexModel localDBIndexModel = new LocalDBIndexModel();
                                localDBIndexModel.IndexID = Guid.NewGuid();
                                localDBIndexModel.Type = "New Apiary";
                                localDBIndexModel.Description = ApiaryName;
                                localDBIndexModel.UniqueID = aries.UniqueID;
                                // The index entry is added only when the local save returned 1, so
                                // no index entry points to an apiary that was not saved.
                                if (res_local == 1)
                                    await localEnvironmentalHelper.AddLocalDBIndex(localDBIndexModel);
                                IsBusy = false;
                                // Any local save result other than 1 is reported as not saved.
                                if (res_local == 1)
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.SavedSuccessfullyLocalDatabase));
                                }
                                else
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.SomethingWentWrongDataIsNotSaved));
                                }
                            }
                        }

                    }));
                    CanExecute = false;

                });
            }
        }
        #endregion
    }
}
