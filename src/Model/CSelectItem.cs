/*
 * Selectable text and value entry stored in SQLite. Id is auto-increment, so sqlite-net fills it
 * on insert, and chked starts false.
 */
using System.Runtime.CompilerServices;

namespace rentaLix.Model
{
    public class CSelectItem
    {
        [SQLite.PrimaryKey]
        [SQLite.AutoIncrement]
        public int Id { get; set; }
        public string? Text { get; set; }
        public string? Value { get; set; }
        public bool chked { get; set; }
        public string? SelectedValue { get; set; }
    }
}
