/*
 * SQLite row for one apiary treatment, keyed by a nullable Guid. It links an apiary, an optional
 * hive, a history entry and a product type.
 */
using SQLite;
using System;
using System.ComponentModel;

namespace rentaLix.Model
{
    public class ApiaryTreatmentModel : BaseModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public int ApiaryTreatmentID { get; set; }
        public int ApiaryID { get; set; }
        public string? Description { get; set; }
        public int? NoOfColonies { get; set; }
        public int CurrentColonies { get; set; }
        public int? HivesPictureHistoryID { get; set; }
        public int? HiveID { get; set; }
        public int? ProductTypeID { get; set; }
        /// <summary>
        /// A plain flag with no logic here; it defaults to false.
        /// </summary>
        public bool TreatmentInAllHives { get; set; }
    }
}
