/*
 * Part of a tracking record that sqlite-net stores as a table row and the UI can bind to. Members
 * marked [Ignore] (MediaData, HiveSwarmId, Comment, MediaFile) live only in memory and come back
 * as defaults after a save and reload. The other members become columns. It declares
 * PropertyChanged and a raiser, but none of the auto-properties shown raise it.
 */
using SQLite;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Plugin.Media.Abstractions;

namespace rentaLix.Model
{
    public partial class TrackingMediaAudio : INotifyPropertyChanged
    {
        public int HornetNestId { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// Stored as a BLOB column holding the raw media bytes.
        /// </summary>
        public byte[] Data { get; set; }
        [Ignore]
        public string MediaData {  get; set; }
        [Ignore]
        public int HiveSwarmId { get; set; }
        public int Temperature { get; set; }
        public int Pressure { get; set; }
        public bool IsSwarmInProgress { get; set; }
        [Ignore]
        public string Comment { get; set; }
        [Ignore]
        public MediaFile? MediaFile { get; set; }
        public string? Addressfrom { get; set; }
        public string? Addressto { get; set; }
        public int SwarmContactTemperament { get; set; } = 0;
        public double Latitude { get; set; }
        public bool IsSendingToServer { get; set; } = false;
        public double Longitude { get; set; }
        public DateTime CreateDateTime { get; set; }
        public string? UploadRemarks { get; set; }
        public int UploadResultCode { get; set; }
        /// <summary>
        /// The = 0 initializers set each enum to its zero value, whichever member that is.
        /// </summary>
        public AudioCodec SelectedAudioCodec { get; set; } = 0;
        public Model.AudioChannel SelectedChannel { get; set; } = 0;
        public event PropertyChangedEventHandler PropertyChanged;

       

        public int IsPublic { get; set; }


        /// <summary>
        /// CallerMemberName supplies the calling property's name when a setter calls this without
        /// an argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
