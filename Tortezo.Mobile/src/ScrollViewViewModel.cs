using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// The page whose controls are rendered inside the scroll view.
    /// </summary>
    public class ScrollViewViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName = "Page", Order = 1)]
        public PageReference PageReference { get; set; }
    }
}
