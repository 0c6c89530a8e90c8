namespace Tortezo.Mobile
{
    /// <summary>
    /// A recorded sound file, as returned by ISoundService.StopRecording.
    /// </summary>
    public class SoundRecord
    {
        public string FilePath { get; set; }
    }
}
