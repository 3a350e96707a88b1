/*
 * Lists the user's mail in an inbox or sent view, switches between the two, and opens, deletes or
 * composes messages. MessageTypeCommand is the entry point for a view change: it records the
 * folder in the static _CurrentType and in the "MsgType" preference, resets paging and calls
 * LoadData, which fills MessageList in pages of 12. Initialize runs that command from the
 * navigation Type parameter, which MessageDetailViewModel sets after a delete. Tapping an item
 * tags it with the current folder and passes it to MessageDetailPage as "Sender". Several commands
 * lower the base CanExecute flag while they run.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Mvvm.Messaging;
using Mopups.Services;
using Plugin.Media;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using fentaTo.AppResource;
using fentaTo.ServiceConfiguration;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using rentaLix.Views;
using static System.Net.WebRequestMethods;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels
{
    public class MessagePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so the chosen folder outlives this instance and is shared by every
        /// MessagePageViewModel; it starts at Inbox.
        /// </summary>
        public static string _CurrentType = AppResource.AppResources.Inbox;
        /// <summary>
        /// Points to the most recently constructed instance.
        /// </summary>
        public static MessagePageViewModel Current;
        /// <summary>
        /// MessageTypeCommand fills this with the folder the user can switch to: the inbox view
        /// lists Sent, and the sent view lists Inbox.
        /// </summary>
        private ObservableCollection<string> _Items;
        private readonly INavigationService _navigationService;
        readonly WebServiceManager webServiceManager;
        private int _PageIndex;
        private int _Count;
        private bool _IsDelete;
        private bool _IsExpanded;

        public ObservableCollection<string> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value); }
        }
        /// <summary>
        /// Reading this property also sets IsDelete to true, so every binding or comparison that
        /// reads CurrentType turns IsDelete on; the setter raises change notification for the
        /// static field.
        /// </summary>
        public string CurrentType
        {
            get
            {
                IsDelete = true;
                return _CurrentType;
            }
            set { SetProperty(ref _CurrentType, value); }
        }

        public int PageIndex
        {
            get { return _PageIndex; }
            set { SetProperty(ref _PageIndex, value); }
        }
        public int Count
        {
            get { return _Count; }
            set { SetProperty(ref _Count, value); }
        }
        public bool IsDelete
        {
            get { return _IsDelete; }
            set { SetProperty(ref _IsDelete, value); }
        }
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set { SetProperty(ref _IsExpanded, value); }
        }
        public MessagePageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            Current = this;
            // Matches the initial Inbox view until Initialize runs MessageTypeCommand.
            Items = new ObservableCollection<string>() { AppResource.AppResources.Sent };
            MessageList = new ObservableCollection<SentMailModel>();
            _navigationService = navigationService;
            webServiceManager = new WebServiceManager();
        }
        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.Count != 0)
            {
                // Only a Type equal to Outboxx opens the sent view; any other value falls through
                // to Inbox.
                var isSent = parameters["Type"] as string == AppResource.AppResources.Outboxx;
                if (isSent)
                {
                    // Execute starts the async command without awaiting it, so Initialize returns
                    // before the list has loaded.
                    MessageTypeCommand.Execute(AppResource.AppResources.Sent);
                }
                else
                {
                    MessageTypeCommand.Execute(AppResource.AppResources.Inbox);
                }
            }
            else
            {
                MessageTypeCommand.Execute(AppResource.AppResources.Inbox);
            }
        }
        private ObservableCollection<SentMailModel> _MessageList;
        public ObservableCollection<SentMailModel> MessageList
        {
            get { return _MessageList; }
            set { SetProperty(ref _MessageList, value); }
        }

        public DelegateCommand<SentMailModel> ItemTapCommand
        {
            get
            {
                return new DelegateCommand<SentMailModel>(x =>
                {
                    try
                    {
                        if (x == null) { return; }
                        // Both flags drop together; CanExecute comes back in finally right away
                        // because the navigation below is not awaited.
                        IsExpanded=CanExecute = false;
                        NavigationParameters parameters = new NavigationParameters();
                        // MessageDetailViewModel uses this flag to choose its from/to labels and
                        // its delete prefix.
                        x.IsInbox = CurrentType == AppResource.AppResources.Inbox ? true : false;
                        // The read request is started only for unread inbox items, and its result
                        // or error is not awaited.
                        if (x.IsInbox && !x.IsRead)
                            webServiceManager.ReadMessage(x.MailID.ToString());
                        // "Sender" is the key that MessageDetailViewModel.Initialize reads.
                        parameters.Add("Sender", x);
                        _navigationService.NavigateAsync("MessageDetailPage", parameters);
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
                }, (x) => { return CanExecute; });
            }
        }
        /// Command use to change current view (Inbox,Sent)
        public DelegateCommand<string> MessageTypeCommand
        {
            get
            {
                return new DelegateCommand<string>(async (string x) =>
                {
                    try
                    {
                        IsExpanded=false;
                        // The folder changes even for a value that matches neither branch, in
                        // which case nothing is reloaded.
                        CurrentType = x;
                        if (x == AppResource.AppResources.Inbox)
                        {
                            Preferences.Set("MsgType", AppResource.AppResources.Inbox);
                            Items = new ObservableCollection<string>() { AppResource.AppResources.Sent };
                            // Resetting PageIndex to 0 makes LoadData replace MessageList instead
                            // of appending to it.
                            PageIndex = 0;
                            Count = 9;
                            await LoadData((int)MessageType.INBOX);
                            return;
                        }
                        else if (x == AppResource.AppResources.Sent)
                        {
                            Preferences.Set("MsgType", AppResource.AppResources.Sent);
                            Items = new ObservableCollection<string>() { AppResource.AppResources.Inbox };
                            PageIndex = 0;
                            Count = 9;
                            await LoadData((int)MessageType.SENT);
                            return;
                        }
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }, (x) => { return CanExecute; });
            }
        }
        public DelegateCommand<SentMailModel> DeleteCommand
        {
            get
            {
                // No can-execute predicate is given, so CanExecute does not disable this command.
                return new DelegateCommand<SentMailModel>(async (SentMailModel x) =>
                {
                    try
                    {
                        IsExpanded=CanExecute = false;
                        await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.NewConfirmPopup(AppResource.AppResources.Confirmation, AppResource.AppResources.wanttodelete, async () =>

                        {

                            // The confirmation popup is popped before the request starts.
                            await MopupService.Instance.PopAsync(true);
                            // Uses the same prefix rule as MessageDetailViewModel: inbox id 57 is
                            // sent as "157", and sent id 57 as "257".
                            var type = CurrentType == AppResource.AppResources.Inbox ? "1" : "2";
                            IsBusy = true;
                            LoadingText = AppResource.AppResources.DeletingMessages;
                            var result = await webServiceManager.DeleteMessage(type + x.MailID.ToString());
                            if (result.ErrorCode != 0)
                            {
                                IsBusy = false;
                                await MopupService.Instance.PushAsync(new rentaLix.GlobalPopUpAndLoading.AlertPop_Up(AppResource.AppResources.Alert, result.ErrorMessage));
                                return;
                            }
                            else
                            {
                                // A successful delete removes the item locally instead of
                                // reloading the page.
                                MessageList.Remove(x);
                                IsBusy= false;
                            }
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
                        // Runs once the popup is pushed, before the user answers, so CanExecute
                        // and IsBusy are reset while the confirmation is still open.
                        CanExecute = true;
                        IsBusy= false;
                    }
                });
            }
        }
        /// Call service to load list, 0 for inbox,1 for outbox
        public async Task LoadData(int ListType)
        {
            try
            {
                IsBusy = true;
                LoadingText = AppResource.AppResources.LoadingMessages;
                // A PageIndex above 0 appends to the existing list, which is how later pages are
                // added; a null list is recreated in any case.
                if (PageIndex == 0 || MessageList == null)
                    MessageList = new ObservableCollection<SentMailModel>();
                if (ListType == (int)MessageType.INBOX)
                {
                    // Requests page PageIndex with 12 items; a nonzero ErrorCode leaves the list
                    // as it is and shows no alert.
                    var result = await webServiceManager.GetMessages(UserPrefrence.UserId, PageIndex, 12, (int)MessageType.INBOX);
                    if (result.ErrorCode == 0)
                    {
                        foreach (var item in result.Data)
                        {
                            MessageList.Add(item);
                        }
                    }
                    return;
                }
                else if (ListType == (int)MessageType.SENT)
                {
                    var result = await webServiceManager.GetMessages(UserPrefrence.UserId, PageIndex, 12, (int)MessageType.SENT);
                    if (result.ErrorCode == 0)
                    {
                        foreach (var item in result.Data)
                        {
                            MessageList.Add(item);
                        }
                    }
                    return;
                }
                // Any other list type loads nothing and only resets the list when PageIndex is 0.
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // IsBusy is cleared on every exit, including the early returns and swallowed
                // exceptions.
                IsBusy = false;
            }
        }
        public DelegateCommand CreateMsgCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var parameters = new NavigationParameters();
                    var isInbox = CurrentType == AppResource.AppResources.Inbox ? true : false;
                    // Here "Type" carries a bool, true for the inbox view, not the folder-name
                    // string that this page's Initialize compares.
                    parameters.Add("Type", isInbox);
                    await _navigationService.NavigateAsync("MessageSupportPage", parameters);
                    return;
                });


            }
        }

    }
}
