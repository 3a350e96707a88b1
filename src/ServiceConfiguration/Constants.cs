/*
 * Holds the relative API endpoint paths the app calls and builds the absolute server addresses
 * they are joined to. Paths ending in a query key and "=" expect the caller to append the value,
 * while the others are complete paths. BaseUrl and ImageUrl read the BASE_URL environment variable
 * on every access and, when it is absent, pick a host from the static ForTest flag, so changing
 * that flag affects every later read. ScanData is a static field with no logic here, so it holds
 * state shared by whichever callers use it.
 */
using Microsoft.Maui.Networking;
using rentaLix.Model;

namespace rentaLix.ServiceConfiguration;

/// <summary>
/// Mixes constants, static properties, static mutable fields and one instance property, so all
/// members except BeeKeeperTreatmentMapPoint are reached through the type name.
/// </summary>
public class Constants
{
    /// <summary>
    /// Values appended to these paths are joined by plain concatenation with no encoding, so a
    /// caller must escape them itself. For example, ForgotpasswordUrl + "user1" gives
    /// "api/common/Forgotpassword?UserName=user1".
    /// </summary>
    public const string LoginUrl = "api/account/checklogin";
    public const string FetchAllOtherUsersUrl = "api/accountnew/FetchAllOtherUsers";
    public const string SendMessageUrl = "api/admin/SendInMail";
    public const string CheckLatestAppVersionUrl = "api/Account/CheckLatestAppVersion";
    public const string CheckUserTokenUrl = "api/Account/CheckUserTokenNew";
    public const string SavaAppTokenUrl = "api/common/SaveAppTokenNew";
    public const string LogOutApiUrl = "api/common/LogoutApp";
    public const string AddApiaryInspectionProUrl = "api/beekeeper/AddApiaryInspectionPro";
    public const string SupportMessageUrl = "api/common/SupportMessage";
    /// <summary>
    /// Differs from ForgotpasswordTokenUrl only in the endpoint name, and both take the user name
    /// as their first query value.
    /// </summary>
    public const string ForgotpasswordUrl = "api/common/Forgotpassword?UserName=";
    public const string ApiaryQueensUrl = "api/beekeeper/ApiaryQueens?language=";
    public const string ForgotpasswordTokenUrl = "api/common/ForgotpasswordToken?UserName=";
    public const string ResetPasswordUrl = "api/common/ResetCommonPassword";
    public const string ChangePasswordUrl = "api/common/UpdateUserPassword";
    public const string MessageCountUrl = "api/common/GetUnreadMessageCount?UserID=";
    public const string ReadUrl = "api/Common/UpdateMessageReadStatus?MailID=";
    public const string MyActiveDeviceUrl = "api/common/MyActiveDevice?UserID=";
    public const string LogOutActiveDeviceUrl = "api/common/LogOutActiveDevice?DeviceToken_idx=";
    /// <summary>
    /// Ends with "?" and no key, so the caller supplies complete "key=value" pairs, separated by
    /// "&amp;" if there are several.
    /// </summary>
    public const string PopUpURL = "api/common/CheckUserPopup?";
    public const string MessageListUrl = "api/common/GetDeviceMessages?UserId=";
    public const string MessageUrl = "api/Tack/GetDeviceMessagesForApp?UserId=";
    public const string DeleteUrl = "api/common/DeleteMessage?id=";
    public const string ReadMessageUrl = "api/Admin/UpdateMessageReadStatus?MailID=";
    public const string FeedBackUrl = "api/Tool/SendUserFeedBack";
    public const string CountryUrl = "api/common/GetCountryListForApp";
    public const string UserRegistrationApi = "api/Account/Update_UserDetails";
    public const string BeeKeeperMapPoint = "api/beekeeper/BeekeeperMapPoints?UserID=";
    public const string GetTrafficLightValues = "api/pesticide/GetTrafficLightValues?SourceID=";
    public const string GetTrafficLightSpecificUrl = "api/beekeeper/GetTrafficLightUrl";
    public const string ToDoReInspectionListUrl = "api/beekeeper/ToDoReInspectionList?UserID=";
    public const string MyApires = "api/beekeeper/FetchmyApiaries?UserID=";
    public const string SaveInspectionDescriptionUrl = "api/beekeeper/FullApiaryActivity";
    public const string GetQrCodeExistUrl = "api/beekeeper/CheckQrCode?UserID=";
    public const string GetInspectionDetailsApiUrl = "api/Inspector/GetHiveDetailsFromHiveScan?HiveData=";
    public const string PostSaveHivesPictureUrl = "api/beekeeper/SaveApiaryHivesPicture";
    public const string HiveQuickInspectionWithNoteUrl = "api/beekeeper/HiveQuickInspectionWithNote";
    public const string MovingHiveurl = "api/beekeeper/MoveHiveIndb";
    public const string AddApiaryColonyLoss = "api/beekeeper/AddApiaryLostColony";
    public const string GetProductTypeUrl = "api/beekeeper/GetProductType";
    public const string AddApiaryTreatment = "api/beekeeper/AddApiaryTreatment";
    public const string GetHiveTypeListUrl = "api/common/GetHiveTypeList";
    public const string PostQrCodeUrl = "api/beekeeper/LinkQrCodeToApiary";
    public const string DeleteToDoReInspectionUrl = "api/beekeeper/DeleteToDoReInspection?HiveId=";
    public const string SwarmAlertTestNoti = "api/pesticide/SwarmAlertNotificationTest";
    public const string SwarmAlertNoti = "api/pesticide/SwarmAlertNotification";
    public const string SwarmAlertlist = "api/beekeeper/SwarmAlerts?UserId=";
    public const string OtherSwarmsApiUrl = "api/beekeeper/OtherSwarms";
    public const string collectSwarmAlertDetails = "api/pesticide/SwarmAlertDetails?SwarmID=";
    public const string collectswarm = "api/beekeeper/CollectSwarm?UserID=";
    public const string confirmcollectswarm = "api/pesticide/PendingSwarmDetailsNew?UserID=";
    public const string CompleteSwarm = "api/beekeeper/CompleteSwarm";
    public const string GetHiveDetailsFromHiveScanApiUrl = "api/Inspector/GetHiveOwnerFromHiveScan?HiveData=";
    public const string PostSaveHivesInspection = "api/Inspector/SaveHiveInspection";
    public const string TreaterMapPoints = "api/pesticide/TreaterMapPoints?UserID=";
    public const string GetAllTreatmentsUrl = "api/pesticide/FetchUserTreatmentSchedule";
    public const string deletetreatment = "api/pesticide/DeleteTreatmentSchedule?TreatmentID=";
    public const string FetchUserPesticideList = "api/pesticide/FetchTreatmentTypeUserPesticide?UserID=";
    public const string AddUpdateTreatments = "api/pesticide/AddOrUpdateTreatmentSchedule";
    public const string ByStanderActivitySummary = "api/bystander/ActivitySummary";
    public const string ByStanderMapPoint = "api/bystander/SprayNotification?UserID=";
    public const string HornetPath = "api/hornet/AddHornetPath";
    public const string NotifyAsianHornetUrl = "api/hornet/NotifyAsianHornet?HornetTrackingID=";
    public const string ResetPwdUrl = "api/common/ResetPassword";
    public const string SendSwarmRequestUrl = "api/beekeeper/SwarmRequest?UserID=";
    public const string ReuseQRCodeUrl = "api/beekeeper/ReuseQRCode?HiveID=";
    public const string SwarmReceivedOrCancelUrl = "api/beekeeper/SwarmRequestComplete";
    public const string Renew_Subscription_Url = "api/Account/RenewSubscription";
    public const string CheckToDoPendingUrl = "api/beekeeper/CheckToDoPending?HiveID=";
    public const string SaveTemperamentUrl = "api/beekeeper/SaveTemperament";
    public const string AddOrUpdateApiaryUrl = "api/beekeeper/AddOrUpdateApiary";
    public const string DeleteApiaryUrl = "api/beekeeper/DeleteApiary?ApiaryID=";
    public const string FetchUsersColniesUrl = "api/beekeeper/FetchUsersColnies";
    public const string GetAppLanguageListUrl = "api/common/GetAppLanguageList?AppID=";
    public const string GetUserDetailsByAccessCodeUrl = "api/AccountNew/GetUserDetailsByAccessCode?AccessCode=";
    /// <summary>
    /// Holds exactly the same string as UserDetailUrl, so both constants reach the same endpoint.
    /// </summary>
    public const string FetchUserDataUrl = "api/Account/FetchUserData?User_Idx=";
    public const string Update_UserDataUrl = "api/Account/Update_UserData";
    public const string NewAccessTokenUrl = "api/account/NewAccessToken";
    public const string HivesQRCodeListUrl = "api/beekeeper/HivesQRCodeList?UserID=";
    public const string UserAuthenticationUrl = "api/common/UserAuthentication";
    public const string OtpVerificationUrl = "api/admin/OtpVerification";
    public const string Check2StepVerificationUrl = "api/Common/Check2StepVerification?UserName=";
    public const string DisableTwoStepVerificationUrl = "api/Common/IsTwoStepEnabled?UserID=";
    /// <summary>
    /// Only the first query key is present, so any further parameters must be appended with
    /// "&amp;".
    /// </summary>
    public const string Enable2StepVerificationCodeUrl = "api/Common/Enable2StepVerificationCode?rdoVerification=";
    public const string AccountDeleteUrl = "api/common/DeleteAccount?UserID=";
    public const string UserDetailUrl = "api/Account/FetchUserData?User_Idx=";
    public const string SaveHornetVideoUrl = "api/hornet/HornetVideo";
    public const string SaveHornetSoundUrl = "api/hornet/HornetSound";

