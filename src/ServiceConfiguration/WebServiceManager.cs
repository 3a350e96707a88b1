/*
 * Wraps the app's server endpoints in one async method each. Each method either serializes its
 * argument to JSON with Newtonsoft's JsonConvert and sends it as the request body, or concatenates
 * its arguments onto a URL base and sends an empty body. It then awaits a single GetAsync or
 * PostAsync on the shared IWebService and returns the resulting WebServiceResult as is. The type
 * argument of each call matches the T of the returned WebServiceResult, so the method signature
 * fixes the shape the reply is read as. The only state held is the one IWebService made in the
 * constructor, though some methods also read the user id at call time from MAUI Preferences under
 * "UserID" or from CommanDetails.UserID; no method calls another, so they can be used in any
 * order.
 */
using System.Collections.ObjectModel;
using rentaLix.Helpers;
using rentaLix.Model;
using Newtonsoft.Json;

namespace rentaLix.ServiceConfiguration
{
    /// <summary>
    /// URL bases such as SupportMessageUrl, and AppName, are not declared in this class and resolve
    /// as members inherited from Constants.
    /// </summary>
    public class WebServiceManager : Constants
    {
        /// <summary>
        /// Single transport for every call made through this instance; it is assigned once in the
        /// constructor and never reassigned here, so all methods share it.
        /// </summary>
        IWebService webService;
        /// <summary>
        /// Creates the concrete WebService directly, so each WebServiceManager gets its own
        /// transport object and none is passed in from outside.
        /// </summary>
        public WebServiceManager()
        {
            webService = new WebService();
        }
        #region Support Page
        public async Task<WebServiceResult<bool>> SupportMessage(SupportMessageModel supportMessage)
        {
            var body = JsonConvert.SerializeObject(supportMessage);
            // This is the pattern most POST methods here follow: the model is serialized whole, so
            // every property the model exposes becomes part of the JSON body.
            return await webService.PostAsync<bool>(SupportMessageUrl, body);
        }
        #endregion

        #region Log Out API
        public async Task<WebServiceResult<bool>> LogOutApi(LogOutModel logOutModel)
        {
            var body = JsonConvert.SerializeObject(logOutModel);
            return await webService.PostAsync<bool>(LogOutApiUrl, body);
        }
        #endregion

        #region Add Apiary Inspection (ANDROID)
        /// <summary>
        /// The reply is read as an int rather than a success flag, and it is returned to the caller
        /// without further checks here.
        /// </summary>
        public async Task<WebServiceResult<int>> AddApiaryInspectionProAPI(ApiaryInspectionModel apiaryInspectionModel)
        {
            var body = JsonConvert.SerializeObject(apiaryInspectionModel);
            return await webService.PostAsync<int>(AddApiaryInspectionProUrl, body);
        }
        #endregion

        #region Fetch All Other Users
        /// <summary>
        /// Posts the input object as a JSON filter and reads the reply as an ObservableCollection,
        /// a collection type that raises change notifications when items are later added or
        /// removed.
        /// </summary>
        public async Task<WebServiceResult<ObservableCollection<FetchAllOtherUsersModel>>> FetchAllOtherUsersAsync(FetchAllOtherUsersInput fetchAllOtherUsersInput)
        {
            var body = JsonConvert.SerializeObject(fetchAllOtherUsersInput);
            return await webService.PostAsync<ObservableCollection<FetchAllOtherUsersModel>>(FetchAllOtherUsersUrl, body);
        }
        #endregion

        #region SendMessage
        public async Task<WebServiceResult<bool>> SendMessageAsync(SendMessageModel sendMessageModel)
        {
            var body = JsonConvert.SerializeObject(sendMessageModel);
            return await webService.PostAsync<bool>(SendMessageUrl, body);
        }
        #endregion

        #region UserLogin
        /// <summary>
        /// Posts the account request and reads the reply as clsAccessToken; nothing in this class
        /// stores the token, so keeping it is left to the caller.
        /// </summary>
        public async Task<WebServiceResult<clsAccessToken>> UserLoginAsync(AccountModelReq accountModelReq)
        {
            var body = JsonConvert.SerializeObject(accountModelReq);
            return await webService.PostAsync<clsAccessToken>(LoginUrl, body);
        }
        #endregion

        #region Version
        /// <summary>
        /// Api For Checking Latest App Version
        /// </summary>
        /// <param name="appDetails"></param>
        public async Task<WebServiceResult<AppDetails>> CheckLatestAppVersionAsync(AppDetails appDetails)
        {
            var body = JsonConvert.SerializeObject(appDetails);
            return await webService.PostAsync<AppDetails>(CheckLatestAppVersionUrl, body);
        }

