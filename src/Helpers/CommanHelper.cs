using System.Globalization;
using Plugin.Media;
using Plugin.Media.Abstractions;
using fentaTo.AppResource;
using rentaLix.Model;

namespace rentaLix.Helpers
{
    public static class CommanHelper
    {
        /// <summary>
        /// Shows the app's strings in the chosen language and keeps the choice in the "Country"
        /// and "CountryCode" preferences, which the next start reads back. Without a code (nothing
        /// saved or nothing picked) nothing changes.
        /// </summary>
        public static void LanguageChangeHelper(LanguageModel language)
        {
            if (string.IsNullOrEmpty(language.CountryCode))
                return;
            AppResources.Culture = new CultureInfo(language.CountryCode);
            Preferences.Set("Country", language.Country);
            Preferences.Set("CountryCode", language.CountryCode);
        }

        /// <summary>
        /// Asks only when the permission is not granted yet, and returns the final status.
        /// </summary>
        public static async Task<PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission) where T : Permissions.BasePermission
        {
            var status = await permission.CheckStatusAsync();
            if (status != PermissionStatus.Granted)
                status = await permission.RequestAsync();
            return status;
        }

        /// <summary>
        /// Latitude and longitude of the current position, or null when there is none (location
        /// off, permission refused, no fix).
        /// </summary>
        public static async Task<Tuple<decimal, decimal>> GetLocationService(bool bestAccuracy = true)
        {
            try
            {
                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(bestAccuracy ? GeolocationAccuracy.Best : GeolocationAccuracy.Medium));
                if (location == null)
                    return null;
                return new Tuple<decimal, decimal>((decimal)location.Latitude, (decimal)location.Longitude);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes a photo and returns its bytes and an image of them, or null when no photo was
        /// taken (cancelled, camera refused or missing). allowGallery is what the "use an existing
        /// screenshot" caller passes; the camera here offers no gallery, so it is not read.
        /// </summary>
        public static async Task<Tuple<byte[], ImageSource>> CameraService(bool allowGallery = true)
        {
            try
            {
                await CrossMedia.Current.Initialize();
                var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions());
                if (file == null)
                    return null;
                using var stream = file.GetStream();
                byte[] bytes = ReadFully(stream);
                return new Tuple<byte[], ImageSource>(bytes, ImageSource.FromStream(() => new MemoryStream(bytes)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte[] ReadFully(Stream input)
        {
            using (var ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the bytes to the temporary folder under the given name and returns the path.
        /// </summary>
        public static string SaveTempPicture(string fileName, byte[] data)
        {
            string path = Path.Combine(Path.GetTempPath(), fileName);
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
