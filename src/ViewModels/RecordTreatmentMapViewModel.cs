/*
 * Shows the current user's recorded treatments and their map pins. Construction starts a
 * background load of one page of treatments, whose position and size come from PageIndex and
 * TotalCount; the map fetches its pins separately through GetMapPoints. Deleting asks for
 * confirmation and then rebuilds the map page by navigating to it, and AddCommand opens the page
 * for a new treatment.
 */
using System.Collections.ObjectModel;
using Mopups.Services;
using rentaLix.ServiceConfiguration;
using rentaLix.Model;
using rentaLix.Helpers;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.LocalDataHelper;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels;
public class RecordTreatmentMapViewModel : ViewModelBase
{
    public RecordTreatmentMapViewModel(INavigationService navigationService):base(navigationService)
    {
        GetApries();
    }

    #region Get/Set Method

    private bool _IsList;

    private System.Action _RelodList;

    private ObservableCollection<TreatmentModel> _ApriesList = new ObservableCollection<TreatmentModel>();
    public ObservableCollection<TreatmentModel> ApriesList
    {
        get { return _ApriesList; }
        set { SetProperty(ref _ApriesList, value); }
    }

    /// <summary>
    /// Backed by _IsList; set true when a load returns no treatments, and false otherwise.
    /// </summary>
    public bool IsApriesListVisible
    {
        get { return _IsList; }
        set { SetProperty(ref _IsList, value); }
    }

    //================================= USED for Paging ==========================================================

    # region Paging

    int _PageIndex;
    public int PageIndex
    {
        get { return _PageIndex; }
        set { SetProperty(ref _PageIndex, value); }
    }

    /// <summary>
    /// Page size sent as RecordPerPage, 20 by default; PageIndex starts at 0.
    /// </summary>
    private int _TotalCount = 20;
    public int TotalCount
    {
        get { return _TotalCount; }
        set { SetProperty(ref _TotalCount, value); }
    }

    #endregion

    #endregion

    #region Command Method
    /// <summary>
    /// Returns null on failure, after showing the server message, and also on an exception, so
    /// callers must check for null.
    /// </summary>
    public async Task<List<MapPointModel>> GetMapPoints()
    {
        try
        {
            IsBusy = true;
            var response = await ApiCall.GetTreatmentMapPin();
            IsBusy = false;
            if (response.IsSuccess)
            {
                return response.Data;
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, response.ErrorMessage));
                return null;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            return null;
        }
    }
    public void GetApries()
    {
        // This runs on a background task and is not awaited; the bound list is filled on the main
        // thread. A failed result leaves the current list unchanged.
        Task.Run(async () =>
        {
            // CreatedBy limits the results to the current user's treatments.
            WebServiceResult<ObservableCollection<TreatmentModel>> result = await ApiCall.GetAllTreatments(new TreatmentModel() { CreatedBy = CommanDetails.UserID, PageIndex = PageIndex, RecordPerPage = TotalCount});
            if (result.IsSuccess)
            {
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    // A new collection replaces the old one rather than clearing it, so the
                    // binding sees one property change.
                    ApriesList = new ObservableCollection<TreatmentModel>();
                    foreach (var item in result.Data)
                    {
                        ApriesList.Add(item);
                    }
                    IsApriesListVisible = ApriesList.Count == 0 ? true : false;
                });
            }
        });
    }

    /// <summary>
    /// A failed delete does nothing. On success, navigating to the absolute path rebuilds the map
    /// page and its list.
    /// </summary>
    public DelegateCommand<TreatmentModel> DeleteCommand => new DelegateCommand<TreatmentModel>(async (TreatmentModel x) =>
    {
        await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResource.AppResources.Confirmation, AppResource.AppResources.deletethisTreatment, async () =>
        {
            var response = await ApiCall.DeleteTreatment(x.TreatmentID.ToString());
            if (response.IsSuccess)
            {
                await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/RecordTreatmentMap");
            }
        }));
    });

    public DelegateCommand AddCommand => new DelegateCommand(async () =>
    {
        // IsBusy is held for the length of the navigation call.
        IsBusy = true;
        await NavigationPage.NavigateAsync($"AddRecordTreatmentPage");
        IsBusy = false;
    });
    #endregion

}