        /// <summary>
        /// Api for Checking if user already logged in on other devices
        /// </summary>
        /// <param name="deviceDetails"></param>
        public async Task<WebServiceResult<AppTokenModel>> CheckUserTokenAsync(DeviceDetailsModel deviceDetails)
        {
            // The device details travel as the JSON body, and the reply comes back as a single
            // AppTokenModel.
            var body = JsonConvert.SerializeObject(deviceDetails);
            return await webService.PostAsync<AppTokenModel>(CheckUserTokenUrl, body);
        }

        /// <summary>
        /// Api for saving app token
        /// </summary>
        /// <param name="logOutModel"></param>
        public async Task<WebServiceResult<string>> SavaAppToken(LogOutModel logOutModel)
        {
            // Reuses LogOutModel as the body for saving the app token, so the same model type is
            // posted here and by LogOutApi; the string reply is returned as read.
            var body = JsonConvert.SerializeObject(logOutModel);
            return await webService.PostAsync<string>(SavaAppTokenUrl, body);
        }
        #endregion

        #region Forgot Password
        public async Task<WebServiceResult<bool>> Forgotpassword(string UserName)
        {
            // The user name goes straight after ForgotpasswordUrl, AppName goes after
            // "&PlatForm=", and the body is empty; for user name "u1" the URL is ForgotpasswordUrl
            // + "u1&PlatForm=" + AppName.
            return await webService.PostAsync<bool>(ForgotpasswordUrl + UserName + "&PlatForm=" + AppName, "");
        }
        #endregion

        #region Queen Apiary List
        public async Task<WebServiceResult<ObservableCollection<ApiaryQueenModel>>> ApiaryQueensAsync()
        {
            // Falls back to "es" when no "CountryCode" preference is stored, so the URL always
            // ends with a country code.
            var countryCode = Microsoft.Maui.Storage.Preferences.Get("CountryCode", "es");
            return await webService.GetAsync<ObservableCollection<ApiaryQueenModel>>(ApiaryQueensUrl + countryCode, "");
        }
        #endregion

        #region Forgot Password Token Verify
        public async Task<WebServiceResult<bool>> ForgotpasswordToken(string UserName, string Token)
        {
            // Both the user name and the token go in the query of a POST with an empty body; for
            // user "u1" and token "T9" the URL ends in "u1&ToolUserToken=T9".
            return await webService.PostAsync<bool>(ForgotpasswordTokenUrl + UserName + "&ToolUserToken=" + Token, "");
        }
        #endregion

        #region ResetToolUserPassworde
        /// <summary>
        /// Posts the reset model to ResetPasswordUrl; ResetPassword further down posts the same
        /// model type to ResetPwdUrl, so choose between the two methods by the endpoint needed.
        /// </summary>
        public async Task<WebServiceResult<bool>> ResetToolUserPassword(PasswordResetModel passwordResetModel)
        {
            var body = JsonConvert.SerializeObject(passwordResetModel);
            return await webService.PostAsync<bool>(ResetPasswordUrl, body);
        }
        #endregion

        #region "Change Password"
        public async Task<WebServiceResult<bool>> ChangePassword(ChangePassword passwordResetModel)
        {
            var body = JsonConvert.SerializeObject(passwordResetModel);
            return await webService.PostAsync<bool>(ChangePasswordUrl, body);
        }
        #endregion

        #region "MessageCount"
        /// <summary>
        /// The count comes back as a string, not an int, so callers must parse it if they need a
        /// number.
        /// </summary>
        public async Task<WebServiceResult<string>> MessageCount(int UserId)
        {
            return await webService.GetAsync<string>(MessageCountUrl + UserId, "");
        }
        #endregion

        #region "My Active Device"
        public async Task<WebServiceResult<ObservableCollection<AppTokenModel>>> MyActiveDeviceApi(string SerialNo)
        {
            // Combines CommanDetails.UserID, as it stands at call time, with the given serial
            // number after "&SerialNo=".
            return await webService.GetAsync<ObservableCollection<AppTokenModel>>(MyActiveDeviceUrl + CommanDetails.UserID + "&SerialNo=" + SerialNo, "");
        }
        #endregion

        #region "Log Out Active Device"
        /// <summary>
        /// This logout is a GET, not a POST; the device token index is its only input and goes at
        /// the end of the URL.
        /// </summary>
        public async Task<WebServiceResult<bool>> LogOutActiveDeviceApi(int devicetokenidx)
        {
            return await webService.GetAsync<bool>(LogOutActiveDeviceUrl + devicetokenidx, "");
        }
        #endregion

        #region "Is Popup"
        public async Task<WebServiceResult<bool>> GetPopup(int userId,int appNames)
        {
            // The path is written inline instead of coming from a named base; userId 12 and
            // appNames 3 give "api/common/CheckUserPopup?UserID=12&AppName=3".
            return await webService.GetAsync<bool>("api/common/CheckUserPopup?UserID=" + userId+"&AppName="+appNames, "");
        }
        #endregion

