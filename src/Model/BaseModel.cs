/*
 * Creator, modifier and creation date, the date also as text, on top of Pagination's members.
 */
namespace rentaLix.Model
{
    public class BaseModel : Pagination
    {
        public int? CreatedBy { get; set; }
        public int? ModifyBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string strCreatedDate { get; set; }
    }
}
