/*
 * Hive record with QR data, pictures, apiary and beekeeper names, and inspection fields, stored in
 * SQLite under a nullable Guid.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class HivesQrCodeModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public int HivesPictureID { get; set; }
        public string? HiveType { get; set; }
        public string? QrCodeData { get; set; }
        public string? HivesNumber { get; set; }
        /// <summary>
        /// HivePicture and HivePictureData are two separate byte arrays. ImageSource is a plain
        /// string, not a MAUI ImageSource, and the code here does not relate these three fields.
        /// </summary>
        public byte[]? HivePicture { get; set; }
        public string? ImageSource { get; set; }      
        public string? ApiaryName { get; set; }
        public bool TypeExists { get; set; }
        public int HiveID { get; set; }
        public int? HiveTypeID { get; set; }
        public string? BeeKeeperUserName { get; set; }
        public int? UserID { get; set; }
        public int Colonies { get; set; }
        public byte[]? HivePictureData { get; set; }
        public int ApiaryID { get; set; }
        public int Sup { get; set; }
        public int? HivesPictureHistoryID { get; set; }
        public string? QueenDOB { get; set; }
        public string? strReInspectionDueDate { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// Temperament is a nullable byte, so it holds 0 to 255 or null.
        /// </summary>
        public byte? Temperament { get; set; }
        public string? strLastInspection { get; set; }
    }
}