        #region "MessageList"
        public async Task<WebServiceResult<ObservableCollection<SentMailModel>>> GetMessages(int UserId, int PageIndex, int RecordPerPage, int MessageType)
        {
            // Paging values are passed through untouched, so the caller decides where page
            // numbering starts; UserId 7, MessageType 1, PageIndex 2 and RecordPerPage 20 give
            // MessageListUrl + "7&type=1&PageIndex=2&RecordPerPage=20".
            return await webService.GetAsync<ObservableCollection<SentMailModel>>(MessageListUrl + UserId + "&type=" + MessageType + "&PageIndex=" + PageIndex + "&RecordPerPage=" + RecordPerPage, "");

        }
        #endregion

        #region "DeleteMessages"
        public async Task<WebServiceResult<bool>> DeleteMessage(string MessageId)
        {
            // Deletion is a POST whose only data is the message id appended to DeleteUrl; the body
            // is empty.
            return await webService.PostAsync<bool>(DeleteUrl + MessageId, "");
        }
        #endregion

        #region "ReadMessage"
        public async Task<WebServiceResult<bool>> ReadMessage(string MessageID)
        {
            // Marking a message as read uses a GET, with the id at the end of the URL.
            return await webService.GetAsync<bool>(ReadMessageUrl + MessageID, "");
        }
        #endregion

        #region "FeedBackForm"
        public async Task<WebServiceResult<bool>> SendFeedBack(string FeedBackData, int UserID)
        {
            // Builds an anonymous object so the JSON keys are exactly Idx, FeedBack and UserId.
            // Idx is the stored "UserID" preference (0 if none is stored), while UserId is the
            // parameter, so the two values can differ.
            var _data = new
            {
                Idx = Microsoft.Maui.Storage.Preferences.Get("UserID", 0),
                FeedBack = FeedBackData,
                UserId = UserID,
            };
            var body = JsonConvert.SerializeObject(_data);
            return await webService.PostAsync<bool>(FeedBackUrl, body);
        }
        #endregion

        #region Sign_up

        /// <summary>
        /// Get country list
        /// </summary>
        public async Task<WebServiceResult<ObservableCollection<ItemModel>>> GetCountry()
        {
            return await webService.GetAsync<ObservableCollection<ItemModel>>(CountryUrl, "");
        }

        /// <summary>
        /// Posts the SingupModel and reads the reply as an AccountModelReq, the same type that
        /// UserLoginAsync and NewAccessToken post.
        /// </summary>
        public async Task<WebServiceResult<AccountModelReq>> SignupApi(SingupModel signupModel)
        {
            var body = JsonConvert.SerializeObject(signupModel);
            return await webService.PostAsync<AccountModelReq>(UserRegistrationApi, body);
        }
        #endregion

        #region GetMapPin
        public async Task<WebServiceResult<List<MapPointModel>>> GetMapPin()
        {
            // Fetches map pins for the current CommanDetails.UserID; GetTreatmentMapPin and
            // GetByStanderMapPoint have the same shape against other URL bases and also return
            // List<MapPointModel>.
            return await webService.GetAsync<List<MapPointModel>>(BeeKeeperMapPoint + CommanDetails.UserID, "");
        }
        #endregion

        #region "GetTreatmentMapPin"
        public async Task<WebServiceResult<List<MapPointModel>>> GetTreatmentMapPin()
        {
            return await webService.GetAsync<List<MapPointModel>>(TreaterMapPoints + CommanDetails.UserID, "");
        }
        #endregion

        #region "GetMapTreatmentPin"
        public async Task<WebServiceResult<List<MapPointModel>>> GetMapTreatmentPin(int TreatmentId)
        {
            // Adds the treatment id as a second query value; user 5 and treatment 40 give
            // BeeKeeperTreatmentMapPoint + "5&TreatmentID=40".
            return await webService.GetAsync<List<MapPointModel>>(BeeKeeperTreatmentMapPoint + CommanDetails.UserID + "&TreatmentID=" + TreatmentId, "");
        }
        #endregion

        #region GetTrafficLightValues
        public async Task<WebServiceResult<TrafficLightSignal>> GetTrafficLightValuesApi(string TreatmentId)
        {
            // The treatment id is a string here and is appended as given, unlike the int ids taken
            // by most other methods.
            return await webService.GetAsync<TrafficLightSignal>(GetTrafficLightValues + TreatmentId, "");
        }

        #endregion

