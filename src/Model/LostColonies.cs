/*
 * Records a lost-colony report for an apiary. Its yes/no observations are nullable, so unanswered
 * ones stay null, and it carries free-text notes. It can hold up to two captured images, each as
 * bytes and as a string. UniqueID, a nullable Guid, is the primary key.
 */
using System;
using SQLite;

namespace rentaLix.Model
{
    public class LostColonies : BaseModel
    {
        [PrimaryKey]
        public Guid? UniqueID { get; set; }
        public int ColonyLostID { get; set; }
        public int ApiaryID { get; set; }
        public bool? ColonyComplete { get; set; }
        public bool? ColonyReduced { get; set; }
        public bool? DeadBees { get; set; }
        public bool? Foragers { get; set; }
        public string Wasps_Rodents { get; set; }
        public string Description { get; set; }
        public int? ReInspection { get; set; }
        public bool IsProboscis { get; set; }
        public byte[] CaptureImageFirst { get; set; }
        public string CaptureImageFirstData { get; set; }
        public byte[] CaptureImageSecond { get; set; }
        public string CaptureImageSecondData { get; set; }
        public int CurrentColonies { get; set; }
        public int? HivesPictureHistoryID { get; set; }
        public int? HiveID { get; set; }
        public int? Sup { get; set; }
    }
}
