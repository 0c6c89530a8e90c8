/*
 * Holds the settings of a web view control, each tagged with the display name, order and default
 * that an editor shows for it.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Web view settings: HtmlContent, translated, takes precedence over Url.
    /// </summary>
    public class WebViewViewModel : ControlViewModel
    {
        private string _htmlContent;

        [PropertyAttribute(DisplayName = "URL", Order = 1)]
        public string Url { get; set; }

        [PropertyAttribute(DisplayName = "HTML Content", Order = 2)]
        public string HtmlContent
        {
            get { return _htmlContent; }
            // Only HtmlContent raises a change notification; setting Url or either of the two
            // flags notifies no listener.
            set
            {
                _htmlContent = value;
                OnPropertyChanged();
            }
        }

        [PropertyAttribute(DisplayName = "Always Navigate Inside", Order = 3, DefaultValue = false)]
        public bool AlwaysNavigateInside { get; set; }

        [PropertyAttribute(DisplayName = "Auto Size", Order = 4, DefaultValue = false)]
        public bool AutoSize { get; set; }
    }
}