        #region "GetTrafficLightsUrl"
        public async Task<WebServiceResult<List<TrafficLightSignal>>> GetTrafficLightsUrl(TrafficLightSignal trafficLightSignal)
        {
            var body = JsonConvert.SerializeObject(trafficLightSignal);
            // Despite the Get in its name, this is a POST: the signal is sent as JSON and a list
            // of signals comes back.
            return await webService.PostAsync<List<TrafficLightSignal>>(GetTrafficLightSpecificUrl, body);
        }
        #endregion

        #region "GetTodo"
        public async Task<WebServiceResult<ObservableCollection<DotoListModel>>> GetTodo(string url)
        {
            return await webService.GetAsync<ObservableCollection<DotoListModel>>(ToDoReInspectionListUrl + url, "");
        }
        #endregion

        #region GetApries
        public async Task<WebServiceResult<ObservableCollection<ApriesModel>>> GetApries()
        {
            return await webService.GetAsync<ObservableCollection<ApriesModel>>(MyApires + CommanDetails.UserID, "");
        }

        #endregion

        #region SaveInspectionDescription
        /// <summary>
        /// Accepts any object and serializes it as is, so the JSON shape depends entirely on what
        /// the caller passes in.
        /// </summary>
        public async Task<WebServiceResult<bool>> SaveInspectionDescription(object obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<bool>(SaveInspectionDescriptionUrl, body);
        }

        #endregion

        #region "QrCodeExistUrl"
        public async Task<WebServiceResult<HivesQrCodeModel>> QrCodeExistUrl(string QRcodedata)
        {
            // The QR code data is appended after "&QrCodeData=" URL-encoded, so the server reads it
            // exactly as scanned.
            return await webService.GetAsync<HivesQrCodeModel>(GetQrCodeExistUrl + CommanDetails.UserID + "&QrCodeData=" + Uri.EscapeDataString(QRcodedata), "");
        }
        #endregion

        #region GetHiveDetailsApi
        public async Task<WebServiceResult<InspectionModel>> GetInspectionDetailsApiList(string HiveData, int SwarmUserId)
        {
            // HiveData is escaped with Uri.EscapeDataString so that '&' or spaces in scanned data
            // cannot split the query, and "A&B" is sent as "A%26B". The SwarmUserId argument
            // follows "&UserID="; it is not the current user.
            return await webService.GetAsync<InspectionModel>(GetInspectionDetailsApiUrl + Uri.EscapeDataString(HiveData) + "&UserID=" + SwarmUserId, "");
        }
        #endregion

        #region PostHiveImage
        public async Task<WebServiceResult<HiveHistortReturn>> PostHiveImageUrl(TakePictureModel takePictureModel)
        {
            // Overwrites CreatedBy on the caller's object before serializing, so the stored
            // "UserID" preference (0 when absent) is sent whatever the caller set, and the object
            // keeps that value after the call. HiveQuickInspectionWithNote, MovingHivesApi,
            // Renewsub_Scription and Update_UserData take the same step.
            takePictureModel.CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0);
            var body = JsonConvert.SerializeObject(takePictureModel);
            return await webService.PostAsync<HiveHistortReturn>(PostSaveHivesPictureUrl, body);
        }

        #endregion

