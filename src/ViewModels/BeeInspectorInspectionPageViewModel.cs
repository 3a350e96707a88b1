/*
 * Shows a hive owner's record, passed in under "obj", and offers to call the owner or move on.
 * IsPhone is set from whether Mobile1 has a value, and CallCommand dials that number. SaveCommand
 * with "1" opens PelmemexView, passing the page name and the owner's UserID; any other value
 * returns to the administrator page.
 */
using Prism.Commands;
using Prism.Navigation;
using rentaLix.Model; 
using Microsoft.Maui.ApplicationModel.Communication;

namespace rentaLix.ViewModels
{
    public class BeeInspectorInspectionPageViewModel : ViewModelBase
    {
        private HiveUserData _Data;
       private bool _IsPhone;
        public HiveUserData Data
        {
            get { return _Data; }
            set { SetProperty(ref _Data, value); }
        }
        public bool IsPhone
        {
            get { return _IsPhone; }
            set { SetProperty(ref _IsPhone, value); }
        }
        public BeeInspectorInspectionPageViewModel(INavigationService navigationService)
      : base(navigationService)
  {}

        public override void Initialize(INavigationParameters parameters)
        {
          if(parameters.Count!=0)
            {
                Data=(parameters["obj"]as HiveUserData); 
                // A null or empty first mobile number sets IsPhone to false, so the view can hide
                // the call option.
                IsPhone = !string.IsNullOrEmpty(Data.Mobile1);
            }          
        }
        public DelegateCommand CallCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Dials Mobile1 as stored; the command does no checking of its own and relies
                    // on IsPhone having hidden it when there is no number.
                    PhoneDialer.Open(Data.Mobile1.ToString());
                });
            }
        }
        public DelegateCommand<string> SaveCommand
        {
            get
            {
                return new DelegateCommand<string>(async (x) =>
                    {
                        // "1" opens PelmemexView with "Page" set to "BeeInspectorInspection" and
                        // "uid" set to the owner's UserID.
                        if(x == "1")
                            await NavigationPage.NavigateAsync("PelmemexView",  ("Page","BeeInspectorInspection"),("uid", Data.UserID));
                        else
                        {
                            IsBusy = true;
                            await NavigationPage.NavigateAsync("/DashBoardPage/NavigationPage/AdministratorPage");
                            IsBusy = false;
                        }
                    });
            }
        }
    }
}
