/*
 * Collects a colony-loss report for one hive and saves it either through the web API or, when
 * offline, into the local database. Initialize takes the HivesQrCodeModel passed under "obj" and
 * uses it to fill the colony and super counts, the title and the hive label. The bound properties
 * then hold the user's answers, and CameraCommand adds up to two photos to CameraBytes.
 * SaveCommand validates Days, Colonies and Super, asks for confirmation, and builds a LostColonies
 * object from the properties and photos. Constants.Internet decides between the remote call and a
 * local insert plus index entry. Initialize must run before saving, because the save reads
 * HivesQrCodeModel.
 */
using fentaTo.AppResource;
using Mopups.Services;
using rentaLix.Model;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Newtonsoft.Json;
using System.Collections.Generic;
using rentaLix.GlobalPopUpAndLoading;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Navigation;
using System;
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels;

public class ColonyLossPageViewModel : ViewModelBase
{
    private readonly LocalEnvironmentalHelper localEnvironmentalHelper;
    /// <summary>
    /// Set only by Initialize and null until then; the confirm callback in SaveCommand reads
    /// ApiaryID or the hive identifiers from it.
    /// </summary>
    public HivesQrCodeModel HivesQrCodeModel { get;private set; }

    private bool _IsReInspection;
    public bool IsReInspection
    {
        get { return _IsReInspection; }
        set { SetProperty(ref _IsReInspection, value); }
    }

    /// <summary>
    /// Shows how many photos are in CameraBytes as text, so it starts at "0" to match the empty
    /// list.
    /// </summary>
    private string _CameraText = "0";
    public string CameraText
    {
        get { return _CameraText; }
        set { SetProperty(ref _CameraText, value); }
    }