        #region HiveQuickInspectionWithNote
        public async Task<WebServiceResult<bool>> HiveQuickInspectionWithNote(QuickWithNotes obj)
        {
            obj.CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0);
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<bool>(HiveQuickInspectionWithNoteUrl, body);
        }

        #endregion

        #region MovingHivesApi
        public async Task<WebServiceResult<bool>> MovingHivesApi(MovingHivesModel movingHives)
        {
            movingHives.CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0);
            var body = JsonConvert.SerializeObject(movingHives);
            return await webService.PostAsync<bool>(MovingHiveurl, body);
        }

        #endregion

        #region AddApiaryLostColony
        /// <summary>
        /// Like AddApiaryInspectionProAPI and SendHornetPathAsync, this method reads the reply as
        /// an int.
        /// </summary>
        public async Task<WebServiceResult<int>> AddApiaryLostColony(LostColonies obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<int>(AddApiaryColonyLoss, body);
        }
        #endregion

        #region "GetProductTypeApi"
        public async Task<WebServiceResult<List<ItemModel>>> GetProductTypeApi()
        {
            return await webService.GetAsync<List<ItemModel>>(GetProductTypeUrl, "");
        }
        #endregion

        #region AddApiaryTreatment
        public async Task<WebServiceResult<string>> AddApiaryTreatmentAsync(ApiaryTreatmentModel treatmentModel)
        {
            var body = JsonConvert.SerializeObject(treatmentModel);
            // The treatment post returns the server's reply as a string.
            return await webService.PostAsync<string>(AddApiaryTreatment, body);
        }
        #endregion

        #region "GetHive_TypeList"
        public async Task<WebServiceResult<List<ItemModelNew>>> GetHives()
        {
            return await webService.GetAsync<List<ItemModelNew>>(GetHiveTypeListUrl, "");
        }
        #endregion

        #region "GetQRCodeExist"
        public async Task<WebServiceResult<bool>> GetQRCodeExistUrl(HiveQrCode hiveQrCode)
        {
            var body = JsonConvert.SerializeObject(hiveQrCode);
            // Despite its name, this method posts the HiveQrCode as JSON to PostQrCodeUrl and
            // reads back only a bool.
            return await webService.PostAsync<bool>(PostQrCodeUrl, body);
        }
        #endregion

        #region "DeleteToDoReInspectionApi"
        public async Task<WebServiceResult<bool>> DeleteToDoReInspectionApi(int hiveid)
        {
            // The hive id is appended to the URL, and the POST body is empty.
            return await webService.PostAsync<bool>(DeleteToDoReInspectionUrl + hiveid, "");

        }
        #endregion

        #region "SwarmAlertNotification"
        public async Task<WebServiceResult<bool>> SwarmAlertTestNotification(SwarmNotification obj, bool IsTest)
        {
            var body = JsonConvert.SerializeObject(obj);
            // One body goes to either of two endpoints: IsTest true sends it to
            // SwarmAlertTestNoti, false to SwarmAlertNoti.
            return await webService.PostAsync<bool>(IsTest ? SwarmAlertTestNoti : SwarmAlertNoti, body);
        }
        #endregion

        #region OtherSwarms
        public async Task<WebServiceResult<bool>> OtherSwarms(OtherSwarmsModel otherSwarmsModel)
        {
            var body = JsonConvert.SerializeObject(otherSwarmsModel);
            return await webService.PostAsync<bool>(OtherSwarmsApiUrl, body);
        }
        #endregion

        #region "GetSwarmAlertList"
        public async Task<WebServiceResult<List<MessageModel>>> GetSwarmAlertList(int PageIndex, int PageSize)
        {
            // PageIndex and PageSize are sent as PageIndex and RecordPerPage; user 5, page 1 and
            // size 10 give SwarmAlertlist + "5&PageIndex=1&RecordPerPage=10".
            return await webService.GetAsync<List<MessageModel>>(SwarmAlertlist + CommanDetails.UserID + "&PageIndex=" + PageIndex + "&RecordPerPage=" + PageSize, "");
        }
        #endregion

        #region "GetSwarmAlertDetails"
        public async Task<WebServiceResult<SwarmAlertDetailModel>> GetSwarmAlertDetails(int Id)
        {
            return await webService.GetAsync<SwarmAlertDetailModel>(collectSwarmAlertDetails + Id, "");
        }
        #endregion

        #region "NotifyCollectSwarm"
        public async Task<WebServiceResult<bool>> NotifyCollectSwarm(int Id)
        {
            // The current user id comes first and the swarm id follows "&SwarmID=", in a POST with
            // no body.
            return await webService.PostAsync<bool>(collectswarm + CommanDetails.UserID + "&SwarmID=" + Id, "");
        }
        #endregion

        #region "ConfirmSwarmCollection"
        public async Task<WebServiceResult<SwarmAlertDetailModel>> ConfirmSwarmCollection(int Id)
        {
            // Confirmation is done by GET and returns a SwarmAlertDetailModel, the same type
            // GetSwarmAlertDetails reads.
            return await webService.GetAsync<SwarmAlertDetailModel>(confirmcollectswarm + Id, "");
        }
        #endregion

        #region "CompleteSwarm"
        public async Task<WebServiceResult<bool>> CompleteSwarmAsync(CompleteSwarmModel obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<bool>(CompleteSwarm, body);
        }
        #endregion

        #region "GetHiveDetailsFromHiveScanApi"
        public async Task<WebServiceResult<HiveUserData>> GetHiveDetailsFromHiveScanApi(string HiveData)
        {
            // Escapes the scanned data the same way GetInspectionDetailsApiList does, but sends no
            // user id.
            return await webService.GetAsync<HiveUserData>(GetHiveDetailsFromHiveScanApiUrl + Uri.EscapeDataString(HiveData), "");
        }
        #endregion

        #region PostHiveInspection
        public async Task<WebServiceResult<object>> PostHiveInspection(InspectionPictureModel inspectionPictureModel)
        {
            var body = JsonConvert.SerializeObject(inspectionPictureModel);
            // The reply is typed as object and is not bound to a model type here.
            return await webService.PostAsync<object>(PostSaveHivesInspection, body);
        }
        #endregion

        #region AllTreatments
        public async Task<WebServiceResult<ObservableCollection<TreatmentModel>>> GetAllTreatments(TreatmentModel obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            // Posts a TreatmentModel as the filter and reads back a collection of that same type;
            // AddUpdateTreatment posts the same type to a different endpoint.
            return await webService.PostAsync<ObservableCollection<TreatmentModel>>(GetAllTreatmentsUrl, body);
        }
        #endregion

        #region DeleteTreatment
        public async Task<WebServiceResult<object>> DeleteTreatment(string id)
        {
            // Takes the id as a string and appends it unchanged to deletetreatment, with an empty
            // POST body.
            return await webService.PostAsync<object>(deletetreatment + id, "");
        }
        #endregion

        #region GetTreatmentTypeList
        public async Task<WebServiceResult<ObservableCollection<PesticideModel>>> GetTreatmentTypeList()
        {
            // Lists pesticides for the current CommanDetails.UserID.
            return await webService.GetAsync<ObservableCollection<PesticideModel>>(FetchUserPesticideList + CommanDetails.UserID, "");
        }
        #endregion

        #region "AddUpdateTreatment"
        public async Task<WebServiceResult<bool>> AddUpdateTreatment(TreatmentModel obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<bool>(AddUpdateTreatments, body);
        }
        #endregion

        #region GetActivitySummaryAsync
        public async Task<WebServiceResult<List<ActivitySummaryModel>>> GetActivitySummaryAsync(DeviceNotificationRequest1 obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            // Posts a DeviceNotificationRequest1 as JSON and reads back a list of
            // ActivitySummaryModel.
            return await webService.PostAsync<List<ActivitySummaryModel>>(ByStanderActivitySummary, body);
        }
        #endregion

        #region MapPoint
        public async Task<WebServiceResult<List<MapPointModel>>> GetByStanderMapPoint()
        {
            return await webService.GetAsync<List<MapPointModel>>(ByStanderMapPoint + CommanDetails.UserID, "");
        }
        #endregion

        #region SendHornetPath
        public async Task<WebServiceResult<int>> SendHornetPathAsync(HornetModel obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<int>(HornetPath, body);
        }
        #endregion

        #region ResetPassword
        public async Task<WebServiceResult<bool>> ResetPassword(PasswordResetModel passwordResetModel)
        {
            // Formatting.None is also the default of SerializeObject, so this body is the same
            // compact JSON the other methods produce.
            var body = JsonConvert.SerializeObject(passwordResetModel, Formatting.None);
            return await webService.PostAsync<bool>(ResetPwdUrl, body);
        }
        #endregion

        #region SendSwarmRequest
        public async Task<WebServiceResult<bool>> SendSwarmRequest(int UserId)
        {
            // This method sends a request but uses a GET, with the user id at the end of the URL.
            return await webService.GetAsync<bool>(SendSwarmRequestUrl + UserId, "");
        }
        #endregion

        #region SwarmReceivedOrCancel
        public async Task<WebServiceResult<bool>> SwarmReceivedOrCancel(SwarmCollectionRequestModel obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            // Posts the collection request model to a single URL for both outcomes named in the
            // method.
            return await webService.PostAsync<bool>(SwarmReceivedOrCancelUrl, body);
        }

        #endregion

        #region Renew_Subscription
        public async Task<WebServiceResult<bool>> Renewsub_Scription(UserDetailsModel obj)
        {
            obj.CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0);
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<bool>(Renew_Subscription_Url, body);
        }
        #endregion



        #region ReuseQRCode
        public async Task<WebServiceResult<object>> ReuseQRCodeApi(int HiveID)
        {
            // The hive id goes at the end of the URL, and the reply is left untyped.
            return await webService.GetAsync<object>(ReuseQRCodeUrl + HiveID, "");
        }
        #endregion

        #region "Check ToDo Pending"
        public async Task<WebServiceResult<object>> CheckToDoPending(int HiveID)
        {
            return await webService.GetAsync<object>(CheckToDoPendingUrl + HiveID, "");
        }
        #endregion

        #region SaveTemperament
        public async Task<WebServiceResult<object>> SaveTemperament(TemperamentModelNew obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<object>(SaveTemperamentUrl, body);
        }
        #endregion

        #region AddOrUpdateApiary
        public async Task<WebServiceResult<object>> AddOrUpdateApiary(BeeKeeperModel obj)
        {
            var body = JsonConvert.SerializeObject(obj);
            return await webService.PostAsync<object>(AddOrUpdateApiaryUrl, body);
        }
        #endregion

        #region DeleteApiary
        public async Task<WebServiceResult<object>> DeleteApiary(int ApiaryID)
        {
            // The body is a newly constructed BeeKeeperModel serialized with its default values;
            // the id of the apiary to delete travels only in the URL.
            var body = JsonConvert.SerializeObject(new BeeKeeperModel());
            return await webService.PostAsync<object>(DeleteApiaryUrl + ApiaryID, body);
        }
        #endregion

        #region FetchUsersColnies
        public async Task<WebServiceResult<List<HivesQrCodeModel>>> FetchUsersColnies(FilterData filterData)
        {
            var body = JsonConvert.SerializeObject(filterData);
            // Posts the filter as JSON; the colonies come back as HivesQrCodeModel, the same type
            // QrCodeExistUrl and HivesQRCodeList use.
            return await webService.PostAsync<List<HivesQrCodeModel>>(FetchUsersColniesUrl, body);
        }
        #endregion

        #region GetAppLanguageList
        public async Task<WebServiceResult<List<CSelectItem>>> GetAppLanguageList(int appNames)
        {
            // The app identifier is an int appended directly to the URL.
            return await webService.GetAsync<List<CSelectItem>>(GetAppLanguageListUrl + appNames, "");
        }
        #endregion

        #region HivesQRCodeList
        public async Task<WebServiceResult<List<HivesQrCodeModel>>> HivesQRCodeList(int UserId)
        {
            return await webService.GetAsync<List<HivesQrCodeModel>>(HivesQRCodeListUrl + UserId, "");
        }
        #endregion

        #region GetUserDetailsByAccessCode

        public async Task<WebServiceResult<AccessCodeModel>> GetUserDetailsByAccessCode(string accessCode)
        {
            return await webService.GetAsync<AccessCodeModel>(GetUserDetailsByAccessCodeUrl + accessCode, "");
        }
        #endregion

        #region UserDetailsModel
        public async Task<WebServiceResult<UsersDetailModel>> FetchUserData(int UserIdx)
        {
            // Uses the same inline path as GetUserDetails, but this method reads the reply as
            // UsersDetailModel and that one as UserDetailsModel, so one response is bound to two
            // model types.
            return await webService.GetAsync<UsersDetailModel>("api/Account/FetchUserData?User_Idx=" + UserIdx, "");
        }
        #endregion

        #region Update_UserData
        public async Task<WebServiceResult<object>> Update_UserData(SingupModel signUpModel)
        {
            // As in PostHiveImageUrl, CreatedBy is replaced by the stored "UserID" before the
            // update is sent.
            signUpModel.CreatedBy = Microsoft.Maui.Storage.Preferences.Get("UserID", 0);
            var body = JsonConvert.SerializeObject(signUpModel);
            return await webService.PostAsync<object>(Update_UserDataUrl, body);
        }
        #endregion

        #region NewAccessToken
        public async Task<WebServiceResult<string>> NewAccessToken(AccountModelReq accountModelReq)
        {
            var body = JsonConvert.SerializeObject(accountModelReq);
            // Posts the same request type as UserLoginAsync but reads back only a string.
            return await webService.PostAsync<string>(NewAccessTokenUrl, body);
        }
        #endregion

        #region Two_Step_Authentication
        public async Task<WebServiceResult<TwoStepAuthModel>> UserAuthentication(AccountModelReq model)
        {
            var body = JsonConvert.SerializeObject(model);
            // Credentials are posted and a TwoStepAuthModel is returned; OtpVerification below
            // posts an AccountModelForOTP to a separate URL and returns only a bool.
            return await webService.PostAsync<TwoStepAuthModel>(UserAuthenticationUrl, body);
        }

        public async Task<WebServiceResult<bool>> OtpVerification(AccountModelForOTP model)
        {
            var body = JsonConvert.SerializeObject(model);
            return await webService.PostAsync<bool>(OtpVerificationUrl, body);
        }

        public async Task<WebServiceResult<bool>> Check2StepVerification(string uname)
        {
            return await webService.GetAsync<bool>(Check2StepVerificationUrl + uname, "");
        }

        public async Task<WebServiceResult<bool>> Enable2StepVerificationCode(int uid, int vtype)
        {
            // The verification type comes right after the base and the user id after "&&UserID=";
            // vtype 2 and uid 9 give Enable2StepVerificationCodeUrl + "2&&UserID=9".
            return await webService.GetAsync<bool>(Enable2StepVerificationCodeUrl + vtype + "&&UserID=" + uid, "");
        }
        #endregion

        #region DeleteAccount
        public async Task<WebServiceResult<bool>> DeleteAccount(int UserId)
        {
            // Account deletion is a POST with the user id in the URL and an empty body.
            return await webService.PostAsync<bool>(AccountDeleteUrl + UserId, "");
        }
        #endregion

        #region DisableTwoStepVerification
        public async Task<WebServiceResult<bool>> DisableTwoStepVerification(int uid)
        {
            // Turning two-step verification off is a GET whose only input is the user id.
            return await webService.GetAsync<bool>(DisableTwoStepVerificationUrl + uid, "");
        }
        #endregion

        #region GetUserDetails
        public async Task<WebServiceResult<UserDetailsModel>> GetUserDetails(int UserId)
        {
            return await webService.GetAsync<UserDetailsModel>("api/Account/FetchUserData?User_Idx=" + UserId, "");
        }
        #endregion

        #region NotifyAsianHornet
        public async Task<WebServiceResult<object>> NotifyAsianHornet(int Id)
        {
            // The id is appended to the URL, and the reply is left untyped.
            return await webService.GetAsync<object>(NotifyAsianHornetUrl + Id, "");
        }
        #endregion

        #region SaveHornetVideo
        public async Task<WebServiceResult<bool>> SaveHornetVideo(TrackingMediaVideo trackingMediaVideo)
        {
            var body = JsonConvert.SerializeObject(trackingMediaVideo);
            // Video and sound are saved by separate methods, each with its own model type and URL.
            return await webService.PostAsync<bool>(SaveHornetVideoUrl, body);
        }
        #endregion

        #region SaveHornetSound
        public async Task<WebServiceResult<bool>> SaveHornetSound(TrackingMediaAudio trackingMediaSound)
        {
            var body = JsonConvert.SerializeObject(trackingMediaSound);
            return await webService.PostAsync<bool>(SaveHornetSoundUrl, body);
        }
        #endregion

        #region re-notify
        public async Task<WebServiceResult<bool>> ReNotifySwarm(SwarmNotification model)
        {
            var body = JsonConvert.SerializeObject(model);
            // Posts the same SwarmNotification model type as SwarmAlertTestNotification, but to
            // ReNotifySwarmUrl.
            return await webService.PostAsync<bool>(ReNotifySwarmUrl, body);
        }
        #endregion

        #region FetchWeatherReport
        public async Task<WebServiceResult<WeatherData>> GetWeather(int apiaryID,int hiveID)
        {
            // Apiary 3 and hive 8 give GetWeatherUrl + "3&&HiveID=8"; SaveWeatherReport posts the
            // same WeatherData type back.
            return await webService.GetAsync<WeatherData>(GetWeatherUrl + apiaryID + "&&HiveID="+hiveID, "");
        }
        #endregion

        #region SwarmRequestinArea
        public async Task<WebServiceResult<SwarmRequestinAreaModel>> GetSwarmRequestInArea(int SwarmID,int UserID, int no)
        {
            // Three values are appended in order: the swarm id after the base, then UserID, then
            // PageNo; swarm 4, user 9 and page 1 give GetSwarmRequestInAreaUrl +
            // "4&&UserID=9&&PageNo=1".
            return await webService.GetAsync<SwarmRequestinAreaModel>(GetSwarmRequestInAreaUrl + SwarmID + "&&UserID=" + UserID + "&&PageNo="+no, "");
        }
        #endregion

        #region SwarmRequestSatisfied
        public async Task<WebServiceResult<object>> SwarmRequestSatisfied(int SwarmID, int SwarmCollectorID)
        {
            // Both ids go in the query of a POST with an empty body.
            return await webService.PostAsync<object>(SwarmRequestSatisfiedUrl + SwarmID + "&SwarmCollectorID="+ SwarmCollectorID,"");
        }
        #endregion
        #region SaveWeatherReport
        public async Task<WebServiceResult<bool>> SaveWeatherReport(WeatherData model)
        {
            var body = JsonConvert.SerializeObject(model);
            return await webService.PostAsync<bool>(SaveWeatherReportUrl, body);
        }
        #endregion

        #region UserProfile
        public async Task<WebServiceResult<UserDetailsModel>> UpdateUserProfile(UserDetailsModel userDetailsModel)
        {
            var body = JsonConvert.SerializeObject(userDetailsModel);
            // The reply is read as UserDetailsModel, the same type that is sent.
            return await webService.PostAsync<UserDetailsModel>(UpdateUserDetailsUrl, body);
        }
        #endregion
        #region CountryCode
        public async Task<WebServiceResult<List<CSelectItem>>> CountryCode(int UserId)
        {
            // Returns the list as CSelectItem entries, the same item type GetAppLanguageList uses.
            return await webService.GetAsync<List<CSelectItem>>(CountryCodeUrl + UserId, "");
        }
        #endregion

        #region GetWhat3WordApiUrl
        /// <summary>
        /// Latitude and longitude are turned into text with the invariant number format, so 51.5 is
        /// sent as "51.5" whatever the device locale.
        /// </summary>
        public async Task<WebServiceResult<String>> GetWhat3WordApi(decimal latitude,decimal longitude)
        {
            return await webService.GetAsync<String>(GetWhat3WordUrl + latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&Longitude=" + longitude.ToString(System.Globalization.CultureInfo.InvariantCulture), "");
        }
        #endregion
    }
}
