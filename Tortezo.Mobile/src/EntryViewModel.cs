/*
 * Settings for a single-line text entry. They cover a name, text styling, password masking, a
 * placeholder, keyboard and return-key types, and an optional icon image with its size. Only Text
 * has a backing field and raises OnPropertyChanged. Most attributes use the string-and-number
 * constructor with -1 plus a named Order; the icon settings use named arguments only.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class EntryViewModel : ControlViewModel
    {
        private string _text;
        [PropertyAttribute("Name", -1, Order = 1)]
        public string Name { get; set; }
        [PropertyAttribute("Text Color", -1, Order = 2, DefaultValue = "#000000")]
        public Color TextColor { get; set; }
        [PropertyAttribute("Font Size", -1, Order = 3, DefaultValue = 14)]
        public double FontSize { get; set; }
        /// <summary>
        /// Defaults to false, so the text is shown unmasked unless this is set.
        /// </summary>
        [PropertyAttribute("Password", -1, Order = 4, DefaultValue = false)]
        public bool IsPassword { get; set; }
        [PropertyAttribute("Placeholder", -1, Order = 5)]
        public string Placeholder { get; set; }
        [PropertyAttribute("Placeholder Color", -1, Order = 6, DefaultValue = "#222222")]
        public Color PlaceholderColor { get; set; }
        [PropertyAttribute("Text", -1, Order = 7)]
        public string Text { get { return _text; } set { _text = value;  OnPropertyChanged("Text"); } }
        [PropertyAttribute("Keyboard", -1, Order = 8, DefaultValue = KeyboardEnum.Default)]
        public KeyboardEnum Keyboard { get; set; }
        [PropertyAttribute("ReturnKeyType", -1, Order = 8, DefaultValue = ReturnKeyTypes.Default, Description = "ReturnKeyTypes")]
        public ReturnKeyTypes ReturnKeyType { get; set; }
        [PropertyAttribute(DisplayName = "Icon Image Resource", Order=3)]
        public AppResourceReference IconImageResource { get; set; }
        /// <summary>
        /// The property is spelled IconIMageWidth with a capital M, so anything that refers to it
        /// by name must use that exact spelling.
        /// </summary>
        [PropertyAttribute(DisplayName="Icon Image Width", Order=4, DefaultValue = 44)]
        public int IconIMageWidth { get; set; }
        [PropertyAttribute(DisplayName="Icon Image Height", Order=5, DefaultValue = 44)]
        public int IconImageHeight { get; set; }
    }
}
