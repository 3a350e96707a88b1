/*
 * Prism setup passed to UsePrism in MauiProgram. Configure registers every type first and then
 * opens the first window by navigating to "/OneTimeLoginPage"; the leading slash makes that page
 * the root of the navigation stack. RegisterTypes pairs each page with its view model, so a
 * navigation name resolves to a page whose BindingContext is that view model. It also registers
 * the platform services that view models receive from the container, and for ILocationPopUp also
 * in MAUI's DependencyService.
 */
using Microsoft.Maui.Controls;
using Prism;
using Prism.Ioc;
using fentaTo.DependencyServices;
using fentaTo.Platforms;
using rentaLix.DependencyServices;
using rentaLix.ViewModels;
using rentaLix.Views;

namespace fentaTo;
internal static class PrismStartup
{
    public static void Configure(PrismAppBuilder builder)
    {
        // OneTimeLoginPage must stay registered below, since this first navigation resolves it by
        // name.
        builder.RegisterTypes(RegisterTypes)
            .CreateWindow("/OneTimeLoginPage");
    }
    /// <summary>
    /// Runs once inside Configure before the first navigation; each page named in a navigation URI
    /// has to be registered here.
    /// </summary>
    private static void RegisterTypes(IContainerRegistry containerRegistry)
    {
        // Registered without a view model so navigation URIs can wrap pages in a NavigationPage
        // segment.
        containerRegistry.RegisterForNavigation<NavigationPage>();
        // With no name given, the navigation key is the page's type name, here "DashBoardPage".
        containerRegistry.RegisterForNavigation<DashBoardPage, DashBoardPageViewModel>();
        containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
        containerRegistry.RegisterForNavigation<OneTimeLoginPage, OneTimeLoginViewModel>();
        containerRegistry.RegisterForNavigation<ForgotPasswordPage, ForgotPasswordPageViewModel>();
        containerRegistry.RegisterForNavigation<HelpPage, HelpPageViewModel>();
        containerRegistry.RegisterForNavigation<RegistrationPage, RegistrationPageViewModel>();
        containerRegistry.RegisterForNavigation<TokenPage, TokenPageViewModel>();
        containerRegistry.RegisterForNavigation<ConfirmPasswordPage, ConfirmPasswordPageViewModel>();
        containerRegistry.RegisterForNavigation<MapPage, MapPageViewModel>();
        containerRegistry.RegisterForNavigation<MessagePage, MessagePageViewModel>();
        // Pairs are explicit, so view model names need not follow the page's name, as with
        // ImagePage and ImageViewModel.
        containerRegistry.RegisterForNavigation<ImagePage, ImageViewModel>();
        containerRegistry.RegisterForNavigation<ActiveDevice, ActiveDeviceViewModel>();
        containerRegistry.RegisterForNavigation<ChangePasswordd, ChangePasswordViewModel>();
        containerRegistry.RegisterForNavigation<MapPage, MapPageViewModel>();
        containerRegistry.RegisterForNavigation<TrafficLightPage, TrafficLightPageViewModel>();
        containerRegistry.RegisterForNavigation<TodoPage, TodoPageViewModel>();
        containerRegistry.RegisterForNavigation<ApiaryMapPage, ApiaryMapPageViewModel>();
        containerRegistry.RegisterForNavigation<HiveHistoryPage, HiveHistoryViewModel>();
        containerRegistry.RegisterForNavigation<PelmemexView, PelmemexViewViewModel>();
        containerRegistry.RegisterForNavigation<HiveTaskPage, HiveTaskPageViewModel>();
        containerRegistry.RegisterForNavigation<ColonyLossPage, ColonyLossPageViewModel>();
        containerRegistry.RegisterForNavigation<InspectionPage, InspectionPageViewModel>();
        containerRegistry.RegisterForNavigation<TreatmentPage, TreatmentPageViewModel>();
        containerRegistry.RegisterForNavigation<AddHivePage, AddHivePageViewModel>();
        containerRegistry.RegisterForNavigation<ImagePreviewPage, ImagePreviewPageViewModel>();
        containerRegistry.RegisterForNavigation<SwarmMessage, SwarmMessageViewModel>();
        containerRegistry.RegisterForNavigation<SwarmPage, SwarmPageViewModel>();
        containerRegistry.RegisterForNavigation<SwarmAlert, SwarmAlertViewModel>();
        containerRegistry.RegisterForNavigation<EnvironmentalPage, EnvironmentalPageViewModel>();
        containerRegistry.RegisterForNavigation<OtherSwarm, OtherSwarmViewModel>();
        containerRegistry.RegisterForNavigation<SwarmAlertDetailsPage, SwarmAlertDetailViewModel>();
        containerRegistry.RegisterForNavigation<CollectionResultPage, CollectionResultViewModel>();
        containerRegistry.RegisterForNavigation<BeeInspectorInspectionPage, BeeInspectorInspectionPageViewModel>();
        containerRegistry.RegisterForNavigation<BeeInspectorInspectionDetailPage, BeeInspectorInspectionDetailPageViewModel>();
        containerRegistry.RegisterForNavigation<RecordTreatmentMap, RecordTreatmentMapViewModel>();
        containerRegistry.RegisterForNavigation<AddRecordTreatmentPage, AddRecordTreatmentViewModel>();
        containerRegistry.RegisterForNavigation<ActivitySummary, ActivitySummaryViewModel>();
        containerRegistry.RegisterForNavigation<AdministratorPage, AdministratorPageViewModel>();
        containerRegistry.RegisterForNavigation<NavigationScreenPage, NavigationScreenPageViewModel>();
        containerRegistry.RegisterForNavigation<WebViewPage, WebViewPageViewModel>();
        containerRegistry.RegisterForNavigation<HomePage, HomePageViewModel>();
        containerRegistry.RegisterForNavigation<MessageSupportPage, MessageSupportPageViewModel>();
        containerRegistry.RegisterForNavigation<FirstTimeChangePassword, FirstTimeChangePasswordViewModel>();
        containerRegistry.RegisterForNavigation<SwarmRequest, SwarmRequestViewModel>();
        containerRegistry.RegisterForNavigation<HelpNew, HelpNewViewModel>();
        containerRegistry.RegisterForNavigation<ApiaryDetailsPage, ApiaryDetailsPageViewModel>();
        containerRegistry.RegisterForNavigation<LocalDataPage, LocalDataPageViewModel>();
        containerRegistry.RegisterForNavigation<AccessKeyPage, AccessKeyPageViewModel>();
        containerRegistry.RegisterForNavigation<MyProfilePage, MyProfilePageViewModel>();
        containerRegistry.RegisterForNavigation<EditAccount, EditAccountViewModel>();
        containerRegistry.RegisterForNavigation<MessageDetailPage, MessageDetailViewModel>();
        // Register is transient: each resolve builds a new LocationPopup, which holds no state of
        // its own.
        containerRegistry.Register<ILocationPopUp, LocationPopup>();
        // MapPage asks DependencyService for it on Android.
        DependencyService.Register<ILocationPopUp, LocationPopup>();
        // Also transient, so each resolve gets its own recorder state; StartRecordingAsync,
        // StopRecording and GetAudioStreamAsync must be called on the same instance to get the
        // recorded stream.
        containerRegistry.Register<IAudioRecorderService, AudioRecorderService>();

       
    }
}
