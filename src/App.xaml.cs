/*
 * Sets up the app at launch: the constructor loads the XAML resources, opens the shared SQLite
 * database and creates its tables, picks the app theme, then applies the language saved in
 * preferences. These steps run in order inside one try block, so an exception in any step skips
 * the rest and is only written to the console. OnStart then starts App Center analytics and crash
 * reporting.
 */
using SQLite;
using System;
using rentaLix.Helpers;
using rentaLix.Model;

namespace rentaLix
{
    public partial class App : Application
    {
        /// <summary>
        /// Single connection shared across the app; it stays null until DatabaseInit runs in the
        /// constructor.
        /// </summary>
        public static SQLiteAsyncConnection Database;       

        public App()
        {
            try
            {
                InitializeComponent();


                DatabaseInit();
                // Display Mode Configration
                DisplayMode();

                // Get Data from Shared Perefernces and Replcae App.xaml Language Resource
                // Get Country and CountryCode Form SharedPreferneces
                string code = Preferences.Get("CountryCode", string.Empty);
                // With nothing saved, the country defaults to English and the code to an empty
                // string, and both go to the language helper.
                string country = Preferences.Get("Country", "English");
                CommanHelper.LanguageChangeHelper(new LanguageModel() { Country = country, CountryCode = code });

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// RequestedTheme yields Dark, Light or Unspecified, and only in the Unspecified case is
        /// the saved preference consulted.
        /// </summary>
        public void DisplayMode()
        {
            // App Current Requested Theme
            var currentMode = Current.RequestedTheme.ToString();
            // Displat Mode Condition
            if (currentMode == "Dark")
            {
                // Set Dark Them Style Sheet 
                Current.UserAppTheme = AppTheme.Dark;

            }
            else if (currentMode == "Light")
            {
                // Set Open Theme Style Sheet 
                Current.UserAppTheme = AppTheme.Light;

            }

            else
            {
                // Set Shared Perference Displat Mode
                Preferences.Set("IsDisplayMode", "No");

                // An unset or non-Dark DisplayMode preference falls back to the light theme.
                if (Preferences.Get("DisplayMode", "") == "Dark")
                {
                    // Set Dark Theme Apa Stylesheet
                    Current.UserAppTheme = AppTheme.Dark;

                }
                else
                {
                    // Set Light Theme App Stylesheet 
                    Current.UserAppTheme = AppTheme.Light;

                }
            }
        }
        public void DatabaseInit()
        {

            // The database file sits in the local application data folder; the true flag makes
            // sqlite-net store DateTime values as ticks.
            Database = new SQLiteAsyncConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AppDB.db3"), true);

            // Each CreateTableAsync creates the model's table or adds missing columns, and Wait
            // blocks until it finishes, so every table exists when the constructor returns.
            Database.CreateTableAsync<BeeKeeperModel>().Wait();

            Database.CreateTableAsync<QuickWithNotes>().Wait();

            Database.CreateTableAsync<ApiaryTreatmentModel>().Wait();

            Database.CreateTableAsync<ApiaryInspectionModel>().Wait();

            Database.CreateTableAsync<LostColonies>().Wait();

            Database.CreateTableAsync<ApiaryQueenModel>().Wait();

            Database.CreateTableAsync<ItemModel>().Wait();

            Database.CreateTableAsync<TemperamentModelNew>().Wait();

            Database.CreateTableAsync<HivesQrCodeModel>().Wait();

            Database.CreateTableAsync<LocalDBIndexModel>().Wait();

            Database.CreateTableAsync<TakePictureModel>().Wait();

            Database.CreateTableAsync<DotoListModel>().Wait();

            Database.CreateTableAsync<CSelectItem>().Wait();

            Database.CreateTableAsync<ApriesModel>().Wait();
            Database.CreateTableAsync<ItemModelNew>().Wait();

            Database.CreateTableAsync<HiveQrCode>().Wait();


        }

        protected override void OnStart()
        {
            base.OnStart();
            Microsoft.AppCenter.AppCenter.Start("android={Your Android App secret here};ios={Your iOS App secret here};macos={Your macOS App secret here};", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
        }
    }
}
