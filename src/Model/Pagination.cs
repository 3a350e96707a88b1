/*
 * Holds paging, search and sort parameters. Although it derives from Prism's BindableBase, its
 * plain auto-properties raise no change notifications when set.
 */
using Prism.Mvvm;

namespace rentaLix.Model
{
    public class Pagination : BindableBase
    {
        public int PageIndex { get; set; }
        public int TotalPage { get; set; }
        public int TotalRecords { get; set; }
        public int? RecordPerPage { get; set; }

        public string SearchText { get; set; }

        public string orderColumn { get; set; }

        public string order { get; set; }

       
    }
}
