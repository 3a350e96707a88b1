namespace fentaTo.AppResource {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("fentaTo.AppResource.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string A6digitCodeMobileEmail {
            get {
                return ResourceManager.GetString("A6digitCodeMobileEmail", resourceCulture);
            }
        }
        
        internal static string A6digitCodeMobileEmail1 {
            get {
                return ResourceManager.GetString("A6digitCodeMobileEmail1", resourceCulture);
            }
        }
        
        internal static string A6digitCodeMobileNumber {
            get {
                return ResourceManager.GetString("A6digitCodeMobileNumber", resourceCulture);
            }
        }
        
        internal static string A6digitCodeMobileNumber1 {
            get {
                return ResourceManager.GetString("A6digitCodeMobileNumber1", resourceCulture);
            }
        }
        
        internal static string AccessCode {
            get {
                return ResourceManager.GetString("AccessCode", resourceCulture);
            }
        }
        
        internal static string AccountandSettings {
            get {
                return ResourceManager.GetString("AccountandSettings", resourceCulture);
            }
        }
        
        internal static string AccountUpdatedSuccessfuly {
            get {
                return ResourceManager.GetString("AccountUpdatedSuccessfuly", resourceCulture);
            }
        }
        
        internal static string AccountUpdatedSuccessfuly1 {
            get {
                return ResourceManager.GetString("AccountUpdatedSuccessfuly1", resourceCulture);
            }
        }
        
        internal static string ActiveDevice {
            get {
                return ResourceManager.GetString("ActiveDevice", resourceCulture);
            }
        }
        
        internal static string Activity {
            get {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }
        
        internal static string ActivitySummary {
            get {
                return ResourceManager.GetString("ActivitySummary", resourceCulture);
            }
        }
        
        internal static string Add_note {
            get {
                return ResourceManager.GetString("Add_note", resourceCulture);
            }
        }
        
        internal static string AddApiary {
            get {
                return ResourceManager.GetString("AddApiary", resourceCulture);
            }
        }
        
        internal static string AddHive {
            get {
                return ResourceManager.GetString("AddHive", resourceCulture);
            }
        }
        
        internal static string AddPicture {
            get {
                return ResourceManager.GetString("AddPicture", resourceCulture);
            }
        }
        
        internal static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        internal static string AddTreatment {
            get {
                return ResourceManager.GetString("AddTreatment", resourceCulture);
            }
        }
        
        internal static string Administration {
            get {
                return ResourceManager.GetString("Administration", resourceCulture);
            }
        }
        
        internal static string AdoptedSwarm {
            get {
                return ResourceManager.GetString("AdoptedSwarm", resourceCulture);
            }
        }
        
        internal static string Adoptthisswarm {
            get {
                return ResourceManager.GetString("Adoptthisswarm", resourceCulture);
            }
        }
        
        internal static string After_delete_this_account {
            get {
                return ResourceManager.GetString("After_delete_this_account", resourceCulture);
            }
        }
        
        internal static string AfterLogoutYouWillBeUnableToLoginAgain {
            get {
                return ResourceManager.GetString("AfterLogoutYouWillBeUnableToLoginAgain", resourceCulture);
            }
        }
        
        internal static string AfterLogoutYouWillBeUnableToLoginAgain1 {
            get {
                return ResourceManager.GetString("AfterLogoutYouWillBeUnableToLoginAgain1", resourceCulture);
            }
        }
        
        internal static string Afternoon {
            get {
                return ResourceManager.GetString("Afternoon", resourceCulture);
            }
        }
        
        internal static string Aggressive {
            get {
                return ResourceManager.GetString("Aggressive", resourceCulture);
            }
        }
        
        internal static string Aggressive1 {
            get {
                return ResourceManager.GetString("Aggressive1", resourceCulture);
            }
        }
        
        internal static string Alert {
            get {
                return ResourceManager.GetString("Alert", resourceCulture);
            }
        }
        
        internal static string alert_nonnativeceh_ac_uk {
            get {
                return ResourceManager.GetString("alert_nonnativeceh_ac_uk", resourceCulture);
            }
        }
        
        internal static string AlertsReceived {
            get {
                return ResourceManager.GetString("AlertsReceived", resourceCulture);
            }
        }
        
        internal static string alreadyselectedGPS {
            get {
                return ResourceManager.GetString("alreadyselectedGPS", resourceCulture);
            }
        }
        
        internal static string alreadyverification {
            get {
                return ResourceManager.GetString("alreadyverification", resourceCulture);
            }
        }
        
        internal static string alreadyverificationNew {
            get {
                return ResourceManager.GetString("alreadyverificationNew", resourceCulture);
            }
        }
        
        internal static string andmobilenumber {
            get {
                return ResourceManager.GetString("andmobilenumber", resourceCulture);
            }
        }
        
        internal static string andmobilenumber1 {
            get {
                return ResourceManager.GetString("andmobilenumber1", resourceCulture);
            }
        }
        
        internal static string ApearOn {
            get {
                return ResourceManager.GetString("ApearOn", resourceCulture);
            }
        }
        
        internal static string Apiaries {
            get {
                return ResourceManager.GetString("Apiaries", resourceCulture);
            }
        }
        
        internal static string Apiary {
            get {
                return ResourceManager.GetString("Apiary", resourceCulture);
            }
        }
        
        internal static string ApiarycontactBeeWatch {
            get {
                return ResourceManager.GetString("ApiarycontactBeeWatch", resourceCulture);
            }
        }
        
        internal static string ApiaryHiverequird {
            get {
                return ResourceManager.GetString("ApiaryHiverequird", resourceCulture);
            }
        }
        
        internal static string ApiaryName {
            get {
                return ResourceManager.GetString("ApiaryName", resourceCulture);
            }
        }
        
        internal static string App {
            get {
                return ResourceManager.GetString("App", resourceCulture);
            }
        }
        
        internal static string Applytoall {
            get {
                return ResourceManager.GetString("Applytoall", resourceCulture);
            }
        }
        
        internal static string April {
            get {
                return ResourceManager.GetString("April", resourceCulture);
            }
        }
        
        internal static string AquaticInvertebrates {
            get {
                return ResourceManager.GetString("AquaticInvertebrates", resourceCulture);
            }
        }
        
        internal static string Asian_European_Hornet {
            get {
                return ResourceManager.GetString("Asian_European_Hornet", resourceCulture);
            }
        }
        
        internal static string Asian_hornet {
            get {
                return ResourceManager.GetString("Asian_hornet", resourceCulture);
            }
        }
        
        internal static string at {
            get {
                return ResourceManager.GetString("at", resourceCulture);
            }
        }
        
        internal static string atleastoneimage {
            get {
                return ResourceManager.GetString("atleastoneimage", resourceCulture);
            }
        }
        
        internal static string AudioVideoploadingInBackground {
            get {
                return ResourceManager.GetString("AudioVideoploadingInBackground", resourceCulture);
            }
        }
        
        internal static string August {
            get {
                return ResourceManager.GetString("August", resourceCulture);
            }
        }
        
        internal static string Average {
            get {
                return ResourceManager.GetString("Average", resourceCulture);
            }
        }
        
        internal static string Average1 {
            get {
                return ResourceManager.GetString("Average1", resourceCulture);
            }
        }
        
        internal static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        internal static string beGPSonly {
            get {
                return ResourceManager.GetString("beGPSonly", resourceCulture);
            }
        }
        
        internal static string Birds {
            get {
                return ResourceManager.GetString("Birds", resourceCulture);
            }
        }
        
        internal static string Body {
            get {
                return ResourceManager.GetString("Body", resourceCulture);
            }
        }
        
        internal static string Both {
            get {
                return ResourceManager.GetString("Both", resourceCulture);
            }
        }
        
        internal static string Bumblebee {
            get {
                return ResourceManager.GetString("Bumblebee", resourceCulture);
            }
        }
        
        internal static string Camera {
            get {
                return ResourceManager.GetString("Camera", resourceCulture);
            }
        }
        
        internal static string CameraPermission {
            get {
                return ResourceManager.GetString("CameraPermission", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string CancelRequest {
            get {
                return ResourceManager.GetString("CancelRequest", resourceCulture);
            }
        }
        
        internal static string CancelRequest1 {
            get {
                return ResourceManager.GetString("CancelRequest1", resourceCulture);
            }
        }
        
        internal static string ChangeLanguage {
            get {
                return ResourceManager.GetString("ChangeLanguage", resourceCulture);
            }
        }
        
        internal static string ChangeLocationAccuarcy {
            get {
                return ResourceManager.GetString("ChangeLocationAccuarcy", resourceCulture);
            }
        }
        
        internal static string ChangeNotification {
            get {
                return ResourceManager.GetString("ChangeNotification", resourceCulture);
            }
        }
        
        internal static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        internal static string CheckLocationAccuarcy {
            get {
                return ResourceManager.GetString("CheckLocationAccuarcy", resourceCulture);
            }
        }
        
        internal static string CheckNotification {
            get {
                return ResourceManager.GetString("CheckNotification", resourceCulture);
            }
        }
        
        internal static string Checkyourinternetconnection {
            get {
                return ResourceManager.GetString("Checkyourinternetconnection", resourceCulture);
            }
        }
        
        internal static string Click_here_to_view_invasive_species {
            get {
                return ResourceManager.GetString("Click_here_to_view_invasive_species", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string CloseToDo {
            get {
                return ResourceManager.GetString("CloseToDo", resourceCulture);
            }
        }
        
        internal static string Collect_current_weather_report {
            get {
                return ResourceManager.GetString("Collect_current_weather_report", resourceCulture);
            }
        }
        
        internal static string CollectionResult {
            get {
                return ResourceManager.GetString("CollectionResult", resourceCulture);
            }
        }
        
        internal static string Colonies {
            get {
                return ResourceManager.GetString("Colonies", resourceCulture);
            }
        }
        
        internal static string Colonycompletebutdead {
            get {
                return ResourceManager.GetString("Colonycompletebutdead", resourceCulture);
            }
        }
        
        internal static string ColonyLoss {
            get {
                return ResourceManager.GetString("ColonyLoss", resourceCulture);
            }
        }
        
        internal static string ColonyLossdetailshasbeesaved {
            get {
                return ResourceManager.GetString("ColonyLossdetailshasbeesaved", resourceCulture);
            }
        }
        
        internal static string Colonyunsustainable {
            get {
                return ResourceManager.GetString("Colonyunsustainable", resourceCulture);
            }
        }
        
        internal static string Compassfeaturenot {
            get {
                return ResourceManager.GetString("Compassfeaturenot", resourceCulture);
            }
        }
        
        internal static string CompleteRegistration {
            get {
                return ResourceManager.GetString("CompleteRegistration", resourceCulture);
            }
        }
        
        internal static string CompleteRegistration1 {
            get {
                return ResourceManager.GetString("CompleteRegistration1", resourceCulture);
            }
        }
        
        internal static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        internal static string Confirm1 {
            get {
                return ResourceManager.GetString("Confirm1", resourceCulture);
            }
        }
        
        internal static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        internal static string ConfirmNewpassword {
            get {
                return ResourceManager.GetString("ConfirmNewpassword", resourceCulture);
            }
        }
        
        internal static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }
        
        internal static string Confirmpasswordcantbeempty {
            get {
                return ResourceManager.GetString("Confirmpasswordcantbeempty", resourceCulture);
            }
        }
        
        internal static string ConfirmPasswordempty {
            get {
                return ResourceManager.GetString("ConfirmPasswordempty", resourceCulture);
            }
        }
        
        internal static string ConfirmpasswordSame {
            get {
                return ResourceManager.GetString("ConfirmpasswordSame", resourceCulture);
            }
        }
        
        internal static string ConfirmRequest {
            get {
                return ResourceManager.GetString("ConfirmRequest", resourceCulture);
            }
        }
        
        internal static string Contact {
            get {
                return ResourceManager.GetString("Contact", resourceCulture);
            }
        }
        
        internal static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        internal static string Continuewithinspection {
            get {
                return ResourceManager.GetString("Continuewithinspection", resourceCulture);
            }
        }
        
        internal static string CopyrightUniversityofHertfordshire {
            get {
                return ResourceManager.GetString("CopyrightUniversityofHertfordshire", resourceCulture);
            }
        }
        
        internal static string CopyrightuWatch {
            get {
                return ResourceManager.GetString("CopyrightuWatch", resourceCulture);
            }
        }
        
        internal static string coun {
            get {
                return ResourceManager.GetString("coun", resourceCulture);
            }
        }
        
        internal static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        internal static string CreateApiary {
            get {
                return ResourceManager.GetString("CreateApiary", resourceCulture);
            }
        }
        
        internal static string CurrentApiary {
            get {
                return ResourceManager.GetString("CurrentApiary", resourceCulture);
            }
        }
        
        internal static string CurrentCollection {
            get {
                return ResourceManager.GetString("CurrentCollection", resourceCulture);
            }
        }
        
        internal static string CurrentDevice {
            get {
                return ResourceManager.GetString("CurrentDevice", resourceCulture);
            }
        }
        
        internal static string CurrentPassword {
            get {
                return ResourceManager.GetString("CurrentPassword", resourceCulture);
            }
        }
        
        internal static string Currentpasswordcantbeempty {
            get {
                return ResourceManager.GetString("Currentpasswordcantbeempty", resourceCulture);
            }
        }
        
        internal static string CurrentPasswordisnotvalid {
            get {
                return ResourceManager.GetString("CurrentPasswordisnotvalid", resourceCulture);
            }
        }
        
        internal static string DarkMode {
            get {
                return ResourceManager.GetString("DarkMode", resourceCulture);
            }
        }
        
        internal static string DataSavedSucessfully {
            get {
                return ResourceManager.GetString("DataSavedSucessfully", resourceCulture);
            }
        }
        
        internal static string DataSavedSucessfully1 {
            get {
                return ResourceManager.GetString("DataSavedSucessfully1", resourceCulture);
            }
        }

        internal static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }

        internal static string DateOfBirthIncorrect {
            get {
                return ResourceManager.GetString("DateOfBirthIncorrect", resourceCulture);
            }
        }
        
        internal static string DateOfBirthIncorrect1 {
            get {
                return ResourceManager.GetString("DateOfBirthIncorrect1", resourceCulture);
            }
        }
        
        internal static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        internal static string DeadDying {
            get {
                return ResourceManager.GetString("DeadDying", resourceCulture);
            }
        }
        
        internal static string December {
            get {
                return ResourceManager.GetString("December", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        internal static string deletethisTreatment {
            get {
                return ResourceManager.GetString("deletethisTreatment", resourceCulture);
            }
        }
        
        internal static string DeletingHorse {
            get {
                return ResourceManager.GetString("DeletingHorse", resourceCulture);
            }
        }
        
        internal static string DeletingMessages {
            get {
                return ResourceManager.GetString("DeletingMessages", resourceCulture);
            }
        }
        
        internal static string DeletingTack {
            get {
                return ResourceManager.GetString("DeletingTack", resourceCulture);
            }
        }
        
        internal static string Deregister {
            get {
                return ResourceManager.GetString("Deregister", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string Description1 {
            get {
                return ResourceManager.GetString("Description1", resourceCulture);
            }
        }
        
        internal static string DescriptionReason {
            get {
                return ResourceManager.GetString("DescriptionReason", resourceCulture);
            }
        }
        
        internal static string DestinationPostCode {
            get {
                return ResourceManager.GetString("DestinationPostCode", resourceCulture);
            }
        }
        
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        internal static string developedinconjunction {
            get {
                return ResourceManager.GetString("developedinconjunction", resourceCulture);
            }
        }
        
        internal static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        internal static string DisplayMode {
            get {
                return ResourceManager.GetString("DisplayMode", resourceCulture);
            }
        }
        
        internal static string Do_it_later {
            get {
                return ResourceManager.GetString("Do_it_later", resourceCulture);
            }
        }
        
        internal static string Do_you_want_delete_your_account {
            get {
                return ResourceManager.GetString("Do_you_want_delete_your_account", resourceCulture);
            }
        }
        
        internal static string Do_you_want_to_Disable_two_step_verification {
            get {
                return ResourceManager.GetString("Do_you_want_to_Disable_two_step_verification", resourceCulture);
            }
        }
        
        internal static string Do_you_want_to_Enable_two_step_verification {
            get {
                return ResourceManager.GetString("Do_you_want_to_Enable_two_step_verification", resourceCulture);
            }
        }
        
        internal static string DOB {
            get {
                return ResourceManager.GetString("DOB", resourceCulture);
            }
        }
        
        internal static string DodgyGear {
            get {
                return ResourceManager.GetString("DodgyGear", resourceCulture);
            }
        }
        
        internal static string DodgyImage {
            get {
                return ResourceManager.GetString("DodgyImage", resourceCulture);
            }
        }
        
        internal static string Doitlater {
            get {
                return ResourceManager.GetString("Doitlater", resourceCulture);
            }
        }
        
        internal static string Doitlater1 {
            get {
                return ResourceManager.GetString("Doitlater1", resourceCulture);
            }
        }
        
        internal static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        internal static string DoNotShowMeAgain {
            get {
                return ResourceManager.GetString("DoNotShowMeAgain", resourceCulture);
            }
        }
        
        internal static string Dontshowme {
            get {
                return ResourceManager.GetString("Dontshowme", resourceCulture);
            }
        }
        
        internal static string DontShowPopupMessage {
            get {
                return ResourceManager.GetString("DontShowPopupMessage", resourceCulture);
            }
        }
        
        internal static string DownloadingLocalData {
            get {
                return ResourceManager.GetString("DownloadingLocalData", resourceCulture);
            }
        }
        
        internal static string DownloadingLocalData1 {
            get {
                return ResourceManager.GetString("DownloadingLocalData1", resourceCulture);
            }
        }
        
        internal static string Doyou {
            get {
                return ResourceManager.GetString("Doyou", resourceCulture);
            }
        }
        
        internal static string Doyou1 {
            get {
                return ResourceManager.GetString("Doyou1", resourceCulture);
            }
        }
        
        internal static string Doyouwantsavecolonylossdetails {
            get {
                return ResourceManager.GetString("Doyouwantsavecolonylossdetails", resourceCulture);
            }
        }
        
        internal static string DoyouwantsaveTreatmentdetails {
            get {
                return ResourceManager.GetString("DoyouwantsaveTreatmentdetails", resourceCulture);
            }
        }
        
        internal static string DoYouWantTakePicture {
            get {
                return ResourceManager.GetString("DoYouWantTakePicture", resourceCulture);
            }
        }
        
        internal static string DoYouWantTakePicture1 {
            get {
                return ResourceManager.GetString("DoYouWantTakePicture1", resourceCulture);
            }
        }
        
        internal static string Doyouwanttocollecthisswar {
            get {
                return ResourceManager.GetString("Doyouwanttocollecthisswar", resourceCulture);
            }
        }
        
        internal static string DoYouWantToLogout {
            get {
                return ResourceManager.GetString("DoYouWantToLogout", resourceCulture);
            }
        }
        
        internal static string DoYouWantToLogout1 {
            get {
                return ResourceManager.GetString("DoYouWantToLogout1", resourceCulture);
            }
        }
        
        internal static string Doyouwanttomovehive {
            get {
                return ResourceManager.GetString("Doyouwanttomovehive", resourceCulture);
            }
        }
        
        internal static string DoYouWantToRecordWeather {
            get {
                return ResourceManager.GetString("DoYouWantToRecordWeather", resourceCulture);
            }
        }

        internal static string DoYouWantToTakePicHive {
            get {
                return ResourceManager.GetString("DoYouWantToTakePicHive", resourceCulture);
            }
        }
        
        internal static string Draft {
            get {
                return ResourceManager.GetString("Draft", resourceCulture);
            }
        }
        
        internal static string DueDate {
            get {
                return ResourceManager.GetString("DueDate", resourceCulture);
            }
        }
        
        internal static string EditAccount {
            get {
                return ResourceManager.GetString("EditAccount", resourceCulture);
            }
        }
        
        internal static string EditProfile {
            get {
                return ResourceManager.GetString("EditProfile", resourceCulture);
            }
        }
        
        internal static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        internal static string EmailAddress {
            get {
                return ResourceManager.GetString("EmailAddress", resourceCulture);
            }
        }
        
        internal static string EmailandConfirmEmaildonotmatch {
            get {
                return ResourceManager.GetString("EmailandConfirmEmaildonotmatch", resourceCulture);
            }
        }
        
        internal static string EmailConfirm {
            get {
                return ResourceManager.GetString("EmailConfirm", resourceCulture);
            }
        }
        
        internal static string emailverificationcode {
            get {
                return ResourceManager.GetString("emailverificationcode", resourceCulture);
            }
        }
        
        internal static string Enable_it {
            get {
                return ResourceManager.GetString("Enable_it", resourceCulture);
            }
        }
        
        internal static string enterAddress {
            get {
                return ResourceManager.GetString("enterAddress", resourceCulture);
            }
        }
        
        internal static string enteratleast8 {
            get {
                return ResourceManager.GetString("enteratleast8", resourceCulture);
            }
        }
        
        internal static string EnterFirstName {
            get {
                return ResourceManager.GetString("EnterFirstName", resourceCulture);
            }
        }
        
        internal static string Enterhere {
            get {
                return ResourceManager.GetString("Enterhere", resourceCulture);
            }
        }
        
        internal static string EnterLastName {
            get {
                return ResourceManager.GetString("EnterLastName", resourceCulture);
            }
        }
        
        internal static string EnternumberofHecters {
            get {
                return ResourceManager.GetString("EnternumberofHecters", resourceCulture);
            }
        }
        
        internal static string EnterPastDate {
            get {
                return ResourceManager.GetString("EnterPastDate", resourceCulture);
            }
        }
        
        internal static string EnterPostCode {
            get {
                return ResourceManager.GetString("EnterPostCode", resourceCulture);
            }
        }
        
        internal static string EnterRegistration {
            get {
                return ResourceManager.GetString("EnterRegistration", resourceCulture);
            }
        }
        
        internal static string enteryourMobileNumber {
            get {
                return ResourceManager.GetString("enteryourMobileNumber", resourceCulture);
            }
        }
        
        internal static string Environmentalobservation {
            get {
                return ResourceManager.GetString("Environmentalobservation", resourceCulture);
            }
        }
        
        internal static string EnvironmentalRecords {
            get {
                return ResourceManager.GetString("EnvironmentalRecords", resourceCulture);
            }
        }
        
        internal static string EquineID {
            get {
                return ResourceManager.GetString("EquineID", resourceCulture);
            }
        }
        
        internal static string Evening {
            get {
                return ResourceManager.GetString("Evening", resourceCulture);
            }
        }
        
        internal static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        internal static string ExpiryDate {
            get {
                return ResourceManager.GetString("ExpiryDate", resourceCulture);
            }
        }
        
        internal static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        internal static string February {
            get {
                return ResourceManager.GetString("February", resourceCulture);
            }
        }
        
        internal static string Feedback {
            get {
                return ResourceManager.GetString("Feedback", resourceCulture);
            }
        }
        
        internal static string Feedback1 {
            get {
                return ResourceManager.GetString("Feedback1", resourceCulture);
            }
        }
        
        internal static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }
        
        internal static string fillalldetails {
            get {
                return ResourceManager.GetString("fillalldetails", resourceCulture);
            }
        }
        
        internal static string fillallinformation {
            get {
                return ResourceManager.GetString("fillallinformation", resourceCulture);
            }
        }
        
        internal static string FillDescription {
            get {
                return ResourceManager.GetString("FillDescription", resourceCulture);
            }
        }
        
        internal static string fillUnique {
            get {
                return ResourceManager.GetString("fillUnique", resourceCulture);
            }
        }
        
        internal static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        internal static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        internal static string Fish {
            get {
                return ResourceManager.GetString("Fish", resourceCulture);
            }
        }
        
        internal static string ForgotLogin {
            get {
                return ResourceManager.GetString("ForgotLogin", resourceCulture);
            }
        }
        
        internal static string Forgotpassword {
            get {
                return ResourceManager.GetString("Forgotpassword", resourceCulture);
            }
        }
        
        internal static string forwardamessage {
            get {
                return ResourceManager.GetString("forwardamessage", resourceCulture);
            }
        }
        
        internal static string Found {
            get {
                return ResourceManager.GetString("Found", resourceCulture);
            }
        }
        
        internal static string Frames {
            get {
                return ResourceManager.GetString("Frames", resourceCulture);
            }
        }
        
        internal static string from {
            get {
                return ResourceManager.GetString("from", resourceCulture);
            }
        }
        
        internal static string Fromm {
            get {
                return ResourceManager.GetString("Fromm", resourceCulture);
            }
        }
        
        internal static string Fromm1 {
            get {
                return ResourceManager.GetString("Fromm1", resourceCulture);
            }
        }
        
        internal static string FullContactdetails {
            get {
                return ResourceManager.GetString("FullContactdetails", resourceCulture);
            }
        }
        
        internal static string FullInspection {
            get {
                return ResourceManager.GetString("FullInspection", resourceCulture);
            }
        }
        
        internal static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }
        
        internal static string Gallery {
            get {
                return ResourceManager.GetString("Gallery", resourceCulture);
            }
        }
        
        internal static string Gender {
            get {
                return ResourceManager.GetString("Gender", resourceCulture);
            }
        }
        
        internal static string GettingLocation {
            get {
                return ResourceManager.GetString("GettingLocation", resourceCulture);
            }
        }
        
        internal static string Glossary {
            get {
                return ResourceManager.GetString("Glossary", resourceCulture);
            }
        }
        
        internal static string GoBack {
            get {
                return ResourceManager.GetString("GoBack", resourceCulture);
            }
        }
        
        internal static string Good {
            get {
                return ResourceManager.GetString("Good", resourceCulture);
            }
        }

        internal static string Good1 {
            get {
                return ResourceManager.GetString("Good1", resourceCulture);
            }
        }
        
        internal static string GPS {
            get {
                return ResourceManager.GetString("GPS", resourceCulture);
            }
        }
        
        internal static string Hangon {
            get {
                return ResourceManager.GetString("Hangon", resourceCulture);
            }
        }
        
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        internal static string Help_and_Support {
            get {
                return ResourceManager.GetString("Help and Support", resourceCulture);
            }
        }
        
        internal static string HelpandSupport {
            get {
                return ResourceManager.GetString("HelpandSupport", resourceCulture);
            }
        }
        
        internal static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
        
        internal static string HistoryAndRecordsForPreviousColonyRemoved {
            get {
                return ResourceManager.GetString("HistoryAndRecordsForPreviousColonyRemoved", resourceCulture);
            }
        }
        
        internal static string HistoryAndRecordsForPreviousColonyRemoved1 {
            get {
                return ResourceManager.GetString("HistoryAndRecordsForPreviousColonyRemoved1", resourceCulture);
            }
        }
        
        internal static string Hive {
            get {
                return ResourceManager.GetString("Hive", resourceCulture);
            }
        }
        
        internal static string Hivedetailshasbeensavedsuccessfully {
            get {
                return ResourceManager.GetString("Hivedetailshasbeensavedsuccessfully", resourceCulture);
            }
        }
        
        internal static string HiveHistory {
            get {
                return ResourceManager.GetString("HiveHistory", resourceCulture);
            }
        }
        
        internal static string Hivemovesuccessfully {
            get {
                return ResourceManager.GetString("Hivemovesuccessfully", resourceCulture);
            }
        }
        
        internal static string HiveNo {
            get {
                return ResourceManager.GetString("HiveNo", resourceCulture);
            }
        }
        
        internal static string HiveNo1 {
            get {
                return ResourceManager.GetString("HiveNo1", resourceCulture);
            }
        }
        
        internal static string HiveNumber {
            get {
                return ResourceManager.GetString("HiveNumber", resourceCulture);
            }
        }
        
        internal static string Holdanddrag {
            get {
                return ResourceManager.GetString("Holdanddrag", resourceCulture);
            }
        }
        
        internal static string Holdyourphon {
            get {
                return ResourceManager.GetString("Holdyourphon", resourceCulture);
            }
        }
        
        internal static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        internal static string Honeybees {
            get {
                return ResourceManager.GetString("Honeybees", resourceCulture);
            }
        }
        
        internal static string HoneyHarvest {
            get {
                return ResourceManager.GetString("HoneyHarvest", resourceCulture);
            }
        }
        
        internal static string HorseDetails {
            get {
                return ResourceManager.GetString("HorseDetails", resourceCulture);
            }
        }
        
        internal static string HorsedetailSave {
            get {
                return ResourceManager.GetString("HorsedetailSave", resourceCulture);
            }
        }
        
        internal static string HorsedetailUpdated {
            get {
                return ResourceManager.GetString("HorsedetailUpdated", resourceCulture);
            }
        }
        
        internal static string HorseImage {
            get {
                return ResourceManager.GetString("HorseImage", resourceCulture);
            }
        }
        
        internal static string Horseisdeleted {
            get {
                return ResourceManager.GetString("Horseisdeleted", resourceCulture);
            }
        }
        
        internal static string Horseisreported {
            get {
                return ResourceManager.GetString("Horseisreported", resourceCulture);
            }
        }
        
        internal static string Horseownership {
            get {
                return ResourceManager.GetString("Horseownership", resourceCulture);
            }
        }
        
        internal static string Horses {
            get {
                return ResourceManager.GetString("Horses", resourceCulture);
            }
        }
        
        internal static string HorseType {
            get {
                return ResourceManager.GetString("HorseType", resourceCulture);
            }
        }
        
        internal static string HorseType1 {
            get {
                return ResourceManager.GetString("HorseType1", resourceCulture);
            }
        }
        
        internal static string HumanHealth {
            get {
                return ResourceManager.GetString("HumanHealth", resourceCulture);
            }
        }
        
        internal static string Hybrid {
            get {
                return ResourceManager.GetString("Hybrid", resourceCulture);
            }
        }
        
        internal static string IDNumber {
            get {
                return ResourceManager.GetString("IDNumber", resourceCulture);
            }
        }
        
        internal static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        internal static string ImagePreview {
            get {
                return ResourceManager.GetString("ImagePreview", resourceCulture);
            }
        }
        
        internal static string Inbox {
            get {
                return ResourceManager.GetString("Inbox", resourceCulture);
            }
        }
        
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        internal static string InsideHive {
            get {
                return ResourceManager.GetString("InsideHive", resourceCulture);
            }
        }
        
        internal static string Inspection {
            get {
                return ResourceManager.GetString("Inspection", resourceCulture);
            }
        }
        
        internal static string Inspectiondetailshavebeensaved {
            get {
                return ResourceManager.GetString("Inspectiondetailshavebeensaved", resourceCulture);
            }
        }
        
        internal static string insuredswarmcollector {
            get {
                return ResourceManager.GetString("insuredswarmcollector", resourceCulture);
            }
        }
        
        internal static string InternetMessage {
            get {
                return ResourceManager.GetString("InternetMessage", resourceCulture);
            }
        }
        
        internal static string InternetMessage1 {
            get {
                return ResourceManager.GetString("InternetMessage1", resourceCulture);
            }
        }
        
        internal static string InvalidQrCodeIfNewThenPleaselogin {
            get {
                return ResourceManager.GetString("InvalidQrCodeIfNewThenPleaselogin", resourceCulture);
            }
        }
        
        internal static string InvalidQrCodeIfNewThenPleaselogin1 {
            get {
                return ResourceManager.GetString("InvalidQrCodeIfNewThenPleaselogin1", resourceCulture);
            }
        }
        
        internal static string Invasive_species {
            get {
                return ResourceManager.GetString("Invasive_species", resourceCulture);
            }
        }
        
        internal static string InvasiveSpecies {
            get {
                return ResourceManager.GetString("InvasiveSpecies", resourceCulture);
            }
        }
        
        internal static string Issue {
            get {
                return ResourceManager.GetString("Issue", resourceCulture);
            }
        }
        
        internal static string Issue1 {
            get {
                return ResourceManager.GetString("Issue1", resourceCulture);
            }
        }
        
        internal static string January {
            get {
                return ResourceManager.GetString("January", resourceCulture);
            }
        }
        
        internal static string July {
            get {
                return ResourceManager.GetString("July", resourceCulture);
            }
        }
        
        internal static string June {
            get {
                return ResourceManager.GetString("June", resourceCulture);
            }
        }
        
        internal static string Landowner {
            get {
                return ResourceManager.GetString("Landowner", resourceCulture);
            }
        }
        
        internal static string LandownerName {
            get {
                return ResourceManager.GetString("LandownerName", resourceCulture);
            }
        }
        
        internal static string LandownerTelephone {
            get {
                return ResourceManager.GetString("LandownerTelephone", resourceCulture);
            }
        }
        
        internal static string LastInspected {
            get {
                return ResourceManager.GetString("LastInspected", resourceCulture);
            }
        }
        
        internal static string Lastlogin {
            get {
                return ResourceManager.GetString("Lastlogin", resourceCulture);
            }
        }
        
        internal static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        internal static string Lat {
            get {
                return ResourceManager.GetString("Lat", resourceCulture);
            }
        }
        
        internal static string Later {
            get {
                return ResourceManager.GetString("Later", resourceCulture);
            }
        }
        
        internal static string Loadingalert {
            get {
                return ResourceManager.GetString("Loadingalert", resourceCulture);
            }
        }
        
        internal static string LoadingMessages {
            get {
                return ResourceManager.GetString("LoadingMessages", resourceCulture);
            }
        }
        
        internal static string LocalData {
            get {
                return ResourceManager.GetString("LocalData", resourceCulture);
            }
        }
        
        internal static string LocalData1 {
            get {
                return ResourceManager.GetString("LocalData1", resourceCulture);
            }
        }
        
        internal static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        internal static string Locationn {
            get {
                return ResourceManager.GetString("Locationn", resourceCulture);
            }
        }
        
        internal static string LocationOnly {
            get {
                return ResourceManager.GetString("LocationOnly", resourceCulture);
            }
        }
        
        internal static string LocationPermission {
            get {
                return ResourceManager.GetString("LocationPermission", resourceCulture);
            }
        }
        
        internal static string LocationPostCode {
            get {
                return ResourceManager.GetString("LocationPostCode", resourceCulture);
            }
        }
        
        internal static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        internal static string logininprocessing {
            get {
                return ResourceManager.GetString("logininprocessing", resourceCulture);
            }
        }
        
        internal static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        internal static string Long {
            get {
                return ResourceManager.GetString("Long", resourceCulture);
            }
        }

        internal static string Lost {
            get {
                return ResourceManager.GetString("Lost", resourceCulture);
            }
        }
        
        internal static string Make {
            get {
                return ResourceManager.GetString("Make", resourceCulture);
            }
        }
        
        internal static string Maker {
            get {
                return ResourceManager.GetString("Maker", resourceCulture);
            }
        }
        
        internal static string MakesureWiFi {
            get {
                return ResourceManager.GetString("MakesureWiFi", resourceCulture);
            }
        }
        
        internal static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }
        
        internal static string Map {
            get {
                return ResourceManager.GetString("Map", resourceCulture);
            }
        }
        
        internal static string March {
            get {
                return ResourceManager.GetString("March", resourceCulture);
            }
        }
        
        internal static string MarkasRead {
            get {
                return ResourceManager.GetString("MarkasRead", resourceCulture);
            }
        }
        
        internal static string May {
            get {
                return ResourceManager.GetString("May", resourceCulture);
            }
        }
        
        internal static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }
        
        internal static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        internal static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        internal static string MessageDetails {
            get {
                return ResourceManager.GetString("MessageDetails", resourceCulture);
            }
        }
        
        internal static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        internal static string Messagesaved {
            get {
                return ResourceManager.GetString("Messagesaved", resourceCulture);
            }
        }
        
        internal static string Messagesent {
            get {
                return ResourceManager.GetString("Messagesent", resourceCulture);
            }
        }
        
        internal static string Messagesentsuccessfully {
            get {
                return ResourceManager.GetString("Messagesentsuccessfully", resourceCulture);
            }
        }
        
        internal static string MessageToSupport {
            get {
                return ResourceManager.GetString("MessageToSupport", resourceCulture);
            }
        }
        
        internal static string MicrophonesPermission {
            get {
                return ResourceManager.GetString("MicrophonesPermission", resourceCulture);
            }
        }
        
        internal static string Mobile {
            get {
                return ResourceManager.GetString("Mobile", resourceCulture);
            }
        }
        
        internal static string MobileNo1 {
            get {
                return ResourceManager.GetString("MobileNo1", resourceCulture);
            }
        }
        
        internal static string MobileNo2 {
            get {
                return ResourceManager.GetString("MobileNo2", resourceCulture);
            }
        }
        
        internal static string MobileNumber {
            get {
                return ResourceManager.GetString("MobileNumber", resourceCulture);
            }
        }
        
        internal static string MobileNumbervalid {
            get {
                return ResourceManager.GetString("MobileNumbervalid", resourceCulture);
            }
        }
        
        internal static string MoboleNumber1New {
            get {
                return ResourceManager.GetString("MoboleNumber1New", resourceCulture);
            }
        }
        
        internal static string MoboleNumber2New {
            get {
                return ResourceManager.GetString("MoboleNumber2New", resourceCulture);
            }
        }
        
        internal static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        internal static string Months {
            get {
                return ResourceManager.GetString("Months", resourceCulture);
            }
        }
        
        internal static string Morning {
            get {
                return ResourceManager.GetString("Morning", resourceCulture);
            }
        }
        
        internal static string MovedTo {
            get {
                return ResourceManager.GetString("MovedTo", resourceCulture);
            }
        }
        
        internal static string MoveHive {
            get {
                return ResourceManager.GetString("MoveHive", resourceCulture);
            }
        }
        
        internal static string MoveHiveTo {
            get {
                return ResourceManager.GetString("MoveHiveTo", resourceCulture);
            }
        }
        
        internal static string MyAccount {
            get {
                return ResourceManager.GetString("MyAccount", resourceCulture);
            }
        }
        
        internal static string MyApiary {
            get {
                return ResourceManager.GetString("MyApiary", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string NavigatingTheScreen {
            get {
                return ResourceManager.GetString("NavigatingTheScreen", resourceCulture);
            }
        }
        
        internal static string NavigatingTheScreens {
            get {
                return ResourceManager.GetString("NavigatingTheScreens", resourceCulture);
            }
        }
        
        internal static string NavigationTheScreens {
            get {
                return ResourceManager.GetString("NavigationTheScreens", resourceCulture);
            }
        }
        
        internal static string NeUserRegistration {
            get {
                return ResourceManager.GetString("NeUserRegistration", resourceCulture);
            }
        }
        
        internal static string NewApiaryCreatedSuccessfully {
            get {
                return ResourceManager.GetString("NewApiaryCreatedSuccessfully", resourceCulture);
            }
        }
        
        internal static string NewApiaryCreatedSuccessfully1 {
            get {
                return ResourceManager.GetString("NewApiaryCreatedSuccessfully1", resourceCulture);
            }
        }
        
        internal static string NewAppUpdate {
            get {
                return ResourceManager.GetString("NewAppUpdate", resourceCulture);
            }
        }
        
        internal static string NewMessage {
            get {
                return ResourceManager.GetString("NewMessage", resourceCulture);
            }
        }
        
        internal static string NewPassword {
            get {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }
        
        internal static string Newpasswordcanempty {
            get {
                return ResourceManager.GetString("Newpasswordcanempty", resourceCulture);
            }
        }
        
        internal static string NewUpdate {
            get {
                return ResourceManager.GetString("NewUpdate", resourceCulture);
            }
        }
        
        internal static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        internal static string Night {
            get {
                return ResourceManager.GetString("Night", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string No_Internet {
            get {
                return ResourceManager.GetString("No Internet", resourceCulture);
            }
        }
        
        internal static string no_iWas_requests {
            get {
                return ResourceManager.GetString("no_iWas_requests", resourceCulture);
            }
        }
        
        internal static string no_iWas_requests1 {
            get {
                return ResourceManager.GetString("no_iWas_requests1", resourceCulture);
            }
        }
        
        internal static string NoDataInLocal {
            get {
                return ResourceManager.GetString("NoDataInLocal", resourceCulture);
            }
        }
        
        internal static string NoImage {
            get {
                return ResourceManager.GetString("NoImage", resourceCulture);
            }
        }
        
        internal static string NoInternetConnection {
            get {
                return ResourceManager.GetString("NoInternetConnection", resourceCulture);
            }
        }
        
        internal static string NoMessages {
            get {
                return ResourceManager.GetString("NoMessages", resourceCulture);
            }
        }
        
        internal static string NoMessagess {
            get {
                return ResourceManager.GetString("NoMessagess", resourceCulture);
            }
        }
        
        internal static string Nonotes {
            get {
                return ResourceManager.GetString("Nonotes", resourceCulture);
            }
        }
        
        internal static string NoResults {
            get {
                return ResourceManager.GetString("NoResults", resourceCulture);
            }
        }
        
        internal static string Noresultsfound {
            get {
                return ResourceManager.GetString("Noresultsfound", resourceCulture);
            }
        }
        
        internal static string notconnected {
            get {
                return ResourceManager.GetString("notconnected", resourceCulture);
            }
        }
        
        internal static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        internal static string Note_Please_check_your_Mobile_cell_number {
            get {
                return ResourceManager.GetString("Note_Please_check_your_Mobile_cell_number", resourceCulture);
            }
        }
        
        internal static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        internal static string NoteSupport {
            get {
                return ResourceManager.GetString("NoteSupport", resourceCulture);
            }
        }
        
        internal static string NotFound {
            get {
                return ResourceManager.GetString("NotFound", resourceCulture);
            }
        }
        
        internal static string NotFound1 {
            get {
                return ResourceManager.GetString("NotFound1", resourceCulture);
            }
        }
        
        internal static string Notificationisdisabled {
            get {
                return ResourceManager.GetString("Notificationisdisabled", resourceCulture);
            }
        }
        
        internal static string Notificationisenabled {
            get {
                return ResourceManager.GetString("Notificationisenabled", resourceCulture);
            }
        }
        
        internal static string Notifiedby {
            get {
                return ResourceManager.GetString("Notifiedby", resourceCulture);
            }
        }
        
        internal static string notifiedoriginal {
            get {
                return ResourceManager.GetString("notifiedoriginal", resourceCulture);
            }
        }
        
        internal static string NotifiedSuccessfully {
            get {
                return ResourceManager.GetString("NotifiedSuccessfully", resourceCulture);
            }
        }
        
        internal static string Notifier {
            get {
                return ResourceManager.GetString("Notifier", resourceCulture);
            }
        }
        
        internal static string NotifierName {
            get {
                return ResourceManager.GetString("NotifierName", resourceCulture);
            }
        }
        
        internal static string NotifierTelephone {
            get {
                return ResourceManager.GetString("NotifierTelephone", resourceCulture);
            }
        }
        
        internal static string Notify {
            get {
                return ResourceManager.GetString("Notify", resourceCulture);
            }
        }
        
        internal static string NoTreatmentFound {
            get {
                return ResourceManager.GetString("NoTreatmentFound", resourceCulture);
            }
        }
        
        internal static string November {
            get {
                return ResourceManager.GetString("November", resourceCulture);
            }
        }
        
        internal static string Numberofdays {
            get {
                return ResourceManager.GetString("Numberofdays", resourceCulture);
            }
        }
        
        internal static string numberprovided {
            get {
                return ResourceManager.GetString("numberprovided", resourceCulture);
            }
        }
        
        internal static string Observation_saved {
            get {
                return ResourceManager.GetString("Observation_saved", resourceCulture);
            }
        }
        
        internal static string Observed {
            get {
                return ResourceManager.GetString("Observed", resourceCulture);
            }
        }
        
        internal static string October {
            get {
                return ResourceManager.GetString("October", resourceCulture);
            }
        }
        
        internal static string OfflineDataWantUploadServer {
            get {
                return ResourceManager.GetString("OfflineDataWantUploadServer", resourceCulture);
            }
        }
        
        internal static string OfflineDataWantUploadServer1 {
            get {
                return ResourceManager.GetString("OfflineDataWantUploadServer1", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string or {
            get {
                return ResourceManager.GetString("or", resourceCulture);
            }
        }
        
        internal static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        internal static string OtherSwarms {
            get {
                return ResourceManager.GetString("OtherSwarms", resourceCulture);
            }
        }
        
        internal static string OtherSwarmsCollected {
            get {
                return ResourceManager.GetString("OtherSwarmsCollected", resourceCulture);
            }
        }
        
        internal static string OtherSwarmsdetails {
            get {
                return ResourceManager.GetString("OtherSwarmsdetails", resourceCulture);
            }
        }
        
        internal static string OTPWrong {
            get {
                return ResourceManager.GetString("OTPWrong", resourceCulture);
            }
        }
        
        internal static string OutBox {
            get {
                return ResourceManager.GetString("OutBox", resourceCulture);
            }
        }
        
        internal static string Outboxx {
            get {
                return ResourceManager.GetString("Outboxx", resourceCulture);
            }
        }
        
        internal static string Outboxx1 {
            get {
                return ResourceManager.GetString("Outboxx1", resourceCulture);
            }
        }
        
        internal static string OutsideHive {
            get {
                return ResourceManager.GetString("OutsideHive", resourceCulture);
            }
        }
        
        internal static string OwnerEmail {
            get {
                return ResourceManager.GetString("OwnerEmail", resourceCulture);
            }
        }
        
        internal static string OwnerName {
            get {
                return ResourceManager.GetString("OwnerName", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string PasswordAndConfirmPasswordShouldMatch {
            get {
                return ResourceManager.GetString("PasswordAndConfirmPasswordShouldMatch", resourceCulture);
            }
        }
        
        internal static string PasswordChangedSuccessfully {
            get {
                return ResourceManager.GetString("PasswordChangedSuccessfully", resourceCulture);
            }
        }
        
        internal static string PasswordConfirmPassworddonotmatch {
            get {
                return ResourceManager.GetString("PasswordConfirmPassworddonotmatch", resourceCulture);
            }
        }
        
        internal static string Passwordistooweak {
            get {
                return ResourceManager.GetString("Passwordistooweak", resourceCulture);
            }
        }
        
        internal static string PaymentSuccessful {
            get {
                return ResourceManager.GetString("PaymentSuccessful", resourceCulture);
            }
        }
        
        internal static string PesticideMap {
            get {
                return ResourceManager.GetString("PesticideMap", resourceCulture);
            }
        }
        
        internal static string PhoneNo {
            get {
                return ResourceManager.GetString("PhoneNo", resourceCulture);
            }
        }
        
        internal static string PhonePermission {
            get {
                return ResourceManager.GetString("PhonePermission", resourceCulture);
            }
        }
        
        internal static string Picture {
            get {
                return ResourceManager.GetString("Picture", resourceCulture);
            }
        }
        
        internal static string Picturehasbeensaved {
            get {
                return ResourceManager.GetString("Picturehasbeensaved", resourceCulture);
            }
        }
        
        internal static string PlateRecognizer {
            get {
                return ResourceManager.GetString("PlateRecognizer", resourceCulture);
            }
        }
        
        internal static string Please_enter_Access_Code {
            get {
                return ResourceManager.GetString("Please enter Access Code", resourceCulture);
            }
        }
        
        internal static string Please_enter_Honey_Harvest_value {
            get {
                return ResourceManager.GetString("Please_enter_Honey_Harvest_value", resourceCulture);
            }
        }
        
        internal static string Please_enter_Notifire_Name {
            get {
                return ResourceManager.GetString("Please_enter_Notifire_Name", resourceCulture);
            }
        }
        
        internal static string Please_enter_Notifire_Telephone {
            get {
                return ResourceManager.GetString("Please_enter_Notifire_Telephone", resourceCulture);
            }
        }
        
        internal static string Please_enter_Post_Code {
            get {
                return ResourceManager.GetString("Please_enter_Post_Code", resourceCulture);
            }
        }
        
        internal static string Please_provide_notification_permission {
            get {
                return ResourceManager.GetString("Please_provide_notification_permission", resourceCulture);
            }
        }
        
        internal static string Please_Select_Track_Location {
            get {
                return ResourceManager.GetString("Please_Select_Track_Location", resourceCulture);
            }
        }
        
        internal static string PleaseContactLocalBeeKeepers {
            get {
                return ResourceManager.GetString("PleaseContactLocalBeeKeepers", resourceCulture);
            }
        }
        
        internal static string PleaseContactLocalBeeKeepers1 {
            get {
                return ResourceManager.GetString("PleaseContactLocalBeeKeepers1", resourceCulture);
            }
        }
        
        internal static string PleaseDescription {
            get {
                return ResourceManager.GetString("PleaseDescription", resourceCulture);
            }
        }
        
        internal static string PleaseEnterAccessCode {
            get {
                return ResourceManager.GetString("PleaseEnterAccessCode", resourceCulture);
            }
        }
        
        internal static string PleaseEnterAccessCode1 {
            get {
                return ResourceManager.GetString("PleaseEnterAccessCode1", resourceCulture);
            }
        }
        
        internal static string PleaseEnterAnyDate {
            get {
                return ResourceManager.GetString("PleaseEnterAnyDate", resourceCulture);
            }
        }
        
        internal static string PleaseEnterAnyDate1 {
            get {
                return ResourceManager.GetString("PleaseEnterAnyDate1", resourceCulture);
            }
        }
        
        internal static string PleaseEnterApiaryName {
            get {
                return ResourceManager.GetString("PleaseEnterApiaryName", resourceCulture);
            }
        }
        
        internal static string PleaseEnterDateOfBirth {
            get {
                return ResourceManager.GetString("PleaseEnterDateOfBirth", resourceCulture);
            }
        }
        
        internal static string PleaseEnterDateOfBirth1 {
            get {
                return ResourceManager.GetString("PleaseEnterDateOfBirth1", resourceCulture);
            }
        }
        
        internal static string PleaseEnterDays {
            get {
                return ResourceManager.GetString("PleaseEnterDays", resourceCulture);
            }
        }
        
        internal static string Pleaseenterdescription {
            get {
                return ResourceManager.GetString("Pleaseenterdescription", resourceCulture);
            }
        }
        
        internal static string PleaseEnterDescriptionn {
            get {
                return ResourceManager.GetString("PleaseEnterDescriptionn", resourceCulture);
            }
        }
        
        internal static string PleaseEnterEmail {
            get {
                return ResourceManager.GetString("PleaseEnterEmail", resourceCulture);
            }
        }
        
        internal static string PleaseEnterHiveNumber {
            get {
                return ResourceManager.GetString("PleaseEnterHiveNumber", resourceCulture);
            }
        }
        
        internal static string PleaseEnterNotifierTelephone {
            get {
                return ResourceManager.GetString("PleaseEnterNotifierTelephone", resourceCulture);
            }
        }
        
        internal static string Pleaseenternumericonly {
            get {
                return ResourceManager.GetString("Pleaseenternumericonly", resourceCulture);
            }
        }
        
        internal static string PleaseEnterPostCodeGPS {
            get {
                return ResourceManager.GetString("PleaseEnterPostCodeGPS", resourceCulture);
            }
        }
        
        internal static string PleaseentervalidDOB {
            get {
                return ResourceManager.GetString("PleaseentervalidDOB", resourceCulture);
            }
        }
        
        internal static string PleaseentervalidLandownerTelephone {
            get {
                return ResourceManager.GetString("PleaseentervalidLandownerTelephone", resourceCulture);
            }
        }
        
        internal static string PleaseentervalidNotifierTelephone {
            get {
                return ResourceManager.GetString("PleaseentervalidNotifierTelephone", resourceCulture);
            }
        }
        
        internal static string PleaseEnterValidPostCode {
            get {
                return ResourceManager.GetString("PleaseEnterValidPostCode", resourceCulture);
            }
        }
        
        internal static string PleaseEnterValidPostCode1 {
            get {
                return ResourceManager.GetString("PleaseEnterValidPostCode1", resourceCulture);
            }
        }
        
        internal static string PleaseentervalidTelephone {
            get {
                return ResourceManager.GetString("PleaseentervalidTelephone", resourceCulture);
            }
        }
        
        internal static string PleaseEnterVerificationCode {
            get {
                return ResourceManager.GetString("PleaseEnterVerificationCode", resourceCulture);
            }
        }
        
        internal static string PleaseenteryourConfirmEmail {
            get {
                return ResourceManager.GetString("PleaseenteryourConfirmEmail", resourceCulture);
            }
        }
        
        internal static string PleaseenteryourEmail {
            get {
                return ResourceManager.GetString("PleaseenteryourEmail", resourceCulture);
            }
        }
        
        internal static string PleaseenteryourFullName {
            get {
                return ResourceManager.GetString("PleaseenteryourFullName", resourceCulture);
            }
        }
        
        internal static string PleaseenteryourvalidEmail {
            get {
                return ResourceManager.GetString("PleaseenteryourvalidEmail", resourceCulture);
            }
        }
        
        internal static string PleaseFillConfirmPassword {
            get {
                return ResourceManager.GetString("PleaseFillConfirmPassword", resourceCulture);
            }
        }
        
        internal static string PleasefillDestinationPost {
            get {
                return ResourceManager.GetString("PleasefillDestinationPost", resourceCulture);
            }
        }
        
        internal static string PleasefillLocationPost {
            get {
                return ResourceManager.GetString("PleasefillLocationPost", resourceCulture);
            }
        }
        
        internal static string PleaseFillPassword {
            get {
                return ResourceManager.GetString("PleaseFillPassword", resourceCulture);
            }
        }
        
        internal static string PleaseprovideImage {
            get {
                return ResourceManager.GetString("PleaseprovideImage", resourceCulture);
            }
        }
        
        internal static string PleaseprovideLocation {
            get {
                return ResourceManager.GetString("PleaseprovideLocation", resourceCulture);
            }
        }
        
        internal static string Pleasescanagain {
            get {
                return ResourceManager.GetString("Pleasescanagain", resourceCulture);
            }
        }
        
        internal static string PleaseSelectOneOption {
            get {
                return ResourceManager.GetString("PleaseSelectOneOption", resourceCulture);
            }
        }
        
        internal static string PleaseSelectSubject {
            get {
                return ResourceManager.GetString("PleaseSelectSubject", resourceCulture);
            }
        }
        
        internal static string PleaseSelectTreatmentDate {
            get {
                return ResourceManager.GetString("PleaseSelectTreatmentDate", resourceCulture);
            }
        }
        
        internal static string PleaseSelectTreatmentTime {
            get {
                return ResourceManager.GetString("PleaseSelectTreatmentTime", resourceCulture);
            }
        }
        
        internal static string PleaseSelectTreatmentType {
            get {
                return ResourceManager.GetString("PleaseSelectTreatmentType", resourceCulture);
            }
        }
        
        internal static string PleaseselectyourDOB {
            get {
                return ResourceManager.GetString("PleaseselectyourDOB", resourceCulture);
            }
        }
        
        internal static string Pleasewait {
            get {
                return ResourceManager.GetString("Pleasewait", resourceCulture);
            }
        }
        
        internal static string PostCode {
            get {
                return ResourceManager.GetString("PostCode", resourceCulture);
            }
        }
        
        internal static string preferredLanguage {
            get {
                return ResourceManager.GetString("preferredLanguage", resourceCulture);
            }
        }
        
        internal static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        
        internal static string PrimaryImage {
            get {
                return ResourceManager.GetString("PrimaryImage", resourceCulture);
            }
        }
        
        internal static string ProboscisExtended {
            get {
                return ResourceManager.GetString("ProboscisExtended", resourceCulture);
            }
        }
        
        internal static string ProductCode {
            get {
                return ResourceManager.GetString("ProductCode", resourceCulture);
            }
        }
        
        internal static string profileisupdated {
            get {
                return ResourceManager.GetString("profileisupdated", resourceCulture);
            }
        }
        
        internal static string Queen {
            get {
                return ResourceManager.GetString("Queen", resourceCulture);
            }
        }
        
        internal static string QueenDOB {
            get {
                return ResourceManager.GetString("QueenDOB", resourceCulture);
            }
        }
        
        internal static string QueenDOBNew {
            get {
                return ResourceManager.GetString("QueenDOBNew", resourceCulture);
            }
        }
        
        internal static string QuickInspection {
            get {
                return ResourceManager.GetString("QuickInspection", resourceCulture);
            }
        }
        
        internal static string Recording {
            get {
                return ResourceManager.GetString("Recording", resourceCulture);
            }
        }
        
        internal static string RecordTreatment {
            get {
                return ResourceManager.GetString("RecordTreatment", resourceCulture);
            }
        }
        
        internal static string Referral {
            get {
                return ResourceManager.GetString("Referral", resourceCulture);
            }
        }
        
        internal static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }
        
        internal static string RegistrationForm {
            get {
                return ResourceManager.GetString("RegistrationForm", resourceCulture);
            }
        }
        
        internal static string ReInspection {
            get {
                return ResourceManager.GetString("ReInspection", resourceCulture);
            }
        }
        
        internal static string Rememberme {
            get {
                return ResourceManager.GetString("Rememberme", resourceCulture);
            }
        }
        
        internal static string Renew {
            get {
                return ResourceManager.GetString("Renew", resourceCulture);
            }
        }
        
        internal static string Renew1 {
            get {
                return ResourceManager.GetString("Renew1", resourceCulture);
            }
        }
        
        internal static string Renew2 {
            get {
                return ResourceManager.GetString("Renew2", resourceCulture);
            }
        }
        
        internal static string ReNotifiedSuccessfully {
            get {
                return ResourceManager.GetString("ReNotifiedSuccessfully", resourceCulture);
            }
        }
        
        internal static string Renotifyswarm {
            get {
                return ResourceManager.GetString("Renotifyswarm", resourceCulture);
            }
        }
        
        internal static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        internal static string Reporting {
            get {
                return ResourceManager.GetString("Reporting", resourceCulture);
            }
        }
        
        internal static string Reportingitem {
            get {
                return ResourceManager.GetString("Reportingitem", resourceCulture);
            }
        }
        
        internal static string ReportType {
            get {
                return ResourceManager.GetString("ReportType", resourceCulture);
            }
        }
        
        internal static string RequestForCancelSwarmSentSuccessfully {
            get {
                return ResourceManager.GetString("RequestForCancelSwarmSentSuccessfully", resourceCulture);
            }
        }
        
        internal static string RequestForCancelSwarmSentSuccessfully1 {
            get {
                return ResourceManager.GetString("RequestForCancelSwarmSentSuccessfully1", resourceCulture);
            }
        }
        
        internal static string RequestForReceivedSwarmSentSuccessfully {
            get {
                return ResourceManager.GetString("RequestForReceivedSwarmSentSuccessfully", resourceCulture);
            }
        }
        
        internal static string RequestForReceivedSwarmSentSuccessfully1 {
            get {
                return ResourceManager.GetString("RequestForReceivedSwarmSentSuccessfully1", resourceCulture);
            }
        }
        
        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        internal static string Retake {
            get {
                return ResourceManager.GetString("Retake", resourceCulture);
            }
        }
        
        internal static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        internal static string Reuse_QR {
            get {
                return ResourceManager.GetString("Reuse_QR", resourceCulture);
            }
        }
        
        internal static string Reuse_QR_Code {
            get {
                return ResourceManager.GetString("Reuse_QR_Code", resourceCulture);
            }
        }
        
        internal static string Rodents {
            get {
                return ResourceManager.GetString("Rodents", resourceCulture);
            }
        }
        
        internal static string Satisfied {
            get {
                return ResourceManager.GetString("Satisfied", resourceCulture);
            }
        }
        
        internal static string Satisfied1 {
            get {
                return ResourceManager.GetString("Satisfied1", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string SaveAndFinish {
            get {
                return ResourceManager.GetString("SaveAndFinish", resourceCulture);
            }
        }
        
        internal static string SaveAndFinish1 {
            get {
                return ResourceManager.GetString("SaveAndFinish1", resourceCulture);
            }
        }
        
        internal static string SaveAndNext {
            get {
                return ResourceManager.GetString("SaveAndNext", resourceCulture);
            }
        }
        
        internal static string SaveAndNext1 {
            get {
                return ResourceManager.GetString("SaveAndNext1", resourceCulture);
            }
        }
        
        internal static string Savedsuccessfully {
            get {
                return ResourceManager.GetString("Savedsuccessfully", resourceCulture);
            }
        }
        
        internal static string SavedSuccessfullyLocalDatabase {
            get {
                return ResourceManager.GetString("SavedSuccessfullyLocalDatabase", resourceCulture);
            }
        }
        
        internal static string SavedSuccessfullyLocalDatabase1 {
            get {
                return ResourceManager.GetString("SavedSuccessfullyLocalDatabase1", resourceCulture);
            }
        }
        
        internal static string savedtoDraftsuccessfully {
            get {
                return ResourceManager.GetString("savedtoDraftsuccessfully", resourceCulture);
            }
        }
        
        internal static string Savingdraft {
            get {
                return ResourceManager.GetString("Savingdraft", resourceCulture);
            }
        }
        
        internal static string Savingmessages {
            get {
                return ResourceManager.GetString("Savingmessages", resourceCulture);
            }
        }
        
        internal static string ScanHive {
            get {
                return ResourceManager.GetString("ScanHive", resourceCulture);
            }
        }
        
        internal static string ScanHiveNew {
            get {
                return ResourceManager.GetString("ScanHiveNew", resourceCulture);
            }
        }
        
        internal static string ScanNextHive {
            get {
                return ResourceManager.GetString("ScanNextHive", resourceCulture);
            }
        }
        
        internal static string Scanningwill {
            get {
                return ResourceManager.GetString("Scanningwill", resourceCulture);
            }
        }
        
        internal static string ScanQR {
            get {
                return ResourceManager.GetString("ScanQR", resourceCulture);
            }
        }
        
        internal static string ScanQRCode {
            get {
                return ResourceManager.GetString("ScanQRCode", resourceCulture);
            }
        }
        
        internal static string SearchCountry {
            get {
                return ResourceManager.GetString("SearchCountry", resourceCulture);
            }
        }
        
        internal static string Searching_country_code {
            get {
                return ResourceManager.GetString("Searching_country_code", resourceCulture);
            }
        }
        
        internal static string Seen {
            get {
                return ResourceManager.GetString("Seen", resourceCulture);
            }
        }
        
        internal static string Select_to_receive_verification_code {
            get {
                return ResourceManager.GetString("Select_to_receive_verification_code", resourceCulture);
            }
        }
        
        internal static string SelectApiary {
            get {
                return ResourceManager.GetString("SelectApiary", resourceCulture);
            }
        }
        
        internal static string SelectColonyLoss {
            get {
                return ResourceManager.GetString("SelectColonyLoss", resourceCulture);
            }
        }
        
        internal static string SelectCountry {
            get {
                return ResourceManager.GetString("SelectCountry", resourceCulture);
            }
        }
        
        internal static string SelectDate {
            get {
                return ResourceManager.GetString("SelectDate", resourceCulture);
            }
        }
        
        internal static string SelectHive {
            get {
                return ResourceManager.GetString("SelectHive", resourceCulture);
            }
        }
        
        internal static string SelectHorseType {
            get {
                return ResourceManager.GetString("SelectHorseType", resourceCulture);
            }
        }
        
        internal static string SelectSendDate {
            get {
                return ResourceManager.GetString("SelectSendDate", resourceCulture);
            }
        }
        
        internal static string SelectSubject {
            get {
                return ResourceManager.GetString("SelectSubject", resourceCulture);
            }
        }
        
        internal static string SelectTackType {
            get {
                return ResourceManager.GetString("SelectTackType", resourceCulture);
            }
        }
        
        internal static string SelectTreatment {
            get {
                return ResourceManager.GetString("SelectTreatment", resourceCulture);
            }
        }
        
        internal static string SelectTreatmentType {
            get {
                return ResourceManager.GetString("SelectTreatmentType", resourceCulture);
            }
        }
        
        internal static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        internal static string Sendby {
            get {
                return ResourceManager.GetString("Sendby", resourceCulture);
            }
        }
        
        internal static string SendDate {
            get {
                return ResourceManager.GetString("SendDate", resourceCulture);
            }
        }
        
        internal static string SendFeedBack {
            get {
                return ResourceManager.GetString("SendFeedBack", resourceCulture);
            }
        }
        
        internal static string Sending {
            get {
                return ResourceManager.GetString("Sending", resourceCulture);
            }
        }
        
        internal static string Sending1 {
            get {
                return ResourceManager.GetString("Sending1", resourceCulture);
            }
        }
        
        internal static string Sendingalert {
            get {
                return ResourceManager.GetString("Sendingalert", resourceCulture);
            }
        }
        
        internal static string SendSwarmAlert {
            get {
                return ResourceManager.GetString("SendSwarmAlert", resourceCulture);
            }
        }
        
        internal static string SendSwarmRequest {
            get {
                return ResourceManager.GetString("SendSwarmRequest", resourceCulture);
            }
        }
        
        internal static string SendSwarmRequest1 {
            get {
                return ResourceManager.GetString("SendSwarmRequest1", resourceCulture);
            }
        }
        
        internal static string Sendto {
            get {
                return ResourceManager.GetString("Sendto", resourceCulture);
            }
        }
        
        internal static string SendVerification {
            get {
                return ResourceManager.GetString("SendVerification", resourceCulture);
            }
        }
        
        internal static string SendVerificationNew {
            get {
                return ResourceManager.GetString("SendVerificationNew", resourceCulture);
            }
        }
        
        internal static string SendyourFeedback {
            get {
                return ResourceManager.GetString("SendyourFeedback", resourceCulture);
            }
        }
        
        internal static string Sent {
            get {
                return ResourceManager.GetString("Sent", resourceCulture);
            }
        }
        
        internal static string September {
            get {
                return ResourceManager.GetString("September", resourceCulture);
            }
        }
        
        internal static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        internal static string Setting {
            get {
                return ResourceManager.GetString("Setting", resourceCulture);
            }
        }
        
        internal static string Share {
            get {
                return ResourceManager.GetString("Share", resourceCulture);
            }
        }
        
        internal static string ShareYourLocation {
            get {
                return ResourceManager.GetString("ShareYourLocation", resourceCulture);
            }
        }
        
        internal static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        internal static string ShowNext {
            get {
                return ResourceManager.GetString("ShowNext", resourceCulture);
            }
        }
        
        internal static string ShowNext1 {
            get {
                return ResourceManager.GetString("ShowNext1", resourceCulture);
            }
        }
        
        internal static string Signup {
            get {
                return ResourceManager.GetString("Signup", resourceCulture);
            }
        }
        
        internal static string Skip {
            get {
                return ResourceManager.GetString("Skip", resourceCulture);
            }
        }
        
        internal static string Sold {
            get {
                return ResourceManager.GetString("Sold", resourceCulture);
            }
        }
        
        internal static string SomethingWentWrongDataIsNotSaved {
            get {
                return ResourceManager.GetString("SomethingWentWrongDataIsNotSaved", resourceCulture);
            }
        }
        
        internal static string SomethingWentWrongDataIsNotSaved1 {
            get {
                return ResourceManager.GetString("SomethingWentWrongDataIsNotSaved1", resourceCulture);
            }
        }
        
        internal static string Somthingwentwrong {
            get {
                return ResourceManager.GetString("Somthingwentwrong", resourceCulture);
            }
        }
        
        internal static string Sorrysomeoneelsehasalready {
            get {
                return ResourceManager.GetString("Sorrysomeoneelsehasalready", resourceCulture);
            }
        }
        
        internal static string SpeciesID {
            get {
                return ResourceManager.GetString("SpeciesID", resourceCulture);
            }
        }
        
        internal static string startanotherCallout {
            get {
                return ResourceManager.GetString("startanotherCallout", resourceCulture);
            }
        }
        
        internal static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        internal static string StartupPopupMessage {
            get {
                return ResourceManager.GetString("StartupPopupMessage", resourceCulture);
            }
        }
        
        internal static string step_verification {
            get {
                return ResourceManager.GetString("step_verification", resourceCulture);
            }
        }
        
        internal static string step_verification_enabled_successfully {
            get {
                return ResourceManager.GetString("step_verification_enabled_successfully", resourceCulture);
            }
        }
        
        internal static string step_verification_is_not_enable {
            get {
                return ResourceManager.GetString("step_verification_is_not_enable", resourceCulture);
            }
        }
        
        internal static string Stolen {
            get {
                return ResourceManager.GetString("Stolen", resourceCulture);
            }
        }
        
        internal static string Street {
            get {
                return ResourceManager.GetString("Street", resourceCulture);
            }
        }
        
        internal static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        internal static string String12 {
            get {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }
        
        internal static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }
        
        internal static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }
        
        internal static string String15 {
            get {
                return ResourceManager.GetString("String15", resourceCulture);
            }
        }
        
        internal static string String16 {
            get {
                return ResourceManager.GetString("String16", resourceCulture);
            }
        }
        
        internal static string String17 {
            get {
                return ResourceManager.GetString("String17", resourceCulture);
            }
        }
        
        internal static string String18 {
            get {
                return ResourceManager.GetString("String18", resourceCulture);
            }
        }
        
        internal static string String19 {
            get {
                return ResourceManager.GetString("String19", resourceCulture);
            }
        }
        
        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        internal static string String20 {
            get {
                return ResourceManager.GetString("String20", resourceCulture);
            }
        }
        
        internal static string String21 {
            get {
                return ResourceManager.GetString("String21", resourceCulture);
            }
        }
        
        internal static string String22 {
            get {
                return ResourceManager.GetString("String22", resourceCulture);
            }
        }
        
        internal static string String23 {
            get {
                return ResourceManager.GetString("String23", resourceCulture);
            }
        }
        
        internal static string String24 {
            get {
                return ResourceManager.GetString("String24", resourceCulture);
            }
        }
        
        internal static string String25 {
            get {
                return ResourceManager.GetString("String25", resourceCulture);
            }
        }
        
        internal static string String26 {
            get {
                return ResourceManager.GetString("String26", resourceCulture);
            }
        }
        
        internal static string String27 {
            get {
                return ResourceManager.GetString("String27", resourceCulture);
            }
        }
        
        internal static string String28 {
            get {
                return ResourceManager.GetString("String28", resourceCulture);
            }
        }
        
        internal static string String29 {
            get {
                return ResourceManager.GetString("String29", resourceCulture);
            }
        }
        
        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        internal static string String30 {
            get {
                return ResourceManager.GetString("String30", resourceCulture);
            }
        }
        
        internal static string String31 {
            get {
                return ResourceManager.GetString("String31", resourceCulture);
            }
        }
        
        internal static string String32 {
            get {
                return ResourceManager.GetString("String32", resourceCulture);
            }
        }
        
        internal static string String33 {
            get {
                return ResourceManager.GetString("String33", resourceCulture);
            }
        }
        
        internal static string String34 {
            get {
                return ResourceManager.GetString("String34", resourceCulture);
            }
        }
        
        internal static string String35 {
            get {
                return ResourceManager.GetString("String35", resourceCulture);
            }
        }
        
        internal static string String36 {
            get {
                return ResourceManager.GetString("String36", resourceCulture);
            }
        }
        
        internal static string String37 {
            get {
                return ResourceManager.GetString("String37", resourceCulture);
            }
        }
        
        internal static string String38 {
            get {
                return ResourceManager.GetString("String38", resourceCulture);
            }
        }
        
        internal static string String39 {
            get {
                return ResourceManager.GetString("String39", resourceCulture);
            }
        }
        
        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        internal static string String40 {
            get {
                return ResourceManager.GetString("String40", resourceCulture);
            }
        }
        
        internal static string String41 {
            get {
                return ResourceManager.GetString("String41", resourceCulture);
            }
        }
        
        internal static string String42 {
            get {
                return ResourceManager.GetString("String42", resourceCulture);
            }
        }
        
        internal static string String43 {
            get {
                return ResourceManager.GetString("String43", resourceCulture);
            }
        }
        
        internal static string String44 {
            get {
                return ResourceManager.GetString("String44", resourceCulture);
            }
        }
        
        internal static string String45 {
            get {
                return ResourceManager.GetString("String45", resourceCulture);
            }
        }
        
        internal static string String46 {
            get {
                return ResourceManager.GetString("String46", resourceCulture);
            }
        }
        
        internal static string String47 {
            get {
                return ResourceManager.GetString("String47", resourceCulture);
            }
        }
        
        internal static string String48 {
            get {
                return ResourceManager.GetString("String48", resourceCulture);
            }
        }
        
        internal static string String49 {
            get {
                return ResourceManager.GetString("String49", resourceCulture);
            }
        }
        
        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        internal static string String50 {
            get {
                return ResourceManager.GetString("String50", resourceCulture);
            }
        }
        
        internal static string String51 {
            get {
                return ResourceManager.GetString("String51", resourceCulture);
            }
        }
        
        internal static string String52 {
            get {
                return ResourceManager.GetString("String52", resourceCulture);
            }
        }
        
        internal static string String53 {
            get {
                return ResourceManager.GetString("String53", resourceCulture);
            }
        }
        
        internal static string String54 {
            get {
                return ResourceManager.GetString("String54", resourceCulture);
            }
        }
        
        internal static string String55 {
            get {
                return ResourceManager.GetString("String55", resourceCulture);
            }
        }
        
        internal static string String56 {
            get {
                return ResourceManager.GetString("String56", resourceCulture);
            }
        }
        
        internal static string String57 {
            get {
                return ResourceManager.GetString("String57", resourceCulture);
            }
        }
        
        internal static string String58 {
            get {
                return ResourceManager.GetString("String58", resourceCulture);
            }
        }
        
        internal static string String59 {
            get {
                return ResourceManager.GetString("String59", resourceCulture);
            }
        }
        
        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        internal static string String60 {
            get {
                return ResourceManager.GetString("String60", resourceCulture);
            }
        }
        
        internal static string String61 {
            get {
                return ResourceManager.GetString("String61", resourceCulture);
            }
        }
        
        internal static string String62 {
            get {
                return ResourceManager.GetString("String62", resourceCulture);
            }
        }
        
        internal static string String63 {
            get {
                return ResourceManager.GetString("String63", resourceCulture);
            }
        }
        
        internal static string String64 {
            get {
                return ResourceManager.GetString("String64", resourceCulture);
            }
        }
        
        internal static string String65 {
            get {
                return ResourceManager.GetString("String65", resourceCulture);
            }
        }
        
        internal static string String66 {
            get {
                return ResourceManager.GetString("String66", resourceCulture);
            }
        }
        
        internal static string String67 {
            get {
                return ResourceManager.GetString("String67", resourceCulture);
            }
        }
        
        internal static string String68 {
            get {
                return ResourceManager.GetString("String68", resourceCulture);
            }
        }
        
        internal static string String69 {
            get {
                return ResourceManager.GetString("String69", resourceCulture);
            }
        }
        
        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        internal static string String70 {
            get {
                return ResourceManager.GetString("String70", resourceCulture);
            }
        }
        
        internal static string String71 {
            get {
                return ResourceManager.GetString("String71", resourceCulture);
            }
        }
        
        internal static string String72 {
            get {
                return ResourceManager.GetString("String72", resourceCulture);
            }
        }
        
        internal static string String73 {
            get {
                return ResourceManager.GetString("String73", resourceCulture);
            }
        }
        
        internal static string String74 {
            get {
                return ResourceManager.GetString("String74", resourceCulture);
            }
        }
        
        internal static string String75 {
            get {
                return ResourceManager.GetString("String75", resourceCulture);
            }
        }
        
        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        internal static string Strong {
            get {
                return ResourceManager.GetString("Strong", resourceCulture);
            }
        }
        
        internal static string SubscriptionInformation {
            get {
                return ResourceManager.GetString("SubscriptionInformation", resourceCulture);
            }
        }
        
        internal static string SubscriptionPage {
            get {
                return ResourceManager.GetString("SubscriptionPage", resourceCulture);
            }
        }
        
        internal static string SubscriptionPeriod {
            get {
                return ResourceManager.GetString("SubscriptionPeriod", resourceCulture);
            }
        }
        
        internal static string Subscriptionup {
            get {
                return ResourceManager.GetString("Subscriptionup", resourceCulture);
            }
        }
        
        internal static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        internal static string Successful {
            get {
                return ResourceManager.GetString("Successful", resourceCulture);
            }
        }
        
        internal static string successfully {
            get {
                return ResourceManager.GetString("successfully", resourceCulture);
            }
        }
        
        internal static string successfullynotifie {
            get {
                return ResourceManager.GetString("successfullynotifie", resourceCulture);
            }
        }
        
        internal static string Supers {
            get {
                return ResourceManager.GetString("Supers", resourceCulture);
            }
        }
        
        internal static string SupersAndColoniesequired {
            get {
                return ResourceManager.GetString("SupersAndColoniesequired", resourceCulture);
            }
        }
        
        internal static string SupersAndColoniesequired1 {
            get {
                return ResourceManager.GetString("SupersAndColoniesequired1", resourceCulture);
            }
        }
        
        internal static string SwarmAlertDetail {
            get {
                return ResourceManager.GetString("SwarmAlertDetail", resourceCulture);
            }
        }
        
        internal static string SwarmAlertMessages {
            get {
                return ResourceManager.GetString("SwarmAlertMessages", resourceCulture);
            }
        }
        
        internal static string SwarmAlertnotified {
            get {
                return ResourceManager.GetString("SwarmAlertnotified", resourceCulture);
            }
        }
        
        internal static string SwarmAlerts {
            get {
                return ResourceManager.GetString("SwarmAlerts", resourceCulture);
            }
        }
        
        internal static string Swarmcollected {
            get {
                return ResourceManager.GetString("Swarmcollected", resourceCulture);
            }
        }
        
        internal static string SwarmCollection {
            get {
                return ResourceManager.GetString("SwarmCollection", resourceCulture);
            }
        }
        
        internal static string SwarmHarvesting {
            get {
                return ResourceManager.GetString("SwarmHarvesting", resourceCulture);
            }
        }
        
        internal static string SwarmImage {
            get {
                return ResourceManager.GetString("SwarmImage", resourceCulture);
            }
        }
        
        internal static string Swarmnotcollected {
            get {
                return ResourceManager.GetString("Swarmnotcollected", resourceCulture);
            }
        }
        
        internal static string SwarmReceived {
            get {
                return ResourceManager.GetString("SwarmReceived", resourceCulture);
            }
        }
        
        internal static string SwarmReceivedCancelRequest {
            get {
                return ResourceManager.GetString("SwarmReceivedCancelRequest", resourceCulture);
            }
        }
        
        internal static string SwarmReceivedCancelRequest1 {
            get {
                return ResourceManager.GetString("SwarmReceivedCancelRequest1", resourceCulture);
            }
        }
        
        internal static string SwarmRequest {
            get {
                return ResourceManager.GetString("SwarmRequest", resourceCulture);
            }
        }
        
        internal static string Swarms {
            get {
                return ResourceManager.GetString("Swarms", resourceCulture);
            }
        }
        
        internal static string Tack {
            get {
                return ResourceManager.GetString("Tack", resourceCulture);
            }
        }
        
        internal static string TackDetails {
            get {
                return ResourceManager.GetString("TackDetails", resourceCulture);
            }
        }
        
        internal static string Tackdetailsaresaved {
            get {
                return ResourceManager.GetString("Tackdetailsaresaved", resourceCulture);
            }
        }
        
        internal static string Tackhasbeenfound {
            get {
                return ResourceManager.GetString("Tackhasbeenfound", resourceCulture);
            }
        }
        
        internal static string TackHorse {
            get {
                return ResourceManager.GetString("TackHorse", resourceCulture);
            }
        }
        
        internal static string TackImage {
            get {
                return ResourceManager.GetString("TackImage", resourceCulture);
            }
        }
        
        internal static string TackIsdeleted {
            get {
                return ResourceManager.GetString("TackIsdeleted", resourceCulture);
            }
        }
        
        internal static string Tackisreported {
            get {
                return ResourceManager.GetString("Tackisreported", resourceCulture);
            }
        }
        
        internal static string Tackownership {
            get {
                return ResourceManager.GetString("Tackownership", resourceCulture);
            }
        }
        
        internal static string TackPicture {
            get {
                return ResourceManager.GetString("TackPicture", resourceCulture);
            }
        }
        
        internal static string TackType {
            get {
                return ResourceManager.GetString("TackType", resourceCulture);
            }
        }
        
        internal static string TackType1 {
            get {
                return ResourceManager.GetString("TackType1", resourceCulture);
            }
        }
        
        internal static string Tagnamesavedsuccessfully {
            get {
                return ResourceManager.GetString("Tagnamesavedsuccessfully", resourceCulture);
            }
        }
        
        internal static string Take_Picture {
            get {
                return ResourceManager.GetString("Take_Picture", resourceCulture);
            }
        }
        
        internal static string Takefirstpicture {
            get {
                return ResourceManager.GetString("Takefirstpicture", resourceCulture);
            }
        }
        
        internal static string TakePic {
            get {
                return ResourceManager.GetString("TakePic", resourceCulture);
            }
        }
        
        internal static string TakePicture {
            get {
                return ResourceManager.GetString("TakePicture", resourceCulture);
            }
        }
        
        internal static string TapHere {
            get {
                return ResourceManager.GetString("TapHere", resourceCulture);
            }
        }
        
        internal static string Telephone {
            get {
                return ResourceManager.GetString("Telephone", resourceCulture);
            }
        }
        
        internal static string Temperament {
            get {
                return ResourceManager.GetString("Temperament", resourceCulture);
            }
        }
        
        internal static string TemperamentDetailsHasBeenSavedSuccessfully {
            get {
                return ResourceManager.GetString("TemperamentDetailsHasBeenSavedSuccessfully", resourceCulture);
            }
        }
        
        internal static string TemperamentDetailsHasBeenSavedSuccessfully1 {
            get {
                return ResourceManager.GetString("TemperamentDetailsHasBeenSavedSuccessfully1", resourceCulture);
            }
        }
        
        internal static string TestNotify {
            get {
                return ResourceManager.GetString("TestNotify", resourceCulture);
            }
        }
        
        internal static string ThanksFeedback {
            get {
                return ResourceManager.GetString("ThanksFeedback", resourceCulture);
            }
        }
        
        internal static string Thankyou {
            get {
                return ResourceManager.GetString("Thankyou", resourceCulture);
            }
        }
        
        internal static string ThankyouforAdoptingthisswarm {
            get {
                return ResourceManager.GetString("ThankyouforAdoptingthisswarm", resourceCulture);
            }
        }
        
        internal static string ThankYouRespond {
            get {
                return ResourceManager.GetString("ThankYouRespond", resourceCulture);
            }
        }
        
        internal static string Themorepeople {
            get {
                return ResourceManager.GetString("Themorepeople", resourceCulture);
            }
        }
        
        internal static string TheTackRegister {
            get {
                return ResourceManager.GetString("TheTackRegister", resourceCulture);
            }
        }
        
        internal static string TheTackVersion {
            get {
                return ResourceManager.GetString("TheTackVersion", resourceCulture);
            }
        }
        
        internal static string TheUniversityofHertfordshirePesticidePropertiesDataBase {
            get {
                return ResourceManager.GetString("TheUniversityofHertfordshirePesticidePropertiesDataBase", resourceCulture);
            }
        }
        
        internal static string ThishivehasZeroColonies {
            get {
                return ResourceManager.GetString("ThishivehasZeroColonies", resourceCulture);
            }
        }
        
        internal static string Thisswarmhasalreadybeencollected {
            get {
                return ResourceManager.GetString("Thisswarmhasalreadybeencollected", resourceCulture);
            }
        }
        
        internal static string ThisUtilityWillCompletelyRemoveAllHistory {
            get {
                return ResourceManager.GetString("ThisUtilityWillCompletelyRemoveAllHistory", resourceCulture);
            }
        }
        
        internal static string ThisUtilityWillCompletelyRemoveAllHistory1 {
            get {
                return ResourceManager.GetString("ThisUtilityWillCompletelyRemoveAllHistory1", resourceCulture);
            }
        }
        
        internal static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        internal static string to {
            get {
                return ResourceManager.GetString("to", resourceCulture);
            }
        }
        
        internal static string To_increase_security_we_suggest {
            get {
                return ResourceManager.GetString("To_increase_security_we_suggest", resourceCulture);
            }
        }
        
        internal static string to21numeric {
            get {
                return ResourceManager.GetString("to21numeric", resourceCulture);
            }
        }
        
        internal static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        internal static string ToDo {
            get {
                return ResourceManager.GetString("ToDo", resourceCulture);
            }
        }
        
        internal static string ToDo1 {
            get {
                return ResourceManager.GetString("ToDo1", resourceCulture);
            }
        }
        
        internal static string ToDoHasBeedCleared {
            get {
                return ResourceManager.GetString("ToDoHasBeedCleared", resourceCulture);
            }
        }
        
        internal static string ToDoHasBeedCleared1 {
            get {
                return ResourceManager.GetString("ToDoHasBeedCleared1", resourceCulture);
            }
        }
        
        internal static string Tomorrow {
            get {
                return ResourceManager.GetString("Tomorrow", resourceCulture);
            }
        }
        
        internal static string Too {
            get {
                return ResourceManager.GetString("Too", resourceCulture);
            }
        }
        
        internal static string Too1 {
            get {
                return ResourceManager.GetString("Too1", resourceCulture);
            }
        }
        
        internal static string ToolDetails {
            get {
                return ResourceManager.GetString("ToolDetails", resourceCulture);
            }
        }
        
        internal static string ToolType {
            get {
                return ResourceManager.GetString("ToolType", resourceCulture);
            }
        }
        
        internal static string TotalTools {
            get {
                return ResourceManager.GetString("TotalTools", resourceCulture);
            }
        }
        
        internal static string Track {
            get {
                return ResourceManager.GetString("Track", resourceCulture);
            }
        }
        
        internal static string Tracking {
            get {
                return ResourceManager.GetString("Tracking", resourceCulture);
            }
        }
        
        internal static string TrackingDetails {
            get {
                return ResourceManager.GetString("TrackingDetails", resourceCulture);
            }
        }
        
        internal static string TrackingImage {
            get {
                return ResourceManager.GetString("TrackingImage", resourceCulture);
            }
        }
        
        internal static string TransferOwnership {
            get {
                return ResourceManager.GetString("TransferOwnership", resourceCulture);
            }
        }
        
        internal static string Treatment {
            get {
                return ResourceManager.GetString("Treatment", resourceCulture);
            }
        }
        
        internal static string Treatment_within_five_km {
            get {
                return ResourceManager.GetString("Treatment_within_five_km", resourceCulture);
            }
        }
        
        internal static string Treatmentdetailshasbeensaved {
            get {
                return ResourceManager.GetString("Treatmentdetailshasbeensaved", resourceCulture);
            }
        }
        
        internal static string Treatmentsavedsuccessfully {
            get {
                return ResourceManager.GetString("Treatmentsavedsuccessfully", resourceCulture);
            }
        }
        
        internal static string TreatmentWithinKmYourPostCode {
            get {
                return ResourceManager.GetString("TreatmentWithinKmYourPostCode", resourceCulture);
            }
        }
        
        internal static string TroubleShooting {
            get {
                return ResourceManager.GetString("TroubleShooting", resourceCulture);
            }
        }
        
        internal static string Turnonyourlocation {
            get {
                return ResourceManager.GetString("Turnonyourlocation", resourceCulture);
            }
        }
        
        internal static string Two_step_verification_Disabled {
            get {
                return ResourceManager.GetString("Two_step_verification_Disabled", resourceCulture);
            }
        }
        
        internal static string Two_step_verification_Enabled {
            get {
                return ResourceManager.GetString("Two_step_verification_Enabled", resourceCulture);
            }
        }
        
        internal static string Two_step_verification_Enabled_successfully {
            get {
                return ResourceManager.GetString("Two_step_verification_Enabled_successfully", resourceCulture);
            }
        }
        
        internal static string Two_step_verification_is_Disabled {
            get {
                return ResourceManager.GetString("Two_step_verification_is_Disabled", resourceCulture);
            }
        }
        
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        internal static string TypeYourFeedback {
            get {
                return ResourceManager.GetString("TypeYourFeedback", resourceCulture);
            }
        }
        
        internal static string U {
            get {
                return ResourceManager.GetString("U", resourceCulture);
            }
        }
        
        internal static string unabletocollect {
            get {
                return ResourceManager.GetString("unabletocollect", resourceCulture);
            }
        }
        
        internal static string UnabletoDetectImage {
            get {
                return ResourceManager.GetString("UnabletoDetectImage", resourceCulture);
            }
        }
        
        internal static string UnableTogetPostal {
            get {
                return ResourceManager.GetString("UnableTogetPostal", resourceCulture);
            }
        }
        
        internal static string UniqueDescription {
            get {
                return ResourceManager.GetString("UniqueDescription", resourceCulture);
            }
        }
        
        internal static string UniqueDescription1 {
            get {
                return ResourceManager.GetString("UniqueDescription1", resourceCulture);
            }
        }
        
        internal static string UniqueID {
            get {
                return ResourceManager.GetString("UniqueID", resourceCulture);
            }
        }
        
        internal static string UniqueID1 {
            get {
                return ResourceManager.GetString("UniqueID1", resourceCulture);
            }
        }
        
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        internal static string Unsuccessful {
            get {
                return ResourceManager.GetString("Unsuccessful", resourceCulture);
            }
        }
        
        internal static string unsuccessfully {
            get {
                return ResourceManager.GetString("unsuccessfully", resourceCulture);
            }
        }
        
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        internal static string Updated {
            get {
                return ResourceManager.GetString("Updated", resourceCulture);
            }
        }
        
        internal static string UpdateNow {
            get {
                return ResourceManager.GetString("UpdateNow", resourceCulture);
            }
        }
        
        internal static string UpdateProfile {
            get {
                return ResourceManager.GetString("UpdateProfile", resourceCulture);
            }
        }
        
        internal static string UpdateSubscription {
            get {
                return ResourceManager.GetString("UpdateSubscription", resourceCulture);
            }
        }
        
        internal static string Updating {
            get {
                return ResourceManager.GetString("Updating", resourceCulture);
            }
        }
        
        internal static string UploadDataOnServer {
            get {
                return ResourceManager.GetString("UploadDataOnServer", resourceCulture);
            }
        }
        
        internal static string Uploading {
            get {
                return ResourceManager.GetString("Uploading", resourceCulture);
            }
        }
        
        internal static string Uploading1 {
            get {
                return ResourceManager.GetString("Uploading1", resourceCulture);
            }
        }
        
        internal static string UseCurrentLocation {
            get {
                return ResourceManager.GetString("UseCurrentLocation", resourceCulture);
            }
        }
        
        internal static string UseExistingScreenshot {
            get {
                return ResourceManager.GetString("UseExistingScreenshot", resourceCulture);
            }
        }
        
        internal static string UserGuide {
            get {
                return ResourceManager.GetString("UserGuide", resourceCulture);
            }
        }
        
        internal static string UserHomePage {
            get {
                return ResourceManager.GetString("UserHomePage", resourceCulture);
            }
        }
        
        internal static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        internal static string UsernameandPasswordshould {
            get {
                return ResourceManager.GetString("UsernameandPasswordshould", resourceCulture);
            }
        }
        
        internal static string UsernameandVerification {
            get {
                return ResourceManager.GetString("UsernameandVerification", resourceCulture);
            }
        }
        
        internal static string Usrenamecantbe {
            get {
                return ResourceManager.GetString("Usrenamecantbe", resourceCulture);
            }
        }
        
        internal static string dorneTor {
            get {
                return ResourceManager.GetString("dorneTor", resourceCulture);
            }
        }
        
        internal static string VehicleNumber {
            get {
                return ResourceManager.GetString("VehicleNumber", resourceCulture);
            }
        }
        
        internal static string VehiclePicture {
            get {
                return ResourceManager.GetString("VehiclePicture", resourceCulture);
            }
        }
        
        internal static string Verification {
            get {
                return ResourceManager.GetString("Verification", resourceCulture);
            }
        }
        
        internal static string VerificationCode {
            get {
                return ResourceManager.GetString("VerificationCode", resourceCulture);
            }
        }
        
        internal static string View_History {
            get {
                return ResourceManager.GetString("View_History", resourceCulture);
            }
        }
        
        internal static string ViewHiveHistory {
            get {
                return ResourceManager.GetString("ViewHiveHistory", resourceCulture);
            }
        }
        
        internal static string ViewLocation {
            get {
                return ResourceManager.GetString("ViewLocation", resourceCulture);
            }
        }
        
        internal static string ViewUplodedImages {
            get {
                return ResourceManager.GetString("ViewUplodedImages", resourceCulture);
            }
        }
        
        internal static string wanttodelete {
            get {
                return ResourceManager.GetString("wanttodelete", resourceCulture);
            }
        }
        
        internal static string WantToSendRequestToCoordinator {
            get {
                return ResourceManager.GetString("WantToSendRequestToCoordinator", resourceCulture);
            }
        }
        
        internal static string WantToSendRequestToCoordinator1 {
            get {
                return ResourceManager.GetString("WantToSendRequestToCoordinator1", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string Wasps {
            get {
                return ResourceManager.GetString("Wasps", resourceCulture);
            }
        }
        
        internal static string WaxMoth {
            get {
                return ResourceManager.GetString("WaxMoth", resourceCulture);
            }
        }
        
        internal static string Weak {
            get {
                return ResourceManager.GetString("Weak", resourceCulture);
            }
        }
        
        internal static string Weather {
            get {
                return ResourceManager.GetString("Weather", resourceCulture);
            }
        }
        
        internal static string wesentyoanemail {
            get {
                return ResourceManager.GetString("wesentyoanemail", resourceCulture);
            }
        }
        
        internal static string What3Words {
            get {
                return ResourceManager.GetString("What3Words", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        internal static string Youhavesuccessfullycollected {
            get {
                return ResourceManager.GetString("Youhavesuccessfullycollected", resourceCulture);
            }
        }
        
        internal static string Your_account_deleted {
            get {
                return ResourceManager.GetString("Your_account_deleted", resourceCulture);
            }
        }
        
        internal static string Your_subscription_has_been_expired {
            get {
                return ResourceManager.GetString("Your_subscription_has_been_expired", resourceCulture);
            }
        }
        
        internal static string Yourpasswordhasbeenchanged {
            get {
                return ResourceManager.GetString("Yourpasswordhasbeenchanged", resourceCulture);
            }
        }
        
        internal static string YourRequestForSwarmHasBeenSentSuccessfully {
            get {
                return ResourceManager.GetString("YourRequestForSwarmHasBeenSentSuccessfully", resourceCulture);
            }
        }
        
        internal static string YourRequestForSwarmHasBeenSentSuccessfully1 {
            get {
                return ResourceManager.GetString("YourRequestForSwarmHasBeenSentSuccessfully1", resourceCulture);
            }
        }
        
        internal static string Yourusercredentials {
            get {
                return ResourceManager.GetString("Yourusercredentials", resourceCulture);
            }
        }
    }
}
