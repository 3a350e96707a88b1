/*
 * Hornet tracking report with a position, a compass reading, a description, media flags and an
 * optional captured image.
 */
using System.Collections.Generic;

namespace rentaLix.Model
{
    public class HornetModel : BaseModel
    {
        /// <summary>
        /// The source id list is not initialized, so it is null until it is set.
        /// </summary>
        public List<int> lstSourceID { get; set; }
        public int HornetTrackingID { get; set; }
        /// <summary>
        /// Coordinates are plain doubles and default to 0 when unset.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string? CompassDegree { get; set; }
        public bool LocationOnly { get; set; }
        public string? Description { get; set; }
        public bool? AddLocationOnImage { get; set; }
        public bool IsVideoAvailable { get; set; }
        public bool IsAudioAvailable { get; set; }
        public byte[]? CaptureImage { get; set; }
    }
}
