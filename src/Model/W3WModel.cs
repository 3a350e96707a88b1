/*
 * Plain classes whose nesting forms one response shape: W3WNewModel is the root, with bounds as a
 * northeast and southwest lat/lng pair, geometry as a single lat/lng point, crs with its own
 * properties, and status with a reason and numeric code.
 */
namespace rentaLix.Model
{
    public class Bounds
    {
        /// <summary>
        /// Northeast and Southwest have identical lat/lng members but are separate types.
        /// </summary>
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Crs
    {
        public Properties properties { get; set; }
        public string type { get; set; }
    }

    public class Geometry
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Northeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Properties
    {
        public string href { get; set; }
        public string type { get; set; }
    }

    public class W3WNewModel
    {
        public Bounds bounds { get; set; }
        public Crs crs { get; set; }
        public Geometry geometry { get; set; }
        public string language { get; set; }
        public string map { get; set; }
        public Status status { get; set; }
        public string thanks { get; set; }
        public string words { get; set; }
    }

    public class Southwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Status
    {
        public string reason { get; set; }
        public int status { get; set; }
    }
}
