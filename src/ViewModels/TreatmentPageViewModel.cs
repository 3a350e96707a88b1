/*
 * Records a treatment for an apiary or a single hive. Construction starts loading the list of
 * product types, from the API when Constants.Internet is set and from the local database
 * otherwise. Initialize then takes the hive data passed under "obj" and builds the page title and
 * hive label. TreatmentCommand lets the user pick a product, which fills Treatment and ProdectId.
 * SaveCommand checks that a product was picked, asks for confirmation, and then either posts an
 * ApiaryTreatmentModel or stores it locally with an index entry, so Initialize must have run
 * first.
 */
using CommunityToolkit.Maui.Alerts;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class TreatmentPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared by the offline branch of list loading and the offline branch of saving.
        /// </summary>
        LocalEnvironmentalHelper localEnvironmentalHelper;
        /// <summary>
        /// Stays null if the API call fails or the local table is empty, and is passed unchanged to
        /// the selection popup.
        /// </summary>
        public List<ItemModel> ItemList { get; private set; }

        private HivesQrCodeModel _HivesQrCodeModel;
        public HivesQrCodeModel HivesQrCodeModel
        {
            get { return _HivesQrCodeModel; }
            set { SetProperty(ref _HivesQrCodeModel, value); }
        }

        private string _Hive;
        public string Hive
        {
            get { return _Hive; }
            set { SetProperty(ref _Hive, value); }
        }

        private string _Treatment;
        public string Treatment
        {
            get { return _Treatment; }
            set { SetProperty(ref _Treatment, value); }
        }

        /// <summary>
        /// Holds the selected item's Value string. Convert.ToInt32 turns null into 0 and throws
        /// FormatException on non-numeric text.
        /// </summary>
        public string ProdectId { get; private set; }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { SetProperty(ref _Description, value); }
        }

        private bool _AllHive;
        public bool AllHive
        {
            get { return _AllHive; }
            set { SetProperty(ref _AllHive, value); }
        }

        /// <summary>
        /// Set by SaveCommand when no treatment is chosen and cleared once the user picks one.
        /// </summary>
        private bool _IsErrorLbl;
        public bool IsErrorLbl
        {
            get { return _IsErrorLbl; }
            set { SetProperty(ref _IsErrorLbl, value); }
        }

        public TreatmentPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
            // GetTreatmentList is async void, so the constructor returns before the list arrives.
            // TreatmentCommand can therefore open the popup while ItemList is still null.
            GetTreatmentList();
        }

        public async void GetTreatmentList()
        {
            try
            {
                // Picks the data source. Both branches set IsBusy around the await, and the
                // finally block clears it again even if an exception is swallowed.
                if (Constants.Internet)
                {
                    IsBusy = true;
                    var response = await ApiCall.GetProductTypeApi();
                    if (response.IsSuccess)
                    {
                        ItemList = response.Data;
                    }
                    IsBusy = false;
                }
                else
                {
                    IsBusy = true;

                    // On an empty local result ItemList keeps its previous value rather than
                    // becoming an empty list.
                    var response = await localEnvironmentalHelper.GetTreatmentFromLocalDB();
                    if (response.Count > 0)
                    {
                        ItemList = response;
                    }
                    IsBusy = false;

                    return;
                }
            }
            catch (Exception ex) { }
            finally { IsBusy = false; }
        }




        public override void Initialize(INavigationParameters parameters)
        {
            // Any non-empty parameter set is assumed to carry a HivesQrCodeModel under "obj". If
            // that entry is absent or of another type, `as` yields null and the next line throws
            // NullReferenceException.
            if (parameters.Count != 0)
            {
                HivesQrCodeModel = parameters["obj"] as HivesQrCodeModel;
                // For example, ApiaryName "North" gives "North : " followed by the localized
                // treatment text.
                Title = HivesQrCodeModel.ApiaryName + " : " + AppResources.Treatment;
                Hive = AppResources.Hive + " (" + HivesQrCodeModel.HivesNumber + ")";
            }

        }

        /// <summary>
        /// Each read of the property builds a new DelegateCommand, so no command state persists
        /// between bindings.
        /// </summary>
        public DelegateCommand TreatmentCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The callback receives the chosen item and copies its Text for display and
                    // its Value for the product ID.
                    await MopupService.Instance.PushAsync(new TreatmentListPopup(ItemList, (x) =>
                    {
                        Treatment = x.Text;
                        ProdectId = x.Value;
                        IsErrorLbl = false;
                    }));
                });
            }
        }


        public DelegateCommand SaveCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        // Without a treatment the error label is shown and no confirmation popup
                        // opens.
                        if (String.IsNullOrEmpty(Treatment))
                        {
                            IsErrorLbl = true;
                            return;
                        }

                        // All saving happens inside the callback handed to the confirmation popup,
                        // so it runs after the outer try block has finished.
                        await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.Confirmation, AppResources.DoyouwantsaveTreatmentdetails, async () =>
                        {
                            IsBusy = true;
                            ApiaryTreatmentModel apiaryModel = new ApiaryTreatmentModel();
                            apiaryModel.Description = Description;
                            apiaryModel.ApiaryTreatmentID = 0;
                            apiaryModel.ProductTypeID = Convert.ToInt32(ProdectId);
                            apiaryModel.TreatmentInAllHives = AllHive;
                            // The user role decides how the record is linked. Professional
                            // beekeepers link a specific hive and its picture history; all other
                            // roles link the apiary and its colony count.
                            if (CommanDetails.UserRole != UserRole.ProfessionalBeeKeeper)
                            {
                                apiaryModel.ApiaryID = HivesQrCodeModel.ApiaryID;
                                apiaryModel.NoOfColonies = HivesQrCodeModel.Colonies;
                            }
                            else
                            {
                                apiaryModel.HivesPictureHistoryID = HivesQrCodeModel.HivesPictureHistoryID;
                                apiaryModel.HiveID = HivesQrCodeModel.HiveID;
                            }

                            apiaryModel.CreatedBy = CommanDetails.UserID;
                            apiaryModel.ModifyBy = CommanDetails.UserID;

                            if (Constants.Internet)
                            {

                                var response = await ApiCall.AddApiaryTreatmentAsync(apiaryModel);
                                // IsBusy is cleared before any navigation or alert, so the page is
                                // not left busy behind a popup.
                                IsBusy = false;

                                if (response.IsSuccess)
                                {
                                    // Navigation happens before the toast, so the toast appears
                                    // over the previous page.
                                    await NavigationPage.GoBackAsync();
                                    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                                    await Toast.Make(AppResources.Treatmentdetailshasbeensaved, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                                }
                                else
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, response.ErrorMessage, null));
                                }
                            }
                            else
                            {
                                // A new Guid gives the treatment row a UniqueID, which the index
                                // row below repeats to tie the two together.
                                apiaryModel.UniqueID = Guid.NewGuid();

                                var res = await localEnvironmentalHelper.AddTreatmentInLocalDb(apiaryModel);
                                LocalDBIndexModel localDBIndexModel = new LocalDBIndexModel();
                                localDBIndexModel.IndexID = Guid.NewGuid();
                                // The type string labels this index entry as a treatment record.
                                localDBIndexModel.Type = "Treatment";
                                localDBIndexModel.Description = Description;
                                localDBIndexModel.UniqueID = apiaryModel.UniqueID;
                                // The index entry is written only when the local insert returned
                                // 1, so no index row exists without its treatment row.
                                if (res == 1)
                                    await localEnvironmentalHelper.AddLocalDBIndex(localDBIndexModel);
                                IsBusy = false;
                                if (res == 1)
                                {
                                    // On the success path, navigating back is passed as the
                                    // alert's callback rather than run immediately.
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.SavedSuccessfullyLocalDatabase, async () =>
                                    {
                                        await NavigationPage.GoBackAsync();
                                    }));
                                }
                                else
                                {
                                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.SomethingWentWrongDataIsNotSaved, null));
                                }
                            }
                        }, "Yes", "No"));
                    }
                    catch (Exception ex)
                    {

                    }
                    finally
                    {
                        // This runs as soon as the confirmation popup has been pushed. It does not
                        // wait for the save callback, which manages IsBusy on its own.
                        IsBusy = false;
                    }
                });
            }
        }


    }
}
