// Stand-ins for MAUI Essentials device services on the phone: Preferences in a JSON file in the
// app's data folder, SecureStorage in a file of its own there (the phone's keystore), app and
// device info (the system theme Light unless THEME=Dark or THEME=Unspecified, a phone without one),
// the network (Phone.NetworkOn), the position from the LOCATION environment variable ("lat,lon"), a
// placemark there with the postcode in POSTCODE (none without it), a compass that reports the
// HEADING environment variable (degrees) or north once it starts; launcher, browser, maps, dialer
// and share sheet print what they would open; no vibration.
using System.Globalization;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace Stubs
{
    sealed class FilePreferences : IPreferences
    {
        readonly string file;
        readonly Dictionary<string, Dictionary<string, JsonElement>> sets;

        public FilePreferences(string file)
        {
            this.file = file;
            sets = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(file)) : new();
        }

        Dictionary<string, JsonElement> Values(string sharedName)
        {
            sharedName ??= "";
            return sets.TryGetValue(sharedName, out var values) ? values : sets[sharedName] = new();
        }

        public bool ContainsKey(string key, string sharedName)
        {
            lock (sets)
                return Values(sharedName).ContainsKey(key);
        }

        public T Get<T>(string key, T defaultValue, string sharedName)
        {
            lock (sets)
                return Values(sharedName).TryGetValue(key, out var value) ? value.Deserialize<T>() : defaultValue;
        }

        /// <summary>
        /// Any T is kept as JSON here, whereas MAUI's Preferences takes only its supported types
        /// and throws NotSupportedException for others.
        /// </summary>
        public void Set<T>(string key, T value, string sharedName)
        {
            lock (sets)
            {
                if (value == null)
                    Values(sharedName).Remove(key);
                else
                    Values(sharedName)[key] = JsonSerializer.SerializeToElement(value);
                Save();
            }
        }

        public void Remove(string key, string sharedName)
        {
            lock (sets)
            {
                Values(sharedName).Remove(key);
                Save();
            }
        }

        public void Clear(string sharedName)
        {
            lock (sets)
            {
                Values(sharedName).Clear();
                Save();
            }
        }

        void Save() => File.WriteAllText(file, JsonSerializer.Serialize(sets));
    }

    // Stand-in for the phone's keystore behind SecureStorage: the values stay in a JSON file of their
    // own in the app's data folder, apart from the preferences, as the keystore holds them apart.
    sealed class KeystoreSecureStorage(string file) : ISecureStorage
    {
        /// <summary>
        /// The values sit in their file as plain JSON and are not encrypted, unlike MAUI's
        /// SecureStorage on Android, which encrypts them with a keystore key.
        /// </summary>
        readonly FilePreferences values = new(file);

        public Task<string> GetAsync(string key) => Task.FromResult(values.Get<string>(key, null, null));

        public Task SetAsync(string key, string value)
        {
            ArgumentNullException.ThrowIfNull(value);
            values.Set(key, value, null);
            return Task.CompletedTask;
        }

        public bool Remove(string key)
        {
            values.Remove(key, null);
            return true;
        }

        public void RemoveAll() => values.Clear(null);
    }

    sealed class PhoneAppInfo : IAppInfo
    {
        public string PackageName => Phone.PackageName;
        public string Name => Phone.PackageName;
        public Version Version => Phone.App?.GetName().Version ?? new Version(1, 0);
        public string VersionString => Version.ToString();
        public string BuildString => Version.Build.ToString(CultureInfo.InvariantCulture);
        public AppTheme RequestedTheme => Enum.TryParse<AppTheme>(Environment.GetEnvironmentVariable("THEME"), true, out var theme) ? theme : AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
        public void ShowSettingsUI() => Phone.Say("opens the app's settings screen");
    }

    sealed class PhoneDeviceInfo : IDeviceInfo
    {
        public string Model => "stand-in phone";
        public string Manufacturer => "stubs";
        public string Name => "phone";
        public string VersionString => "14";
        public Version Version => new(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    sealed class PhoneConnectivity : IConnectivity
    {
        public IEnumerable<ConnectionProfile> ConnectionProfiles => Phone.NetworkOn ? new[] { ConnectionProfile.WiFi } : Array.Empty<ConnectionProfile>();
        public NetworkAccess NetworkAccess => Phone.NetworkOn ? NetworkAccess.Internet : NetworkAccess.None;
        /// <summary>
        /// This event is never raised, even when Phone.NetworkOn changes, whereas MAUI raises
        /// ConnectivityChanged when the connection changes.
        /// </summary>
        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    sealed class PhoneGeolocation : IGeolocation
    {
        static Location Current()
        {
            var parts = Environment.GetEnvironmentVariable("LOCATION")?.Split(',');
            return parts?.Length == 2
                ? new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)) { Timestamp = DateTimeOffset.Now }
                : null;
        }

        public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Current());
        /// <summary>
        /// The request's accuracy and timeout and the token are all ignored, and without LOCATION
        /// the result is null at once.
        /// </summary>
        public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Current());
        public bool IsListeningForeground => false;
        public bool IsEnabled => true;
        /// <summary>
        /// Listening never starts here: the call gives false and LocationChanged is never raised,
        /// whereas MAUI starts listening and raises LocationChanged with each new position.
        /// </summary>
        public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => Task.FromResult(false);
        public void StopListeningForeground() { }
        public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged;
        public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed;
    }

    sealed class PhoneGeocoding : IGeocoding
    {
        public Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude) =>
            Task.FromResult(Environment.GetEnvironmentVariable("POSTCODE") is { Length: > 0 } code
                ? new[] { new Placemark { Location = new Location(latitude, longitude), PostalCode = code } }
                : Enumerable.Empty<Placemark>());
        public Task<IEnumerable<Location>> GetLocationsAsync(string address) => Task.FromResult(Enumerable.Empty<Location>());
    }

    sealed class PhoneCompass : ICompass
    {
        public bool IsSupported => true;
        public bool IsMonitoring { get; private set; }
        public void Start(SensorSpeed sensorSpeed) => Start(sensorSpeed, false);

        public void Start(SensorSpeed sensorSpeed, bool applyLowPassFilter)
        {
            IsMonitoring = true;
            var heading = double.TryParse(Environment.GetEnvironmentVariable("HEADING"), NumberStyles.Float, CultureInfo.InvariantCulture, out var h) ? h : 0;
            // Only one reading is raised, during Start, so a handler added after Start gets none;
            // MAUI's compass keeps raising ReadingChanged while it is monitoring.
            ReadingChanged?.Invoke(this, new CompassChangedEventArgs(new CompassData(heading)));
        }

        public void Stop() => IsMonitoring = false;
        public event EventHandler<CompassChangedEventArgs> ReadingChanged;
    }

    sealed class PhoneLauncher : ILauncher
    {
        /// <summary>
        /// Every URI counts as openable here, whereas MAUI asks the platform whether an app can
        /// open it.
        /// </summary>
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
        public Task<bool> OpenAsync(Uri uri) => TryOpenAsync(uri);
        public Task<bool> TryOpenAsync(Uri uri)
        {
            Phone.Say("opens " + uri);
            return Task.FromResult(true);
        }

        public Task<bool> OpenAsync(OpenFileRequest request)
        {
            Phone.Say("opens file " + request.File?.FullPath);
            return Task.FromResult(true);
        }
    }

    sealed class PhoneBrowser : IBrowser
    {
        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            Phone.Say("browser opens " + uri);
            return Task.FromResult(true);
        }
    }

    sealed class PhoneMap : IMap
    {
        public Task OpenAsync(double latitude, double longitude, MapLaunchOptions options) => TryOpenAsync(latitude, longitude, options);
        public Task OpenAsync(Placemark placemark, MapLaunchOptions options) => TryOpenAsync(placemark, options);
        public Task<bool> TryOpenAsync(double latitude, double longitude, MapLaunchOptions options) =>
            Open(string.Create(CultureInfo.InvariantCulture, $"{latitude},{longitude}"));
        public Task<bool> TryOpenAsync(Placemark placemark, MapLaunchOptions options) => Open(placemark.ToString());

        static Task<bool> Open(string where)
        {
            Phone.Say("maps app opens " + where);
            return Task.FromResult(true);
        }
    }

    sealed class PhoneDialerStandIn : IPhoneDialer
    {
        public bool IsSupported => true;
        public void Open(string number) => Phone.Say("dialer opens " + number);
    }

    sealed class PhoneShare : IShare
    {
        public Task RequestAsync(ShareTextRequest request) => Say($"{request.Title}: {request.Text} {request.Uri}".TrimEnd());
        public Task RequestAsync(ShareFileRequest request) => Say(request.Title + ": " + request.File?.FullPath);
        public Task RequestAsync(ShareMultipleFilesRequest request) => Say(request.Title + ": " + string.Join(", ", request.Files.Select(f => f.FullPath)));

        static Task Say(string what)
        {
            Phone.Say("share sheet opens " + what);
            return Task.CompletedTask;
        }
    }

    sealed class PhoneVibration : IVibration
    {
        public bool IsSupported => true;
        public void Vibrate() { }
        public void Vibrate(TimeSpan duration) { }
        public void Cancel() { }
    }

    // The phone's text sizes for the named sizes that styles use (FontSize="Medium"), in Android's sp.
    sealed class PhoneFontSizes : Microsoft.Maui.Controls.Internals.IFontNamedSizeService
    {
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small or NamedSize.Default => 14,
            NamedSize.Medium or NamedSize.Body or NamedSize.Subtitle => 16,
            NamedSize.Large => 22,
            NamedSize.Title => 24,
            NamedSize.Caption => 12,
            _ => 14,
        };
    }
}
