/*
 * Marks a swarm as complete. It carries an optional collector id, a CollectorStatus value, the
 * swarm id and a description.
 */
using System.Net.Sockets;
using rentaLix.ServiceConfiguration;

namespace rentaLix.Model
{
    public class CompleteSwarmModel : BaseModel
    {
        public int? CollectorID { get; set; }
        public CollectorStatus CollectorStatus { get; set; }
        public int SwarmID { get; set; }
        public string? Description { get; set; }
    }
}
