/*
 * Stores a text/value pair with a disabled flag, and SQLite assigns PrimaryId on insert.
 */
using SQLite;

namespace rentaLix.Model
{
    public class ItemModelNew
    {

        [PrimaryKey, AutoIncrement]
        public int PrimaryId { get; set; }
        public bool Disabled { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
