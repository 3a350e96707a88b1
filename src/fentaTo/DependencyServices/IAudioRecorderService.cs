/*
 * Declares how to start and stop audio recording and read the recorded stream.
 */
namespace fentaTo.DependencyServices
{
    public interface IAudioRecorderService
    {
        Task StartRecordingAsync();
        void StopRecording();
        Task<Stream> GetAudioStreamAsync();
    }
}
