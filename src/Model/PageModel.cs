/*
 * Describes one navigation entry: icon, page name, title and a message flag.
 */
namespace rentaLix.Model
{
    public class PageModel : BaseModel
    {
        public string Icon { get; set; }
        public string PageName { get; set; }
        public string Title { get; set; }
        public bool IsMessage { get; set; }
    }
}
