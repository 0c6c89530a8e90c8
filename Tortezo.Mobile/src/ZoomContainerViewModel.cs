using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// The page shown inside the zoom container. OptimizeRenderer renders it once and only
    /// relayouts on resize.
    /// </summary>
    public class ZoomContainerViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName = "Page", Order = 1)]
        public PageReference PageReference { get; set; }

        [PropertyAttribute(DisplayName = "Optimize Renderer", Order = 2, DefaultValue = false)]
        public bool OptimizeRenderer { get; set; }
    }
}
