/*
 * SQLite hive record keyed by a nullable Guid. The picture is kept both as bytes and as a string,
 * and both are stored columns. HiveID and ApiaryID are required ints, while HiveTypeID is
 * optional.
 */
using SQLite;
using System;
using System.Net.Sockets;
using System.Reflection.PortableExecutable;
using System.Security.Cryptography.X509Certificates;

namespace rentaLix.Model
{
    public class HiveQrCode : BaseModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public int HiveID { get; set; }
        public int? HiveTypeID { get; set; }
        public int ApiaryID { get; set; }
        public int Sup { get; set; }
        public int? Colonies { get; set; }
        public string? QueenDOB { get; set; }
        
        public byte[]? HivePictureData { get; set; }
        public string? HivePictureDataStr { get; set; }
    }
}
