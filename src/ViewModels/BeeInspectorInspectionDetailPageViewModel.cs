/*
 * Shows the inspection details for one scanned hive and lets the user attach up to four photos and
 * submit them. Initialize takes the scanned QR text and the user record from the navigation
 * parameters, then calls GetList, which loads the inspection items and sets the title.
 * AddImageCommand fills one of four fixed camera slots. SaveCommand posts whichever slots hold
 * image data, then either returns to the administrator page or opens a scanner so the same user's
 * next hive is inspected on this same page. QrData and Data are shared state: GetList reads them,
 * and the scan callback replaces them before calling GetList again.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Commands;
using Prism.Navigation;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using fentaTo.Views;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using Mopups.Services;
namespace rentaLix.ViewModels
{
    public class BeeInspectorInspectionDetailPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the bound properties below; assigning these directly skips
        /// SetProperty, so the view would not be told about the change.
        /// </summary>
        public ObservableCollection<InspectionDataModel> _ItemList;
        public ObservableCollection<ImageModel> _CameraItems;

        public ObservableCollection<InspectionDataModel> ItemList
        {
            get { return _ItemList; }
            set { SetProperty(ref _ItemList, value); }
        }

       /// <summary>
       /// The scanned hive code; GetList sends it to the inspection lookup and SaveCommand sends it
       /// as HiveData. It is plain auto-property state, so changing it raises no change
       /// notification.
       /// </summary>
       public string QrData  { get; private set; }
       public HiveUserData Data  { get; private set; }
       
        public ObservableCollection<ImageModel> CameraItems
        {
            get { return _CameraItems; }
            set { SetProperty(ref _CameraItems, value); }
        }
        public BeeInspectorInspectionDetailPageViewModel(INavigationService navigationService)
      : base(navigationService)
  {
            // Exactly four slots with ImageID 1 to 4. AddImageCommand finds a slot by ImageID and
            // SaveCommand reads them by index 0 to 3, so both the order and the count must stay as
            // they are.
            CameraItems = new ObservableCollection<ImageModel>
            {
                new ImageModel {Icon ="ﻸ", ImageID=1,IsImage=false},
                new ImageModel {Icon ="ﻸ", ImageID=2,IsImage=false},
                new ImageModel {Icon ="ﻸ", ImageID=3,IsImage=false},
                new ImageModel {Icon ="ﻸ", ImageID=4,IsImage=false}
            };
        }

        public override void Initialize(INavigationParameters parameters)
        {
            // Runs only when parameters were passed; both "QrCode" and "obj" are expected, and
            // `as` leaves null when a value is not of the expected type.
            if(parameters.Count!=0)
            {
                QrData=parameters["QrCode"]as string;
                Data=parameters["obj"]as HiveUserData;
                GetList();
            }
        }

        /// <summary>
        /// Called without awaiting, from Initialize and from the scan callback. IsBusy covers only
        /// the API call. On success the title becomes, for example, "(Hive 12)" for HiveNo 12. On
        /// failure the server's message is shown and ItemList keeps its previous value.
        /// </summary>
        public async void GetList()
        {
            IsBusy = true;
            WebServiceResult<InspectionModel> response= await ApiCall.GetInspectionDetailsApiList(QrData,Data.UserID);
            IsBusy = false;
            if (response.IsSuccess)
            {
                Title="(Hive "+response.Data.HiveNo+")"; 
                ItemList = response.Data.objInspection;
            }
            else
                await  MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert,response.ErrorMessage));           
        }

        /// <summary>
        /// A new command object is built on every read of the property. The shared CanExecute flag
        /// is cleared while the image page is being opened and is restored in finally whatever the
        /// outcome; the predicate returns that same flag.
        /// </summary>
        public DelegateCommand<ImageModel> ImageCommand
        {
            get
            {
                return new DelegateCommand<ImageModel>(async (x) =>
                    {
                        try
                        {
                            IsBusy = true;
                            CanExecute = false;
                            // Passes the tapped slot's ImageSource, the value AddImageCommand
                            // stored, together with a localized title.
                            NavigationParameters nav = new NavigationParameters{ { "Image", x.ImageSource}, { "Title", AppResources.Image } };
                            await NavigationPage.NavigateAsync("ImagePage", nav);
                            IsBusy = false;
                        }
                        catch (Exception ex)
                        {}
                        finally
                        {CanExecute = true;}
                    },
               (y) =>
               {return CanExecute;});
            }
        }

        public DelegateCommand<ImageModel> AddImageCommand
        {
            get
            {
                return new DelegateCommand<ImageModel>(async (x) =>
                {
                    try
                    {
                        CanExecute = false;
                        // The helper returns a pair: Item1 is kept as ImageData, which is what
                        // SaveCommand uploads, and Item2 as ImageSource, which is what gets
                        // displayed. A null result leaves every slot unchanged.
                        var image = await CommanHelper.CameraService(false);
                        if (image != null)
                        {
                            // Every slot whose ImageID matches the tapped one is updated. The IDs
                            // are 1 to 4 and unique, so in practice a single existing slot object
                            // changes; the collection itself is not replaced.
                            foreach (ImageModel objImage in CameraItems)
                            {
                                if (objImage.ImageID == x.ImageID)
                                {
                                    objImage.ImageData = image.Item1;
                                    objImage.ImageSource = image.Item2;
                                    objImage.IsImage = true;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    { Console.WriteLine(ex.Message); }
                    finally
                    {
                        CanExecute = true;
                    }
                },
                (y) =>
                {
                    return CanExecute;
                });
            }
        }

        public DelegateCommand<string> SaveCommand
        {
            get{

                // The string parameter picks what happens after a successful save: "1" returns to
                // the administrator page, and any other value opens the scanner to continue with
                // another hive.
                return new DelegateCommand<string>(async (x) =>
                   {
                       try
                       {
                           // At least one slot must hold image data. For example, with only slot 3
                           // filled the count is 1, so the save goes ahead with Picture3 set and
                           // the other three pictures null.
                           if (CameraItems.Where(a=>a.ImageData!=null).Count() == 0)
                           {
                               await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.atleastoneimage));
                               return;
                           }
                           IsBusy = true;
                           // Pictures map to slots by position. CreatedBy comes from
                           // CommanDetails.UserID, not from the hive owner in Data.
                           InspectionPictureModel obj = new InspectionPictureModel
                           {
                               Picture1 = CameraItems[0]?.ImageData,
                               Picture2 = CameraItems[1]?.ImageData,
                               Picture3 = CameraItems[2]?.ImageData,
                               Picture4 = CameraItems[3]?.ImageData,
                              HiveData= QrData,
                               CreatedBy=CommanDetails.UserID,
                           };
                           WebServiceResult<object> objResult = await ApiCall.PostHiveInspection(obj);
                           IsBusy = false;
                           // ErrorCode 0 means saved and 1 shows a fixed localized alert. Any
                           // other code shows the server's message.
                           if (objResult.ErrorCode == 0)
                           {
                               if(x=="1")
                               {
                                   IsBusy = true;
                               await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/AdministratorPage");
                                   IsBusy = false;
                               return;
                               }
                               // The scanner popup calls this callback with the scanned text,
                               // which is then looked up to get the hive's owner record.
                               await MopupService.Instance.PushAsync(new ScannerPage(async (result) =>
                               {
                                   IsBusy = true;
                                   WebServiceResult<HiveUserData> scanResult = await ApiCall.GetHiveDetailsFromHiveScanApi(result);
                                   IsBusy = false;
                                   if (scanResult.ErrorCode == 0)
                                   {
                                       // The page continues only when the scanned hive belongs to
                                       // the same user as the current one. Otherwise an alert is
                                       // shown, and its callback navigates to the help page.
                                       if (scanResult.Data.UserID == Data.UserID)
                                       {
                                           QrData = result;
                                           Data =scanResult.Data;
                                            // A fresh collection replaces all four slots, so
                                            // photos from the previous hive are never carried into
                                            // the next save. The IDs match the constructor's.
                                            CameraItems =new ObservableCollection<ImageModel>
                                            {
                                                new ImageModel {Icon ="ﻸ", ImageID=1,IsImage=false,ImageData=null,ImageSource=null},
                                                new ImageModel {Icon ="ﻸ", ImageID=2,IsImage=false,ImageData=null,ImageSource=null},
                                                new ImageModel {Icon ="ﻸ", ImageID=3,IsImage=false,ImageData=null,ImageSource=null},
                                                new ImageModel {Icon ="ﻸ", ImageID=4,IsImage=false,ImageData=null,ImageSource=null}
                                            };
                                            // Clearing the list first means the previous hive's
                                            // items are not shown while GetList loads the new
                                            // ones.
                                            ItemList=null;
                                           GetList();
                                       }
                                       else
                                           await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.Pleasescanagain,
                                               async () => { IsBusy = true; await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/HelpPage"); IsBusy = false; }));

                                   }
                                   else if (scanResult.ErrorCode == 1)
                                       await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.ApiarycontactBeeWatch));
                                   else
                                       await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, scanResult.ErrorMessage));
                               }),true);

                                   return;                          
                           }
                           else if (objResult.ErrorCode == 1)
                               await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, AppResources.ApiarycontactBeeWatch));
                           else
                               await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Alert, objResult.ErrorMessage));
                                      
                       }
                       catch (Exception ex)
                       {

                       }
                   });
            }
        }
    }
}
