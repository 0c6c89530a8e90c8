/*
 * Holds a search bar's editable text, its placeholder and four colors, each color with a
 * hex-string default.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class V2SearchBarViewModel : ControlViewModel
    {
        /// <summary>
        /// Text and Placeholder have no DefaultValue, unlike the colors below; Attributes.Property
        /// is written qualified because this file imports only Xamarin.Forms.
        /// </summary>
        [Attributes.Property(DisplayName = "Text", Order = 1)]
        public string Text { get; set; }
        [Attributes.Property(DisplayName = "Placeholder", Order = 2)]
        public string Placeholder { get; set; }
        [Attributes.Property(DisplayName = "Placeholder color", Order = 3, DefaultValue = "#222222")]
        public Color PlaceholderColor { get; set; }
        [Attributes.Property(DisplayName = "Text color", Order = 4, DefaultValue = "#000000")]
        public Color TextColor { get; set; }
        [Attributes.Property(DisplayName = "Cancel button color", Order = 5, DefaultValue = "#000000")]
        public Color CancelButtonColor { get; set; }
        [Attributes.Property(DisplayName = "Icon color", Order = 6, DefaultValue = "#000000")]
        public Color IconColor { get; set; }
    }
}