    public const string ReNotifySwarmUrl = "api/pesticide/ReNotifySwarm";
    public const string GetWeatherUrl = "api/beekeeper/GetWeather?ApiaryID=";
    public const string SaveWeatherReportUrl = "api/beekeeper/SaveWeatherReport";
    public const string GetSwarmRequestInAreaUrl = "api/pesticide/GetSwarmRequestInArea?SwarmID=";
    public const string SwarmRequestSatisfiedUrl = "api/pesticide/SwarmRequestSatisfied?SwarmID=";
    public const string UpdateUserDetailsUrl = "api/account/Update_UserProfileForApp";

    /// <summary>
    /// A set BASE_URL takes precedence over ForTest, and its value is returned unchanged. It
    /// therefore needs a trailing "/" for BaseUrl + LoginUrl to form a valid path, as the fallbacks
    /// do. For example, with ForTest false and no variable, the result is
    /// ".../beewatch/api/account/checklogin".
    /// </summary>
    public static string BaseUrl
    {
        get
        {
            return Environment.GetEnvironmentVariable("BASE_URL") ?? (ForTest ? "https://api.hivewatch.example/beewatchtest/" : "https://api.hivewatch.example/beewatch/");

        }

    }

    public const string CountryCodeUrl = "api/common/GetCountryCodeList?CountryID=";

