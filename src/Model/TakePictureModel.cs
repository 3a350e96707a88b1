/*
 * Stores one hive picture as bytes and as a string, keyed by a nullable Guid primary key.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class TakePictureModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public int HiveID { get; set; }
        public byte[] HivePictureData { get; set; }
        public string HivePictureStr { get; set; }
        public int CreatedBy { get; set; }
    }
}
