/*
 * Apiary record stored in SQLite under a nullable Guid. It holds location, owner and contact data,
 * inspection and treatment dates with string fields beside them, and hive counts.
 */
using System;
using System.Collections.Generic;

namespace rentaLix.Model
{
    public class BeeKeeperModel : BaseModel
    {
        [SQLite.PrimaryKey]
        public Guid? UniqueID { get; set; }
        public int ApiaryID { get; set; }
        public string? ApiaryName { get; set; }
        /// <summary>
        /// Coordinates are nullable decimals, so an apiary without a position stores nulls.
        /// </summary>
        public decimal? lat { get; set; }
        public decimal? lng { get; set; }
        public string? Distance { get; set; }
        /// <summary>
        /// These flags are not nullable, so they default to false.
        /// </summary>
        public bool IsMessageSent18hrs { get; set; }
        public bool IsMessageSent36hrs { get; set; }
        public string? ApiaryUserName { get; set; }
        public int? ApiaryMessageID { get; set; }
        public int? OwnerID { get; set; }
        public int? NoOfColonies { get; set; }
        public string? HivesTypes { get; set; }
        public string? Mobile1 { get; set; }
        public string? Mobile2 { get; set; }
        public string? Location { get; set; }
        public string? Description { get; set; }
        public DateTime? DateOfLastInspection { get; set; }
        public DateTime? DateOfLastTreatment { get; set; }
        public string? strDateOfLastInspec { get; set; }
        public string? strDateOfLastTreatment { get; set; }
        public DateTime? TreatmentDate { get; set; }
        public Int16? TreatmentTime { get; set; }
        public int? HivesPictureID { get; set; }
        public string? HivesNumber { get; set; }
        public int? TotalHives { get; set; }
        /// <summary>
        /// SQLite skips the hive type list, so it is not stored, and it starts null.
        /// </summary>
        [SQLite.Ignore]
        public List<HiveDetails>? objHiveTypeList { get; set; }
        /// <summary>
        /// A numeric distance kept apart from the Distance string; nothing here keeps the two in
        /// step.
        /// </summary>
        public double? ApiaryDistance { get; set; }
    }
}
