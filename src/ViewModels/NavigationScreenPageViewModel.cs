/*
 * Builds a role-specific list of help topics and opens an image page for the topic the user taps.
 * The constructor fills HelpList once from CommanDetails.UserRole. Each entry's Id is the value
 * NextCommand switches on. NextCommand resolves a help-screen path from the Id and role, then
 * navigates to "ImagePage" with an image and the topic name as its title.
 */
using Microsoft.Maui.Controls;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using fentaTo.AppResource;
using rentaLix.Helpers;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;

namespace rentaLix.ViewModels
{
    public class NavigationScreenPageViewModel : ViewModelBase
    {
        #region Variable
        /// <summary>
        /// At most one role block can match because the role is a single value. ByStander gets five
        /// topics (Ids 1, 5, 7, 8, 11), NonBeeKeeper gets seven (1, 12, 13, 4, 5, 7, 8) and
        /// ProfessionalBeeKeeper gets ten (1 to 10); any other role leaves the list empty. The same
        /// Id means the same topic in every role, and insertion order is display order.
        /// </summary>
        public NavigationScreenPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            HelpList = new ObservableCollection<HelpModel>();
            if (CommanDetails.UserRole == UserRole.ByStander)
            {
                // Icon strings are stored as given for the view to render; two NonBeeKeeper
                // entries carry an empty icon.
                HelpList.Add(new HelpModel() { Icon = "\uF35C", Name = AppResources.Menu, Id = 1 });
                HelpList.Add(new HelpModel() { Icon = "\uFFC1", Name = AppResources.SendSwarmAlert, Id = 5 });
                HelpList.Add(new HelpModel() { Icon = "\uF350", Name = AppResources.EnvironmentalRecords, Id = 7 });
                HelpList.Add(new HelpModel() { Icon = "\uF365", Name = AppResources.Message, Id = 8 });
                HelpList.Add(new HelpModel() { Icon = "\uF365", Name = AppResources.ActivitySummary, Id = 11 });
                
            }
            if (CommanDetails.UserRole == UserRole.NonBeeKeeper)
            {
                HelpList.Add(new HelpModel() { Icon = "\uF35C", Name = AppResources.Menu, Id = 1 });
                HelpList.Add(new HelpModel() { Icon = "", Name = AppResources.RecordTreatment, Id = 12 });
                HelpList.Add(new HelpModel() { Icon = "", Name = AppResources.AddTreatment, Id = 13 });
                HelpList.Add(new HelpModel() { Icon = "\uF34D", Name = AppResources.Map, Id = 4 });
                HelpList.Add(new HelpModel() { Icon = "\uFFC1", Name = AppResources.SendSwarmAlert, Id = 5 });
                HelpList.Add(new HelpModel() { Icon = "\uF350", Name = AppResources.EnvironmentalRecords, Id = 7 });
                HelpList.Add(new HelpModel() { Icon = "\uF365", Name = AppResources.Message, Id = 8 });
            }
            if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper)
            {
                HelpList.Add(new HelpModel() { Icon = "\uF35C", Name = AppResources.Menu, Id = 1 });
                HelpList.Add(new HelpModel() { Icon = "\udb80\udcf9", Name = AppResources.MyApiary, Id = 2 });
                HelpList.Add(new HelpModel() { Icon = "\udb80\udcf9", Name = AppResources.AddApiary, Id = 3 });
                HelpList.Add(new HelpModel() { Icon = "\uF34D", Name = AppResources.Map, Id = 4 });
                HelpList.Add(new HelpModel() { Icon = "\uFFC1", Name = AppResources.SendSwarmAlert, Id = 5 });
                HelpList.Add(new HelpModel() { Icon = "\udb80\udcf9", Name = AppResources.Swarmcollected, Id = 6 });
                HelpList.Add(new HelpModel() { Icon = "\uF350", Name = AppResources.EnvironmentalRecords, Id = 7 });
                HelpList.Add(new HelpModel() { Icon = "\uF365", Name = AppResources.Message, Id = 8 });
                HelpList.Add(new HelpModel() { Icon = "\uFFC1", Name = AppResources.SwarmAlertDetail, Id = 9 });
                HelpList.Add(new HelpModel() { Icon = "\uF365", Name = AppResources.MessageDetails, Id = 10 });
            }
        }
        /// <summary>
        /// Starts null and is replaced in the constructor, so the list is non-null once
        /// construction finishes.
        /// </summary>
        private ObservableCollection<HelpModel> _HelpList = null;

        public ObservableCollection<HelpModel> HelpList
        {
            get
            {
                return this._HelpList;
            }
            set
            {
                SetProperty(ref _HelpList, value);
            }
        }
        #endregion


        #region Implementation

        /// <summary>
        /// A new command is built on each read. IsBusy is raised before the lookup and lowered only
        /// after navigation returns.
        /// </summary>
        public DelegateCommand<HelpModel> NextCommand
        {
            get
            {
                return new DelegateCommand<HelpModel>(async (help) =>
                {
                    string imgUrl = string.Empty;
                    IsBusy = true;
                    // help must not be null; an Id with no case leaves imgUrl empty.
                    switch (help.Id)
                    {
                        // Id 1 is the only role-dependent case. A ByStander gets the bystander
                        // folder, both beekeeper roles get the Beekeeper folder, and any other
                        // role keeps the empty string. Ids 2 to 13 all share the Beekeeper menu
                        // path.
                        case 1:
                            if (CommanDetails.UserRole == UserRole.ByStander)
                            {
                                imgUrl = Constants.BaseUrl + "HelpScreens/bystander/Android/menu.png";
                            }
                            if (CommanDetails.UserRole == UserRole.NonBeeKeeper)
                            {
                                imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            }
                            if (CommanDetails.UserRole == UserRole.ProfessionalBeeKeeper)
                            {
                                imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            }
                            
                            break;

                        case 2:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;

                        case 3:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 4:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 5:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 6:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 7:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 8:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 9:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 10:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 11:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 12:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;
                        case 13:
                            imgUrl = Constants.BaseUrl + "HelpScreens/Beekeeper/Android/menu.png";
                            break;

                    }

                    // ImagePage receives "Image" as an ImageSource built from a fixed web address
                    // and "Title" as the tapped topic's Name.
                    NavigationParameters param = new NavigationParameters();
                    param.Add("Image", ImageSource.FromUri(new Uri("https://image.shutterstock.com/image-vector/not-available-grunge-rubber-stamp-600w-549465907.jpg")));
                    param.Add("Title", help.Name);
                    await NavigationPage.NavigateAsync("ImagePage", param);
                    IsBusy = false;
                });
            }
        }
        #endregion
    }
}
