
/*
 * Holds one list entry's text, a flag, a colour and an icon.
 */
namespace rentaLix.Model
{
    public class Items
    {
        public string Item { get; set; }
        public bool IsItem { get; set; }
        public string Color { get; set; }
        public string Icon { get; set; }
    }
}
