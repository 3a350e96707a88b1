    /*
     * Holds a chemical substance's identifiers (CASRN, EC number, name, link) with per-group
     * values for humans, honeybees, birds, bumblebees, fish and invertebrates.
     */
    using SQLite;

namespace rentaLix.Model
{
    public class TrafficLightSignal
    {
        public int? CreatedBy { get; set; }
        /// <summary>
        /// Each group value starts at 0 rather than null, so an unset value reads as 0 until it is
        /// explicitly set to null.
        /// </summary>
        public int? Human { get; set; } = 0;
        public int? Honeybee { get; set; } = 0;
        public int? Birds { get; set; } = 0;
        public int? Bumblebee { get; set; } = 0;
        public int? Fish { get; set; } = 0;
        public int? Invertebrates { get; set; } = 0;
        public int SourceID { get; set; }
        public int? ID { get; set; }
        public string CASRN { get; set; }
        public string Name { get; set; }
        public string ECNumber { get; set; }
        public string PPDB_Link { get; set; }
        public int TreatmentID { get; set; }
    }
}
