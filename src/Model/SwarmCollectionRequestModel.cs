/*
 * Holds one request to collect a swarm: requesting user, a received-or-cancelled byte with its
 * date as DateTime and string, swarm position, location and collector name. ShowCheckBox is an
 * int, not a bool.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class SwarmCollectionRequestModel : BaseModel
    {
        public int? SwarmCollectionRequestID { get; set; }
        public int? UserID { get; set; }
        public string UserName { get; set; }
        public byte? ReceivedOrCancel { get; set; }
        public DateTime? ReceivedOrCancelDate { get; set; }
        public string strReceivedOrCancelDate { get; set; }
        public int ShowCheckBox { get; set; }
        public decimal? SwarmLat { get; set; }
        public decimal? SwarmLang { get; set; }
        public string ZipCode { get; set; }
        public string CountryName { get; set; }
        public string Location { get; set; }
        public string CollectorUserName { get; set; }
    }
}
