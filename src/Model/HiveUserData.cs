/*
 * SQLite row tying a user to an apiary, with contact details, QR code data, location and hive
 * counts.
 */
using SQLite;

namespace rentaLix.Model
{
    public class HiveUserData
    {
        /// <summary>
        /// Unlike the Guid-keyed models, UniqueID here is an auto-increment int that sqlite-net
        /// assigns on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int UniqueID { get; set; }
        public int UserID { get; set; }
        public string? ApiaryName { get; set; }
        public string? FullName { get; set; }
        public string? Mobile1 { get; set; }
        public string? Mobile2 { get; set; }
        public string? Description { get; set; }
        public bool IsUsed { get; set; }
        public string? QrCodeData { get; set; }
        public int ApiaryID { get; set; }
        public bool IsLocationExact { get; set; }
        /// <summary>
        /// Coordinates are nullable decimals, and IsLocationExact defaults to false.
        /// </summary>
        public decimal? Latitude { get; set; }
        public string? HivesNumber { get; set; }
        public int Colonies { get; set; }
        public decimal? Longititude { get; set; }
        public int Sup { get; set; }
    }
}
