/*
 * Carries a swarm notification: a name and phone, zip code, a second name and phone pair, captured
 * image bytes, and a double-precision position.
 */
namespace rentaLix.Model
{
    public class SwarmNotification : BaseModel
    {
        public string Name { get; set; }
        public string Telphone { get; set; }
        public string ZipCode { get; set; }
        public string PTelephone { get; set; }
        public string PName { get; set; }
        public byte[] CaptureImage { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int SwarmID { get; set; }
    }
}
