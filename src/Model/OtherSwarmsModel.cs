/*
 * Records a swarm report with date, location text, picture bytes, notifier name and phone, and a
 * destination. Positions are stored as two double pairs, Lolat/Lolong and Delat/Delong.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class OtherSwarmsModel : BaseModel
    {
        public int OtherSwarmID { get; set; }
        public DateTime? Date { get; set; }
        public string Location { get; set; }
        public byte[] Picture { get; set; }
        public string Description { get; set; }
        public string NameOfNotifier { get; set; }
        public string TelephoneNumber { get; set; }
        public string Destination { get; set; }
        public double Lolat { get; set; }
        public double Lolong { get; set; }
        public double Delat { get; set; }
        public double Delong { get; set; }
    }
}
