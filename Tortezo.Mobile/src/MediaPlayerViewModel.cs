using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Settings of the media player: the media to play, from its cached copy.
    /// </summary>
    public class MediaPlayerViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName = "Media URL", Order = 1)]
        public string MediaUrl { get; set; }

        [PropertyAttribute(DisplayName = "Auto Play", Order = 2, DefaultValue = false)]
        public bool AutoPlay { get; set; }

        [PropertyAttribute(DisplayName = "Show Controls", Order = 3, DefaultValue = true)]
        public bool ShowControls { get; set; }
    }
}
