/*
 * Up to four pictures as raw bytes, with a HiveData string and the creating user's id.
 */
namespace rentaLix.Model
{
    public class InspectionPictureModel
    {
        public int? CreatedBy { get; set; }
        public string HiveData { get; set; }
        public byte[] Picture1 { get; set; }
        public byte[] Picture2 { get; set; }
        public byte[] Picture3 { get; set; }
        public byte[] Picture4 { get; set; }
    }
}
