/*
 * Records a hive's temperament setting as a number and its text, keyed by a Guid marked as an
 * auto-increment primary key.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class TemperamentModelNew : BaseModel
    {
        [PrimaryKey, AutoIncrement]
        public Guid UniqueID { get; set; }
        public int CurrentSetting { get; set; }
        public string CurrentSettingText { get; set; }
        public int HiveID { get; set; }
    }
}