    /// <summary>
    /// This ends in "id=", so the caller appends the image id directly. It follows the BASE_URL
    /// setting as BaseUrl does.
    /// </summary>
    public static string ImageUrl
    {
        get
        {
            // With BASE_URL set, "download/common/RenderImage?id=" is appended under that base.
            // Without it, the image path sits at the root of a separate host chosen by ForTest,
            // with no "beewatch" segment. The two fallback addresses also differ in scheme.
            return Environment.GetEnvironmentVariable("BASE_URL") is string url ? url + "download/common/RenderImage?id=" : ForTest ? "https://uat.hivewatch.example/download/common/RenderImage?id=" : "http://login.hivewatch.example/download/common/RenderImage?id=";


        }
    }

    public static string WebUrl
    {
        get
        {
            // Both branches return the same string, so ForTest has no effect on WebUrl. The
            // address ends in "#/", so a route appended to it lands in the URL fragment.
            return ForTest ? "https://login.hivewatch.example/beewatch/#/" : "https://login.hivewatch.example/beewatch/#/";


        }
    }
    public static int AppName
    {
        get
        {
            // Casts the BeeWatch member of AppNames to int, so callers receive its numeric value
            // rather than a name.
            return (int)AppNames.BeeWatch;


        }

    }
    public static bool Internet
    {
        get
        {
            // True only when NetworkAccess is exactly Internet. ConstrainedInternet, Local, None
            // and Unknown all give false, so a captive or limited connection counts as offline.
            return Connectivity.NetworkAccess == NetworkAccess.Internet;


        }

    }




    /// <summary>
    /// Defaults to false, which selects the production hosts. It is read anew inside BaseUrl,
    /// ImageUrl and WebUrl, so it must be set before those addresses are first read, and URLs
    /// already stored elsewhere keep their old host.
    /// </summary>
    public static bool ForTest = false;
    /// <summary>
    /// Starts empty and has no readers or writers in this type.
    /// </summary>
    public static string ScanData = string.Empty;
    /// <summary>
    /// As an expression-bodied instance property, it returns the same literal on each read but
    /// requires a Constants object, unlike every other endpoint here.
    /// </summary>
    public string BeeKeeperTreatmentMapPoint => "api/beekeeper/BeekeeperTreatmentMapPoints?UserID=";
    /// <summary>
    /// Only latitude is keyed here, so further coordinates are appended by the caller with "&amp;".
    /// </summary>
    public const string GetWhat3WordUrl = "api/common/GetWhat3Word?Latitude=";

}
