/*
 * Audio recording and playback: StartRecording returns a bool, StopRecording returns the
 * SoundRecord, and PlayCompletion signals that playback has ended.
 */
using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
  public interface ISoundService
  {
    event EventHandler<EventArgs> PlayCompletion;

    Task<bool> StartRecording();

    SoundRecord StopRecording();

    void PlayRecord(SoundRecord record);

    void StopPlayingRecord(SoundRecord record);
  }
}
