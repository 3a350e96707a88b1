/*
 * Help entry with a numeric id, icon text and a name.
 */
namespace rentaLix.Model
{
    public class HelpModel
    {
        public int Id { get; set; }
        public string? Icon { get; set; }
        public string? Name { get; set; }
    }
}
