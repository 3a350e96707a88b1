/*
 * Filter and paging input: a user, with optional creator, apiary, page number and zero-colony
 * flag, plus a page size.
 */
namespace rentaLix.Model
{
    public class FilterData
    {
        public int? CreatedBy { get; set; }
        public int UserID { get; set; }
        public int RecordPerPage { get; set; }
        public bool? WithZeroColony { get; set; }
        public int? ApiaryID { get; set; }
        public int? PageNo { get; set; }
    }
}
