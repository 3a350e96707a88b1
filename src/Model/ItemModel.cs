/*
 * A pair of strings: a Text and a Value.
 */
namespace rentaLix.Model
{
    public class ItemModel
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
