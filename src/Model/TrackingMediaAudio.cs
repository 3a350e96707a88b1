/*
 * Holds one audio capture as bytes with its extension, a chunk number, and a finished flag
 * starting false. With HornetTrackingID as primary key, a table holds one row per ID.
 */
using SQLite;

namespace rentaLix.Model
{
    public partial class TrackingMediaAudio
    {
        [PrimaryKey]
        public int HornetTrackingID { get; set; }
        public byte[] CaptureMedia { get; set; }
        public string CaptureMediaExtension { get; set; }
        public bool IsDataFinished { get; set; } = false;
        public int ChunkNumber { get; set; }
        public int? CreatedBy { get; set; }
    }
}
