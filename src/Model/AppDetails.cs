/*
 * Plain data carrier for an app's platform and version, with flags for whether an update exists
 * and whether it is required.
 */
namespace rentaLix.Model
{
    public class AppDetails
    {
        public int? CreatedBy { get; set; }
        public AppNames AppName { get; set; }
        public string Platform { get; set; }
        public string CurrentVersion { get; set; }
        public bool UpdateAvailable { get; set; }
        public bool UpdateRequired { get; set; }
    }
}
