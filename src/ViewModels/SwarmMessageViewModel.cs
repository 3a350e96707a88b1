/*
 * Shows a paged, growing list of swarm alert messages. The constructor starts LoadMessages without
 * awaiting it. LoadMessages fetches page PageIndex at 20 items per page and appends the results to
 * ItemList. It steps PageIndex and TotalCount back one page when the load fails with an unhandled
 * error code. RefreshCommand resets paging and empties the list before reloading. Tapping a
 * message marks it read, then chooses one of five responses from the user's collector status and
 * the message's collection state. Only one of those responses opens the detail page. DeleteCommand
 * removes a row only after the server confirms the deletion.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.ApplicationModel;
using Mopups.Services;
using SQLite;
using rentaLix.GlobalPopUpAndLoading;
using fentaTo.AppResource;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using rentaLix.Views;

namespace rentaLix.ViewModels
{
    public class SwarmMessageViewModel : ViewModelBase
    {

        #region Variables;

        private int _PageIndex;
        /// <summary>
        /// Starts at one page of 20 and moves in steps of 20 alongside PageIndex; a refresh puts it
        /// back to 20.
        /// </summary>
        private int _TotalCount=20;
        private ObservableCollection<MessageModel> _ItemList = new ObservableCollection<MessageModel>();
        private bool _IsRefresh;
        private MessageModel _SelectedItem;
        #endregion

        #region Property
        public int PageIndex
        {
            get => _PageIndex;

            set => SetProperty(ref _PageIndex, value);
        }
        public int TotalCount
        {
            get => _TotalCount;

            set => SetProperty(ref _TotalCount, value);
        }
        public bool IsRefresh
        {
            get => _IsRefresh;

            set => SetProperty(ref _IsRefresh, value);
        }
        public MessageModel SelectedItem
        {
            get => _SelectedItem;

            set => SetProperty(ref _SelectedItem, value);
        }
        
        public ObservableCollection<MessageModel> ItemList
        {
            get => _ItemList;

            set => SetProperty(ref _ItemList, value);
        }

        #endregion

        


        public SwarmMessageViewModel(INavigationService navigationService):base(navigationService)
        {
            // Not awaited, so the constructor returns while the first page is still loading;
            // LoadMessages catches its own exceptions.
            LoadMessages();
        }


        #region Function

        public async Task LoadMessages()
        {
            try
            {
                IsBusy = true;
                LoadingText=AppResources.Pleasewait;
                // The page size is fixed at 20, the same step used for TotalCount.
                var response = await ApiCall.GetSwarmAlertList(PageIndex,20);
                // This clears both the pull-to-refresh spinner and the busy overlay as soon as the
                // response arrives.
                IsRefresh = IsBusy = false;
                if (response.ErrorCode == 0)
                {
                    // Items are appended rather than replacing the list, so pages accumulate until
                    // RefreshCommand clears them.
                    if (response.Data.Count != 0)
                    {
                        foreach (var item in response.Data)
                        {
                            ItemList.Add(item);
                        }
                    }
                        
                    
                }
                else if (response.ErrorCode == 1)
                {
                    // Error code 1 gets its own fixed message instead of the server's text, and
                    // the paging counters are left unchanged.
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.PleaseContactLocalBeeKeepers));
                }
                else
                {
                    // A next page that failed to load is asked for again at the next scroll to the end.
                    if (PageIndex > 0)
                    {
                        PageIndex = PageIndex - 1;
                        TotalCount = TotalCount - 20;
                    }
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, response.ErrorMessage));
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                IsBusy=false;
            }
        }

        #endregion


        #region Command
        /// <summary>
        /// Checks run in a fixed order: a user who is not a collector, then a pending collector,
        /// then a collected message, then a finished collection status, and finally any other
        /// state. The first match wins.
        /// </summary>
        public DelegateCommand<MessageModel> TappedCommand
        {
            get
            {
                return new DelegateCommand<MessageModel>(async (x) =>
                {
                    if (x == null)
                        return;
                    // Only messages flagged IsReadNew are marked read. The server call is queued
                    // on the main thread and not awaited, so the rest of the tap proceeds at once.
                    if (x.IsReadNew)
                    {
                        x.IsRead = true;
                        x.IsReadNew = true;

                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await ApiCall.ReadMessage(x.MailID.ToString());
                        });
                    }
                    if (!CommanDetails.IsSwarmCollector)
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.insuredswarmcollector));

                    }
                    else if (x.CollectorPending)
                    {
                        // Location permission is requested only in the pending and collected
                        // branches. A denial offers a shortcut to the app's settings.
                        var status= await CommanHelper.CheckAndRequestPermissionAsync(new Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse());
                        IsBusy = false;
                        if (status != PermissionStatus.Granted)
                        {
                            await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () =>
                            {
                                AppInfo.ShowSettingsUI();
                            }));
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.startanotherCallout));
                        }


                    }
                    else if (x.IsCollected)
                    {
                        var status = await CommanHelper.CheckAndRequestPermissionAsync(new Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse());
                        IsBusy = false;
                        if (status != PermissionStatus.Granted)
                        {
                            await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.LocationPermission, () =>
                            {
                                AppInfo.ShowSettingsUI();
                            }));
                        }
                        else
                        {
                            // The message is passed as "obj", which
                            // SwarmAlertDetailViewModel.Initialize reads as its MessageModel.
                            await NavigationPage.NavigateAsync(nameof(Views.SwarmAlertDetailsPage), ("obj", x));

                        }

                    }
                    else if (x.CollectionStatus == Convert.ToInt32(CollectorStatus.Successful) || x.CollectionStatus == Convert.ToInt32(CollectorStatus.Unsuccessful))
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.Thisswarmhasalreadybeencollected));
                    }
                    else
                    {
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.Sorrysomeoneelsehasalready));

                    }
                    // The selection is cleared after every branch, including the alerts.
                    SelectedItem = null;
                });

            }
        }
        public DelegateCommand RefreshCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // PageIndex and TotalCount go back to the first page before the list is
                    // emptied and reloaded.
                    PageIndex = 0;
                    TotalCount = 20;
                    ItemList?.Clear();
                    await this.LoadMessages();
                });
            }
        }
        public DelegateCommand<MessageModel> DeleteCommand
        {
            get
            {
                return new DelegateCommand<MessageModel>(async (x) =>
                {
                    try
                    {
                        // The id sent is the text "1" (the inbox) followed by MailID, e.g. MailID 42
                        // gives "142".
                        var result = await ApiCall.DeleteMessage("1" + x.MailID.ToString());
                        // The row is removed only once the server has deleted the message.
                        if (result.ErrorCode != 0)
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage));
                            return;
                        }
                        // The row is found by MailID; when none matches, Remove gets null and the
                        // list stays as it is.
                        ItemList.Remove(ItemList.Where(a => a.MailID == x.MailID).FirstOrDefault());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                });
            }
        }
        
        #endregion
    }
}
