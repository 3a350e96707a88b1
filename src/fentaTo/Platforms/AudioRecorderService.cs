/*
 * Records microphone audio as AMR-NB in a 3GP file named audio.3gp in the documents folder, so
 * each recording overwrites the last. StartRecordingAsync prepares and starts the recorder and
 * creates a fresh pending task. StopRecording stops and releases the recorder, opens the file and
 * completes that task with the stream, which GetAudioStreamAsync hands out.
 */
using System.Threading.Tasks;
using Android.Media;
using System;
using System.IO;
using fentaTo.DependencyServices;

namespace fentaTo.Platforms
{
    public class AudioRecorderService : IAudioRecorderService
    {
        MediaRecorder _recorder;
        string _path;
        TaskCompletionSource<Stream> _tcs;
        public async Task StartRecordingAsync()
        {
            // A second start while recording is ignored, keeping the current recorder and task.
            if (_recorder != null)
            {
                return;
            }
            _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "audio.3gp");
            _recorder = new MediaRecorder();
            _recorder.SetAudioSource(AudioSource.Mic);
            _recorder.SetOutputFormat(Android.Media.OutputFormat.ThreeGpp);
            _recorder.SetAudioEncoder(Android.Media.AudioEncoder.AmrNb);
            _recorder.SetOutputFile(_path);
            _recorder.Prepare();
            _recorder.Start();
            _tcs = new TaskCompletionSource<Stream>();
        }

        public void StopRecording()
        {
            if (_recorder == null)
            {
                return;
            }
            _recorder.Stop();
            _recorder.Release();
            _recorder = null;
            var stream = File.OpenRead(_path);
            _tcs?.SetResult(stream);
        }

        /// <summary>
        /// _tcs is null until the first StartRecordingAsync, so this must come after a start.
        /// </summary>
        public Task<Stream> GetAudioStreamAsync() => _tcs.Task;
    }
}
