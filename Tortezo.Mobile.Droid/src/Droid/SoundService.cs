/*
 * Records microphone audio into a new temporary 3GPP file once record-audio permission is granted.
 * It plays a recording back through a single player field and raises PlayCompletion when playback
 * ends. StartRecording must run before StopRecording for the returned record to point at a fresh
 * file. StopRecording returns the last output path even when no recorder is active.
 */
using Android.Media;
using Android.Runtime;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile.Droid
{
    public class SoundService : ISoundService
    {
        private MediaRecorder _mediaRecorder;
        private string _outputFile;
        private Android.Media.MediaPlayer _mediaPlayer;

        public event EventHandler<EventArgs> PlayCompletion;

        public async Task<bool> StartRecording()
        {
            var granted = await Services.PermissionsService.RequestRecordAudio();
            // When permission is refused, no recorder is created, and _outputFile keeps its
            // earlier value.
            if (granted == false)
            {
                return false;
            }

            _outputFile = Services.Files.NewTempFile(".3gpp");
            _mediaRecorder = new MediaRecorder();
            _mediaRecorder.SetAudioSource(AudioSource.Mic);
            _mediaRecorder.SetOutputFormat(OutputFormat.ThreeGpp);
            _mediaRecorder.SetOutputFile(_outputFile);
            _mediaRecorder.SetAudioEncoder(AudioEncoder.AmrNb);
            // Source, format, output file and encoder are all set before Prepare, the order
            // MediaRecorder needs.
            _mediaRecorder.Prepare();
            _mediaRecorder.Start();
            return true;

        }

        public SoundRecord StopRecording()
        {
            if (_mediaRecorder != null)
            {
                _mediaRecorder.Stop();
                _mediaRecorder.Release();
                _mediaRecorder = null;
            }

            // If no recording was started, FilePath is the previous path or null.
            return new SoundRecord { FilePath = _outputFile };
        }

        public void PlayRecord(SoundRecord record)
        {
            // Any failure while setting up or starting playback is only logged, so the caller gets
            // no return signal.
            try
            {
                _mediaPlayer = new Android.Media.MediaPlayer();
                _mediaPlayer.SetDataSource(record.FilePath);
                _mediaPlayer.Completion += _mediaPlayer_Completion;
                _mediaPlayer.Prepare();
                _mediaPlayer.Start();
            }
            catch (Exception ex)
            {
                Services.Logger.Debug("Error playrecord " + ex.Message);
            
            }
        }

        public void StopPlayingRecord(SoundRecord record)
        {
            if (_mediaPlayer != null)
            {
                // Releasing ends playback, and nulling the field makes a repeated call do nothing.
                _mediaPlayer.Release();
                _mediaPlayer = null;
            }
        }

        private void _mediaPlayer_Completion(object sender, System.EventArgs e)
        {
            // The event arguments from the player are passed on unchanged.
            PlayCompletion?.Invoke(this, e);
        }
    }
}
