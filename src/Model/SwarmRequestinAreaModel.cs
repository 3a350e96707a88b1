/*
 * Describes one collection request near a location, with the user's name, address, mobile number
 * and optional position. DISTANCE is a non-nullable decimal defaulting to 0.
 */
using SQLite;
using System;

namespace rentaLix.Model
{
    public class SwarmRequestinAreaModel : BaseModel
    {
        public int SwarmCollectionRequestID { get; set; }
        public int? UserID { get; set; }
        public byte? ReceivedOrCancel { get; set; }
        public DateTime? ReceivedOrCancelDate { get; set; }
        public decimal DISTANCE { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public string FName { get; set; }
        public string AddressLine1 { get; set; }
        public string Mobile1 { get; set; }
    }
}
