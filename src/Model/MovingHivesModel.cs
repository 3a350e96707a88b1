/*
 * Describes moving hives: a creator id, an ApiaryID, and a list of HiveDetails, each holding one
 * HiveID.
 */
using SQLite;
using System.Collections.Generic;

namespace rentaLix.Model
{
    public class MovingHivesModel
    {
        public int? CreatedBy { get; set; }
        public int ApiaryID { get; set; }
        public List<HiveDetails> HiveDetails { get; set; }
    }

    public class HiveDetails
    {
        public int HiveID { get; set; }
    }
}
