/*
 * Shows the hives of one apiary. Initialize takes the ApriesModel passed as "obj", which is how
 * ApiaryMapPageViewModel's TapCommand sends it. It then sets the title and loads the hives with
 * getHiveList. ViewToDoCommand lets the user clear a hive's re-inspection to-do after a
 * confirmation. It then reloads the hive list so the page reflects what the server now returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json;
using Mopups.Services;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using fentaTo.AppResource;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;

namespace rentaLix.ViewModels
{
    public class ApiaryDetailsPageViewModel : ViewModelBase
    {
        List<HivesQrCodeModel> _HiveList = new List<HivesQrCodeModel>();
        public List<HivesQrCodeModel> HiveList
        {
            get { return _HiveList; }
            set { SetProperty(ref _HiveList, value); }
        }
        public ApriesModel apriesModel { get; private set; }
        public FilterData filterData { get; private set; }
        public List<HivesQrCodeModel> HiveList_Temp;
        ObservableCollection<DotoListModel> toDoitem = new ObservableCollection<DotoListModel>();
        public ObservableCollection<DotoListModel> ToDoItemList
        {
            get
            {
                return toDoitem;
            }
            set { SetProperty(ref toDoitem, value); }
        }
        public string ApiaryName { get; set; }



        public ApiaryDetailsPageViewModel(INavigationService navigationService) : base(navigationService)
        {


        }
        public async override void Initialize(INavigationParameters parameters)
        {
            // With no parameters apriesModel stays null and nothing is loaded; getHiveList needs
            // it to be set, since it reads ApiaryID from it.
            if (parameters.Count != 0)
            {
                apriesModel = parameters["obj"] as ApriesModel;
                Title = apriesModel.ApiaryName;

                ApiaryName = apriesModel.ApiaryName;
                await getHiveList();

            }
        }
        async Task getHiveList()
        {
            try
            {
                // Each load builds a fresh filter: the first page (PageNo 0) of up to 50 records
                // for this apiary, with WithZeroColony off.
                HiveList_Temp = new List<HivesQrCodeModel>();
                filterData = new FilterData();
                filterData.UserID = CommanDetails.UserID;
                filterData.ApiaryID = apriesModel.ApiaryID;
                filterData.WithZeroColony = false;
                filterData.PageNo = 0;
                filterData.RecordPerPage = 50;
                // CreatedBy comes from the stored "UserID" preference, falling back to 0 when none
                // is stored, while UserID comes from CommanDetails.
                filterData.CreatedBy = Preferences.Get("UserID", 0);
                IsBusy = true;
                // If the call throws, the catch leaves IsBusy set to true. A failed call keeps the
                // list as it was and shows its message.
                var result = await ApiCall.FetchUsersColnies(filterData);
                IsBusy = false;
                if (result.IsSuccess)
                    HiveList = result.Data;
                else
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage));

            }
            catch (Exception ex)
            {
            }
        }


        #region COMMAND
        public DelegateCommand<HivesQrCodeModel> ViewToDoCommand
        {
            get
            {
                return new DelegateCommand<HivesQrCodeModel>(async (hive) =>
                {
                    // A tap on a hive that has no re-inspection due date does nothing.
                    if (hive.strReInspectionDueDate == null)
                        return;
                    // The delete and reload run inside the confirm callback and are keyed by the
                    // tapped hive's HiveID.
                    await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.ToDo, hive.Description, async () =>
                        {
                            IsBusy = true;
                            WebServiceResult<bool> res = await ApiCall.DeleteToDoReInspectionApi(hive.HiveID);
                            IsBusy = false;
                            if (res.IsSuccess)
                            {
                                // The list is reloaded before the toast, so the success toast
                                // appears only after the refreshed hives have been fetched.
                                await getHiveList();
                                var cts = new CancellationTokenSource();


                                await Toast.Make(AppResources.ToDoHasBeedCleared, ToastDuration.Short).Show(cts.Token);
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, res.ErrorMessage));
                            }
                        }, AppResources.CloseToDo, AppResources.GoBack));
                });
            }
        }
        #endregion
    }
}
