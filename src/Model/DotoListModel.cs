/*
 * SQLite row for a to-do entry with re-inspection date text, hive and apiary names, and an
 * auto-increment key.
 */
using Microsoft.Maui.Graphics;
using SQLite;

namespace rentaLix.Model
{
    public class DotoListModel
    {
        [PrimaryKey, AutoIncrement]
        public int PrimaryId { get; set; }
        public string? strReInspectionDate { get; set; }
        public string? Description { get; set; }
        public string? HivesNumber { get; set; }
        public string?  ApiaryName { get; set; }
        public int HivesPictureHistoryID { get; set; }
        /// <summary>
        /// SQLite skips the colors, so they are not stored and are null on rows read back.
        /// </summary>
        [Ignore]
        public Color? DateColor { get; set; } 
        [Ignore]
        public Color? TextColor { get; set; }
    }
}
