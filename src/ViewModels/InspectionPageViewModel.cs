/*
 * Records one inspection of a single hive, either by posting it to the server or by storing it in
 * the local database when offline. Initialize takes the hive from the navigation parameters and
 * prefills its colony and super counts, while the constructor starts loading the queen list from
 * the API or the local store, depending on Constants.Internet. TappedCommand changes each queen's
 * state, and CameraCommand collects up to two photos in CameraBytes. SaveCommand checks the
 * optional re-inspection and honey-harvest values, then builds an ApiaryInspectionModel from the
 * fields, queens, photos and the hive that Initialize set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using Plugin.Media;
using Microsoft.Maui.Controls;
using rentaLix.Helpers;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;
using System.Threading;
using System.Linq;
using fentaTo.AppResource;

namespace rentaLix.ViewModels
{
    public class InspectionPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Created in the constructor and used for two offline jobs: reading queens in QueenAsync
        /// and saving the inspection and its index row in SaveCommand.
        /// </summary>
        private readonly LocalEnvironmentalHelper localEnvironmentalHelper;
        private String _Hive;
        public String Hive
        {
            get { return _Hive; }
            set { SetProperty(ref _Hive, value); }
        }
        /// <summary>
        /// Set only by Initialize. SaveCommand takes HiveID and ApiaryID from it, so a save needs
        /// Initialize to have received a hive first.
        /// </summary>
        public HivesQrCodeModel HivesQrCodeModel { get; private set; }
        private String _Colonies;
        public String Colonies
        {
            get { return _Colonies; }
            set { SetProperty(ref _Colonies, value); }
        }
        private String _Super;
        public String Super
        {
            get { return _Super; }
            set { SetProperty(ref _Super, value); }
        }
        private String _Description;
        public String Description
        {
            get { return _Description; }
            set { SetProperty(ref _Description, value); }
        }
        private String _HoneyHarvest;
        public String HoneyHarvest
        {
            get { return _HoneyHarvest; }
            set { SetProperty(ref _HoneyHarvest, value); }
        }
        private String _ReInspection;
        public String ReInspection
        {
            get { return _ReInspection; }
            set { SetProperty(ref _ReInspection, value); }
        }
        private int _SuperLength = 1;
        public int SuperLength
        {
            get { return _SuperLength; }
            set { SetProperty(ref _SuperLength, value); }
        }
        private int _ColonyLength = 1;
        public int ColonyLength
        {
            get { return _ColonyLength; }
            set { SetProperty(ref _ColonyLength, value); }
        }

        /// <summary>
        /// The parameter picks the action: "save" or "cancel". Any other string does nothing.
        /// Because the property is expression-bodied, each read builds a new command instance.
        /// </summary>
        public DelegateCommand<String> SaveCommand => new DelegateCommand<String>(async x =>
        {
            switch (x)
            {
                case "save":
                    try
                    {
                        // The re-inspection value is checked only while its toggle is on. Null,
                        // empty or "0" is rejected with the same alert before any parsing.
                        if (IsReInspection)
                        {
                            if (ReInspection == null || ReInspection == "" || ReInspection == "0")
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.to21numeric, null));
                                return;
                            }
                            // Non-numeric text such as "abc" gets the same alert as a number out of
                            // range.
                            if (!int.TryParse(ReInspection, out int reInspection) || reInspection > 21 || reInspection <= 0)
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.to21numeric, null));
                                return;
                            }
                        }
                        else
                        {
                            // Clearing the field makes the model get 0 instead of a value typed
                            // earlier. For example, if "7" was typed and the toggle was then
                            // turned off, the field becomes null and the model's ReInspection
                            // becomes 0.
                            ReInspection = null;
                        }
                        if (IsHoneyHarvest)
                        {
                            if (HoneyHarvest == null || HoneyHarvest == "" || HoneyHarvest == "0")
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.Please_enter_Honey_Harvest_value, null));
                                return;
                            }
                            // Honey harvest uses the same 1 to 21 range as re-inspection: "21"
                            // passes, while "22" or "-3" shows the honey-harvest alert and stops
                            // the save.
                            if (!int.TryParse(HoneyHarvest, out int honeyHarvest) || honeyHarvest > 21 || honeyHarvest <= 0)
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.Please_enter_Honey_Harvest_value, null));
                                return;
                            }
                        }
                        else
                        {
                            HoneyHarvest = null;
                        }

                        // HivesQrCodeModel is only set in Initialize when navigation parameters
                        // were passed. Without them, this dereference throws and the catch shows
                        // the error.
                        ApiaryInspectionModel model = new ApiaryInspectionModel()
                        {
                            CreatedBy = Preferences.Get("UserID", 0),
                            NoOfColonies = Colonies != null ? Convert.ToInt32(Colonies) : 0,
                            Sup = Super != null ? Convert.ToInt32(Super) : 0,
                            ApiaryQueen = QueenList,
                            Description = Description,
                            ReInspection = (ReInspection != null) ? Convert.ToInt32(ReInspection) : 0,
                            HoneyHarvest = (HoneyHarvest != null) ? Convert.ToInt32(HoneyHarvest) : 0,
                            HiveID = HivesQrCodeModel.HiveID,
                            ApiaryID = HivesQrCodeModel.ApiaryID,
                            CurrentColonies = Colonies != null ? Convert.ToInt32(Colonies) : 0,
                        };
                        // Each save gets a new GUID. When saving offline, the same value goes into
                        // the index row, which ties the two local records together.
                        model.UniqueID = Guid.NewGuid();
                        // CameraCommand stops adding photos at two, so these branches cover every
                        // count. With no photos, both image fields stay unset.
                        if (CameraBytes.Count == 1)
                        {
                            model.CaptureImageFirst = CameraBytes[0];
                        }
                        else if (CameraBytes.Count == 2)
                        {
                            model.CaptureImageFirst = CameraBytes[0];
                            model.CaptureImageSecond = CameraBytes[1];
                        }

                        // The global connectivity flag decides between posting to the API and
                        // saving locally. Both paths use the same model.
                        if (Constants.Internet)
                        {
                            IsBusy = true;
                            WebServiceResult<int> result = await ApiCall.AddApiaryInspectionProAPI(model);
                            IsBusy = false;
                            // On success the page navigates back first and then shows a short
                            // toast. On failure the page stays open, with the server's error
                            // message in a popup.
                            if (result.IsSuccess == true)
                            {
                                await NavigationPage.GoBackAsync();
                                var cancellationTokenSource = new CancellationTokenSource();
                                await Toast.Make(AppResources.Inspectiondetailshavebeensaved, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage, null));
                            }
                        }
                        else
                        {
                            // Offline, each photo's bytes and the queen list are also written as
                            // JSON strings into the model's Data fields. Newtonsoft turns a byte
                            // array into a base64 string.
                            IsBusy = true;
                            if (CameraBytes.Count == 1)
                            {
                                model.CaptureImageFirstData = JsonConvert.SerializeObject(CameraBytes[0]);
                            }
                            else if (CameraBytes.Count == 2)
                            {
                                model.CaptureImageFirstData = JsonConvert.SerializeObject(CameraBytes[0]);
                                model.CaptureImageSecondData = JsonConvert.SerializeObject(CameraBytes[1]);
                            }
                            model.ApiaryQueenData = JsonConvert.SerializeObject(QueenList);
                            // The index entry below is written only when the inspection insert
                            // returns 1, so no index row is left without matching data.
                            var resultLocal = await localEnvironmentalHelper.AddInspectionInLocalDb(model);
                            // The index row has Type "Inspection", the user's description, and the
                            // inspection's UniqueID, so the stored inspection can be matched from
                            // the index.
                            LocalDBIndexModel indexModel = new LocalDBIndexModel()
                            {
                                IndexID = Guid.NewGuid(),
                                Type = "Inspection",
                                Description = Description,
                                UniqueID = model.UniqueID
                            };
                            if (resultLocal == 1)
                                await localEnvironmentalHelper.AddLocalDBIndex(indexModel);
                            IsBusy = false;
                            if (resultLocal == 1)
                            {
                                // On success the popup gets a callback that navigates back. The
                                // failure popup has no callback, so the user stays on the form
                                // with their entries.
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.SavedSuccessfullyLocalDatabase, async () =>
                                {
                                    await NavigationPage.GoBackAsync();
                                }));
                            }
                            else
                            {
                                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.SomethingWentWrongDataIsNotSaved, null));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every other failure, such as an empty colonies field, is written to the
                        // console and shown to the user.
                        Console.WriteLine(ex.Message);
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, ex.Message, null));
                    }
                    finally
                    {
                        // Clears IsBusy even when an exception was thrown after the API or local
                        // call had set it to true.
                        IsBusy = false;
                    }
                    break;
                // Leaves the page without validating or saving anything.
                case "cancel":
                    await NavigationPage.GoBackAsync();
                    break;
            }
            return;
        });

        /// <summary>
        /// QueenAsync fills this list, and TappedCommand sets each entry's QueenType. The whole
        /// list is sent as ApiaryQueen, and offline it is also serialized into ApiaryQueenData.
        /// </summary>
        private ObservableCollection<ApiaryQueenModel> _QueenList;
        public ObservableCollection<ApiaryQueenModel> QueenList
        {
            get { return _QueenList; }
            set { SetProperty(ref _QueenList, value); }
        }

        /// <summary>
        /// Shows the number of captured photos as text: "0" at start, then "1" and "2" as photos
        /// are added.
        /// </summary>
        private string _CameraText = "0";
        public string CameraText
        {
            get { return _CameraText; }
            set { SetProperty(ref _CameraText, value); }
        }

        /// <summary>
        /// Photo bytes in capture order. The first capture becomes CaptureImageFirst and the second
        /// becomes CaptureImageSecond.
        /// </summary>
        private List<byte[]> CameraBytes = new List<byte[]>();
        public InspectionPageViewModel(INavigationService navigationService)
        : base(navigationService)
        {
            localEnvironmentalHelper = new LocalEnvironmentalHelper();
            // The queen load starts without being awaited, so QueenList stays null until
            // QueenAsync assigns it.
            QueenAsync();
        }

        public DelegateCommand CameraCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        // Once two photos are held, further taps do nothing.
                        if (CameraBytes.Count < 2)
                        {
                            var result = await CommanHelper.CameraService(false);
                            // A null result from the camera helper leaves both the list and the
                            // count unchanged.
                            if (result == null)
                            {
                                return;
                            }

                            CameraBytes.Add(result?.Item1);
                            CameraText = CameraBytes.Count.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                });
            }
        }

        /// <summary>
        /// When this is true, SaveCommand requires a re-inspection value from 1 to 21. When false,
        /// the value is cleared before saving.
        /// </summary>
        private Boolean _IsReInspection;
        public Boolean IsReInspection
        {
            get { return _IsReInspection; }
            set { SetProperty(ref _IsReInspection, value); }
        }

        /// <summary>
        /// When this is true, SaveCommand requires a honey-harvest value from 1 to 21. When false,
        /// the value is cleared.
        /// </summary>
        private Boolean _IsHoneyHarvest;
        public Boolean IsHoneyHarvest
        {
            get { return _IsHoneyHarvest; }
            set { SetProperty(ref _IsHoneyHarvest, value); }
        }

        public DelegateCommand<ApiaryQueenModel> TappedCommand
        {
            get
            {
                // Each tap moves a queen one step through a three-state cycle: Space, then
                // Checked, then Cross, then back to Space. The displayed icon changes with each
                // step. An icon that matches neither of the first two checks resets the queen to
                // Space.
                return new DelegateCommand<ApiaryQueenModel>(x =>
                {
                    if (x.Icon == "\uf130")
                    {
                        x.Icon = "\uf5e1";
                        x.QueenType = (int)QueenTypeTickType.Checked;
                    }
                    else if (x.Icon == "\uf5e1")
                    {
                        x.Icon = "\uf15a";
                        x.QueenType = (int)QueenTypeTickType.Cross;
                    }
                    else
                    {
                        x.Icon = "\uf130";
                        x.QueenType = (int)QueenTypeTickType.Space;
                    }
                });
            }
        }

        public async Task QueenAsync()
        {
            try
            {
                // Online, a failed call shows the server error and leaves QueenList as it was,
                // which can still be null.
                if (Constants.Internet)
                {
                    IsBusy = true;
                    WebServiceResult<ObservableCollection<ApiaryQueenModel>> result = await ApiCall.ApiaryQueensAsync();
                    if (result.IsSuccess)
                        QueenList = result.Data;
                    else
                        await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, result.ErrorMessage, null));
                    IsBusy = false;
                }
                else
                {
                    IsBusy = true;
                    List<ApiaryQueenModel> apiaryQueens = await localEnvironmentalHelper.GetApiaryQueenFromLocalDB();
                    // Offline, the list is always replaced with a new collection. It stays empty
                    // when the local store has no queens.
                    QueenList = new ObservableCollection<ApiaryQueenModel>();
                    IsBusy = false;
                    if (apiaryQueens.Count > 0)
                    {
                        foreach (var queen in apiaryQueens)
                        {
                            QueenList.Add(queen);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public override void Initialize(INavigationParameters parameters)
        {
            // With no parameters, HivesQrCodeModel stays null and the fields remain blank, so a
            // later save fails in SaveCommand's catch.
            if (parameters.Count != 0)
            {
                HivesQrCodeModel = parameters["obj"] as HivesQrCodeModel;
                Colonies = HivesQrCodeModel.Colonies.ToString();
                Super = HivesQrCodeModel.Sup.ToString();
                // The title joins the apiary name and the localized inspection text with " : ".
                // For example, apiary "North" gives "North : " followed by that text.
                Title = HivesQrCodeModel.ApiaryName + " : " + AppResources.Inspection;
                Hive = AppResources.Hive + " (" + HivesQrCodeModel.HivesNumber + ")";
            }


        }

    }
}