    /// <summary>
    /// Re-inspection interval as typed text. SaveCommand requires it when IsReInspection is true
    /// and accepts only whole numbers from 1 to 21 whenever it is not empty.
    /// </summary>
    private string _Days;
    public string Days
    {
        get { return _Days; }
        set { SetProperty(ref _Days, value); }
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

    private string _Description;
    public string Description
    {
        get { return _Description; }
        set { SetProperty(ref _Description, value); }
    }

    private string _Hive;
    public string Hive
    {
        get { return _Hive; }
        set { SetProperty(ref _Hive, value); }
    }

    private string _Colonies;
    public string Colonies
    {
        get { return _Colonies; }
        set { SetProperty(ref _Colonies, value); }
    }

    private string _Super;
    public string Super
    {
        get { return _Super; }
        set { SetProperty(ref _Super, value); }
    }

    /// <summary>
    /// Defaults to true, so a new report starts as a complete loss. Reading it while true forces
    /// ColonyReduced to false, which makes the two flags behave like a radio pair through their
    /// bindings.
    /// </summary>
    private bool _ColonyDead = true;
    public bool ColonyDead
    {
        get
        {
            if (_ColonyDead)
                ColonyReduced = false;
            return _ColonyDead;
        }
        set { SetProperty(ref _ColonyDead, value); }
    }

    private bool _ColonyReduced;
    public bool ColonyReduced
    {
        get
        {
            // Mirror of the ColonyDead getter: reading ColonyReduced while true clears ColonyDead.
            if (_ColonyReduced)
                ColonyDead = false;
            return _ColonyReduced;
        }
        set { SetProperty(ref _ColonyReduced, value); }
    }

    private bool _OutSideHive;
    public bool OutSideHive
    {
        get { return _OutSideHive; }
        set { SetProperty(ref _OutSideHive, value); }
    }

    private bool _InsideHive;
    public bool InsideHive
    {
        get { return _InsideHive; }
        set { SetProperty(ref _InsideHive, value); }
    }

    private bool _Proboscis;
    public bool Proboscis
    {
        get { return _Proboscis; }
        set { SetProperty(ref _Proboscis, value); }
    }

    private bool _Wasps;
    public bool Wasps
    {
        get { return _Wasps; }
        set { SetProperty(ref _Wasps, value); }
    }

    private bool _Rodent;
    public bool Rodent
    {
        get { return _Rodent; }
        set { SetProperty(ref _Rodent, value); }
    }

    private bool _WaxMoth;
    public bool WaxMoth
    {
        get { return _WaxMoth; }
        set { SetProperty(ref _WaxMoth, value); }
    }

    private bool _Other;
    public bool Other
    {
        get { return _Other; }
        set { SetProperty(ref _Other, value); }
    }

    /// <summary>
    /// Raw photo bytes in capture order. Index 0 becomes the first image and index 1 the second,
    /// and CameraCommand never lets the list grow past two.
    /// </summary>
    List<Byte[]> CameraBytes = new List<Byte[]>();



    public ColonyLossPageViewModel(INavigationService navigationService)
        : base(navigationService)
    {
        localEnvironmentalHelper = new LocalEnvironmentalHelper();
    }
    public override void Initialize(INavigationParameters parameters)
    {

        // The "as" cast yields null if "obj" holds another type, and the dereference on the next
        // line then throws.
        if (parameters.Count != 0)
        {
            HivesQrCodeModel =parameters["obj"] as HivesQrCodeModel;
            Colonies = HivesQrCodeModel.Colonies.ToString();
            Super = HivesQrCodeModel.Sup.ToString();
            // With an ApiaryName of "North", the title becomes "North : " followed by the
            // localized ColonyLoss text.
            Title = HivesQrCodeModel.ApiaryName + " : " + AppResources.ColonyLoss;
            Hive = AppResources.Hive + " (" + HivesQrCodeModel.HivesNumber + ")";

        }
    }

    public DelegateCommand CameraCommand => new DelegateCommand(async () =>
    {
        // Capturing happens only while fewer than two photos are stored, so a third tap does
        // nothing and CameraText stays "2".
        if (CameraBytes.Count < 2)
        {
            PermissionStatus result = await CommanHelper.CheckAndRequestPermissionAsync(new Permissions.Camera());
            // When permission is refused, no photo is taken; the alert's action opens the app's
            // settings page so the user can grant camera access.
            if (result != PermissionStatus.Granted)
            {
                await MopupService.Instance.PushAsync(new AlertPopUpNew(AppResources.Alert, AppResources.CameraPermission, () =>
                {
                    AppInfo.ShowSettingsUI();
                }));
            }
            else
            {
                // Only Item1 of the returned tuple, the image bytes, is kept.
                var photo = await CommanHelper.CameraService(false);
                CameraBytes.Add(photo.Item1);
                CameraText = CameraBytes.Count.ToString();
            }
        }
    });



    public DelegateCommand SaveCommand => new DelegateCommand(async () =>
    {
        // An empty Days is an error only in re-inspection mode; the next check applies to anyone
        // who typed a value.
        if (IsReInspection && string.IsNullOrEmpty(Days))
        {
            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.to21numeric));
            return;
        }
        if (!string.IsNullOrEmpty(Days))
        {
            // For example "7" passes, while "0", "22" and "abc" all show the same 1–21 message.
            if (!int.TryParse(Days, out int days) || days > 21 || days <= 0)
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.to21numeric));
                return;
            }
        }
        // The parsed values are discarded here. Passing this check means the Convert.ToInt32 calls
        // inside the confirm callback receive numeric text.
        if (!int.TryParse(Colonies, out _) || !int.TryParse(Super, out _))
        {
            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.SupersAndColoniesequired));
            return;
        }
        // Everything in this callback runs only after the user picks "Yes" in the confirmation
        // popup.
        await MopupService.Instance.PushAsync(new NewConfirmPopup(AppResources.Confirmation, AppResources.Doyouwantsavecolonylossdetails, async () =>
        {
            LostColonies lostColonies = new LostColonies();
          
            if (!string.IsNullOrEmpty(Days))
                lostColonies.ReInspection = Convert.ToInt32(Days);
            // Selected causes are joined in a fixed order. For example, Wasps and Other give
            // "Wasps,Other", and no selection gives an empty string.
            List<string> wasps_rodentsList = new List<string>();
            if (Wasps)
                wasps_rodentsList.Add("Wasps");
            if (Rodent)
                wasps_rodentsList.Add("Rodent");
            if (WaxMoth)
                wasps_rodentsList.Add("WaxMoth");
            if (Other)
                wasps_rodentsList.Add("Other");
            lostColonies.CurrentColonies = Convert.ToInt32(Colonies);
            lostColonies.CreatedBy = CommanDetails.UserID;
            lostColonies.ModifyBy = CommanDetails.UserID;
            lostColonies.ColonyComplete = ColonyDead;
            // The reduced flag is stored as the negation of ColonyDead rather than read from the
            // ColonyReduced property.
            lostColonies.ColonyReduced = !ColonyDead;
            lostColonies.DeadBees = OutSideHive;
            lostColonies.Foragers = InsideHive;
            lostColonies.IsProboscis= Proboscis;
            lostColonies.Wasps_Rodents = string.Join(",", wasps_rodentsList);
            lostColonies.Description = Description;
            lostColonies.ColonyLostID = 0;
            // Photos are copied according to how many were taken; with none, both image fields
            // stay unset.
            if (CameraBytes.Count == 1)
            {
                lostColonies.CaptureImageFirst = CameraBytes?[0];
            }
            else
            {
                if (CameraBytes.Count == 2)
                {
                    lostColonies.CaptureImageFirst = CameraBytes?[0];
                    lostColonies.CaptureImageSecond = CameraBytes?[1];
                }
            }
            // Users who are not ProfessionalBeeKeeper send only the apiary ID. Professional
            // beekeepers send the super count and the hive identifiers instead, and no ApiaryID.
            if (CommanDetails.UserRole != rentaLix.ServiceConfiguration.UserRole.ProfessionalBeeKeeper)
            {
                lostColonies.ApiaryID = Convert.ToInt32(HivesQrCodeModel.ApiaryID);
            }
            else
            {
                lostColonies.Sup = Convert.ToInt32(Super);
                lostColonies.HivesPictureHistoryID = HivesQrCodeModel.HivesPictureHistoryID;
                lostColonies.HiveID = HivesQrCodeModel.HiveID;
            }
            if (Constants.Internet)
            {
                IsBusy = true;
                 
                // IsBusy is cleared straight after the call, before the result is examined.
                WebServiceResult<int> result = await ApiCall.AddApiaryLostColony(lostColonies);
                IsBusy = false;
                if (result.IsSuccess)
                {

                    // On success the page navigates back first, then shows a short toast.
                    await NavigationPage.GoBackAsync();
                    var toast = Toast.Make(AppResources.ColonyLossdetailshasbeesaved, ToastDuration.Short, 14);  CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();await toast.Show(cancellationTokenSource.Token);
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, result.ErrorMessage));
                }
            }
            else
            {
                // Offline path. UniqueID links the stored record to its index entry. The image
                // data fields are cleared first and then filled with the photos serialized to
                // JSON, which Newtonsoft writes as base64 strings.
                IsBusy = true; lostColonies.UniqueID = Guid.NewGuid();lostColonies.CaptureImageFirstData = null;lostColonies.CaptureImageSecondData = null;
                if (CameraBytes.Count == 1)
                {lostColonies.CaptureImageFirstData = JsonConvert.SerializeObject(CameraBytes?[0]);}
                else if (CameraBytes.Count == 2)
                {lostColonies.CaptureImageFirstData = JsonConvert.SerializeObject(CameraBytes?[0]);lostColonies.CaptureImageSecondData = JsonConvert.SerializeObject(CameraBytes?[1]);}
                var res_local = await localEnvironmentalHelper.AddColonyLossInLocalDb(lostColonies);
                // The index row, typed "Colony Loss" and carrying the description, is added only
                // when the insert returned 1.
                var indexDB = new LocalDBIndexModel(); indexDB.IndexID = Guid.NewGuid();  indexDB.Type = "Colony Loss"; indexDB.Description = Description; indexDB.UniqueID = lostColonies.UniqueID;   if (res_local == 1) await localEnvironmentalHelper.AddLocalDBIndex(indexDB);
                IsBusy = false;
                // A result of 1 counts as saved and navigates back once the popup is acknowledged;
                // any other value shows a failure and the page stays open.
                if (res_local == 1)
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Success, AppResources.SavedSuccessfullyLocalDatabase, async () => { await NavigationPage.GoBackAsync(); }));
                }
                else
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.SomethingWentWrongDataIsNotSaved));
                }

            }
        }, "Yes", "No"));
    });

}
