/*
 * Shows six health categories for one treatment as traffic-light rows, and opens the matching
 * pesticide list when one is tapped. Initialize reads the title and treatment id, loads the
 * treatment's signal values into Data, then builds Items with a glyph and colour from GetIndicator
 * for each category. DetailsCommand later reuses Data and TreatmentID. It copies only the tapped
 * category's value into a fresh TrafficLightSignal and sends that to GetTrafficLightsUrl, so Data
 * must be filled before a row is tapped.
 */
using System;
using System.Collections.ObjectModel;
using Mopups.Services;
using Prism.Commands;
using Prism.Navigation;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.Model;
using rentaLix.Popup;
using rentaLix.ServiceConfiguration;
using AppResource = fentaTo.AppResource.AppResources;
namespace rentaLix.ViewModels
{
    public class TrafficLightPageViewModel : ViewModelBase
    {
        private ObservableCollection<HealthModel> _Items;

        public ObservableCollection<HealthModel> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items,value); }
        }


        /// <summary>
        /// Holds the values loaded in Initialize; it stays null until a load succeeds.
        /// </summary>
        public TrafficLightSignal Data { get; private set; }
        public TrafficLightPageViewModel(INavigationService navigationService) : base(navigationService)
        {

        }
        /// <summary>
        /// The row's trafficLightTypes int, stored by Initialize, is cast back to TrafficLightTypes
        /// to choose the single field to copy; the other five stay at their defaults. A null item
        /// sends no category value at all.
        /// </summary>
        public DelegateCommand<HealthModel> DetailsCommand => new(async (HealthModel x) =>
        {
            IsBusy = true;
            TrafficLightSignal trafficLightSignal = new TrafficLightSignal();
            // Convert.ToInt32 turns a null TreatmentID into 0.
            trafficLightSignal.TreatmentID =Convert.ToInt32(TreatmentID);
            if (x != null)
            {
                switch ((TrafficLightTypes)x.trafficLightTypes)
                {
                    case TrafficLightTypes.Aquatic:
                        trafficLightSignal.Invertebrates = Data.Invertebrates;
                        break;
                    case TrafficLightTypes.Bees:
                        trafficLightSignal.Honeybee = Data.Honeybee;
                        break;
                    case TrafficLightTypes.Bird:
                        trafficLightSignal.Birds = Data.Birds;
                        break;
                    case TrafficLightTypes.Bumblebee:
                        trafficLightSignal.Bumblebee = Data.Bumblebee;
                        break;
                    case TrafficLightTypes.Fish:
                        trafficLightSignal.Fish = Data.Fish;
                        break;
                    case TrafficLightTypes.Human:
                        trafficLightSignal.Human = Data.Human;
                        break;
                }
            }
            // The user id comes from stored preferences and defaults to 0 when none is saved.
            trafficLightSignal.CreatedBy = Preferences.Get("UserID", 0);
            var response = await ApiCall.GetTrafficLightsUrl(trafficLightSignal);
            IsBusy = false;
            if (response.ErrorCode == 0)
            {
                await MopupService.Instance.PushAsync(new PesticideListPopup(response.Data));
            }
            else
            {
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, response.ErrorMessage, null));
            }
        });

        public string TreatmentID { get; private set; }
        /// <summary>
        /// Expects "Title", "TreatmentId" as a string, and "IsMap". Both IsMap branches fetch
        /// values for the same treatment id and store them in Data. IsBusy is cleared in finally,
        /// so it ends false whether the load succeeds or throws.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            try
            {
                IsBusy = true;
                if (parameters.Count != 0)
                {
                    Title = parameters["Title"] as string;
                    TreatmentID = parameters["TreatmentId"] as string;
                    if (Convert.ToBoolean(parameters["IsMap"]))
                    {
                        var response = await ApiCall.GetTrafficLightValuesApi(TreatmentID);
                        if (response.ErrorCode == 0)
                        {
                            Data = response.Data;
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, response.ErrorMessage, null));
                        }
                    }
                    else
                    {
                        var response = await ApiCall.GetTrafficLightValuesApi(parameters["TreatmentId"] as string);
                        if (response.ErrorCode == 0)
                        {
                            Data = response.Data;
                        }
                        else
                        {
                            await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.Failed, response.ErrorMessage, null));
                        }
                    }
                    // Rows are built in a fixed order: human, birds, fish, honeybees, aquatic
                    // invertebrates, bumblebee. Each row's trafficLightTypes tag is what
                    // DetailsCommand later switches on.
                    Items = new ObservableCollection<HealthModel>();
                    // GetIndicator is called twice per row, once for the glyph and once for the
                    // colour; both calls give the same pair for the same value.
                    Items.Add(new HealthModel() { Text = AppResource.HumanHealth, Icon = "usericon.png", HelthIcon = GetIndicator(Data.Human).Item1, Color = GetIndicator(Data.Human).Item2, trafficLightTypes = (int)TrafficLightTypes.Human });
                    Items.Add(new HealthModel() { Text = AppResource.Birds, Icon = "Bird.png",HelthIcon = GetIndicator(Data.Birds).Item1, Color = GetIndicator(Data.Birds).Item2, trafficLightTypes = (int)TrafficLightTypes.Bird });
                    Items.Add(new HealthModel() { Text = AppResource.Fish, Icon = "fish.png", HelthIcon = GetIndicator(Data.Fish).Item1, Color = GetIndicator(Data.Fish).Item2, trafficLightTypes = (int)TrafficLightTypes.Fish });
                    Items.Add(new HealthModel() { Text = AppResource.Honeybees, Icon = "honeybee.jpeg", HelthIcon = GetIndicator(Data.Honeybee).Item1, Color = GetIndicator(Data.Honeybee).Item2, trafficLightTypes = (int)TrafficLightTypes.Bees });
                    Items.Add(new HealthModel() { Text = AppResource.AquaticInvertebrates, Icon = "daphne.png", HelthIcon = GetIndicator(Data.Invertebrates).Item1, Color = GetIndicator(Data.Invertebrates).Item2, trafficLightTypes = (int)TrafficLightTypes.Aquatic });
                    Items.Add(new HealthModel() { Text = AppResource.Bumblebee, Icon = "bumblebee.png",HelthIcon = GetIndicator(Data.Bumblebee).Item1, Color = GetIndicator(Data.Bumblebee).Item2, trafficLightTypes = (int)TrafficLightTypes.Bumblebee });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                IsBusy = false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        //1 red 2 yellow 3 green
        public Tuple<string,string> GetIndicator(int? value)
        {
            // Maps a signal value to a glyph and a colour hex. Values 1, 2 and 3 share one glyph
            // in red, yellow and green, while 4 uses a second glyph in yellow; for example, 2
            // gives the first glyph with yellow's hex.
            if(value != null)
            {
                switch (value)
                {
                    case 1:
                        return new Tuple<string, string>("\uf2d1", Colors.Red.ToHex());
                    case 2:
                        return new Tuple<string, string>("\uf2d1", Colors.Yellow.ToHex());
                    case 3:
                        return new Tuple<string, string>("\uf2d1", Colors.Green.ToHex());
                    case 4:
                        return new Tuple<string, string>("\uf2d5", Colors.Yellow.ToHex());
                }
            }
            // Null and any number outside 1 to 4 fall through to two empty strings, so the row
            // gets no glyph or colour.
            return new Tuple<string, string>("", "");
        }

    }
}
