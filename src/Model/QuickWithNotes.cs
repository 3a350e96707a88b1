/*
 * Stores QR code data with notes, a to-do flag and a day count, keyed by a nullable Guid.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class QuickWithNotes : BaseModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public string QrCodeData { get; set; }
        public string Notes { get; set; }
        public bool IsToDo { get; set; }
        public int NumberofDay { get; set; }
    }
}
