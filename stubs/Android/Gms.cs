// Stand-in for Google Play services (Android.Gms): the location settings check answers that the
// phone's settings are met.
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;

namespace Android.Gms.Common.Apis
{
    public class Api { }

    public class GoogleApiClient
    {
        public void Connect() { }
        public void Disconnect() { }

        public class Builder
        {
            public Builder(Context context) { }
            public Builder AddApi(Api api) => this;
            public GoogleApiClient Build() => new();
        }
    }

    public class PendingResult
    {
        readonly object result;

        public PendingResult(object result) => this.result = result;

        /// <summary>
        /// Runs the callback at once on the calling thread, where Play services delivers the result
        /// later.
        /// </summary>
        public void SetResultCallback<T>(Action<T> callback) => callback((T)result);
    }

    public class Status
    {
        public int StatusCode { get; init; }

        /// <summary>
        /// Shows nothing, unlike Play services, which opens the settings dialog and reports back to
        /// the activity.
        /// </summary>
        public void StartResolutionForResult(Activity activity, int requestCode) { }
    }
}

namespace Android.Gms.Location
{
    public interface ISettingsApi
    {
        PendingResult CheckLocationSettings(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest);
    }

    public class LocationRequest
    {
        public static LocationRequest Create() => new();
        public LocationRequest SetPriority(int priority) => this;
        public LocationRequest SetInterval(long millis) => this;
        public LocationRequest SetFastestInterval(long millis) => this;
    }

    public static class LocationServices
    {
        public static Api API { get; } = new();
        public static ISettingsApi SettingsApi { get; } = new Settings();

        class Settings : ISettingsApi
        {
            public PendingResult CheckLocationSettings(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest) =>
                new(new LocationSettingsResult { Status = new Status { StatusCode = LocationSettingsStatusCodes.Success } });
        }
    }

    public class LocationSettingsRequest
    {
        public class Builder
        {
            public Builder AddLocationRequest(LocationRequest request) => this;
            public Builder SetAlwaysShow(bool show) => this;
            public LocationSettingsRequest Build() => new();
        }
    }

    public class LocationSettingsResult
    {
        public Status Status { get; init; }
    }

    public static class LocationSettingsStatusCodes
    {
        public const int Success = 0;
        public const int ResolutionRequired = 6;
    }
}
