/*
 * Stores one apiary inspection as a SQLite row keyed by a nullable Guid. Two captured images are
 * each kept both as bytes and as a string.
 */
using SQLite;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace rentaLix.Model
{
    public class ApiaryInspectionModel : BaseModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public int ApiaryInspectionID { get; set; }
        public int ApiaryID { get; set; }
        public string? Description { get; set; }
        public int? NoOfColonies { get; set; }
        public byte[]? CaptureImageFirst { get; set; }
        public string? CaptureImageFirstData { get; set; }
        public byte[]? CaptureImageSecond { get; set; }
        public string? CaptureImageSecondData { get; set; }
        public string? Queen { get; set; }
        public int? HivesPictureHistoryID { get; set; }
        public int CurrentColonies { get; set; }

        /// <summary>
        /// SQLite ignores this collection, so it never becomes a column; ApiaryQueenData is a
        /// separate stored string. The collection starts empty rather than null.
        /// </summary>
        [Ignore]
        public ObservableCollection<ApiaryQueenModel> ApiaryQueen { get; set; } = new ObservableCollection<ApiaryQueenModel>();
        public string? ApiaryQueenData { get; set; }
        public int Sup { get; set; }
        public int? HiveID { get; set; }
        public int? HoneyHarvest { get; set; }
        public int? ReInspection { get; set; }
    }
}
