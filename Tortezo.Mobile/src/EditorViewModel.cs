/*
 * Settings for a multi-line editor: a name, a text colour, a font size and the text itself. Only
 * Text has a backing field and raises OnPropertyChanged, so it is the only setting whose later
 * changes are signalled.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class EditorViewModel : ControlViewModel
    {
        private string _text;
        [PropertyAttribute("Name", -1, Order = 1)]
        public string Name { get; set; }
        [PropertyAttribute("Text Color",-1, Order = 3, DefaultValue = "#000000")]
        public Color TextColor { get; set; }
        [PropertyAttribute("Font Size", -1, Order = 4, DefaultValue = 14)]
        public double FontSize { get; set; }
        [PropertyAttribute("Text", -1, Order = 5)]
        public string Text { get { return _text; } set { _text = value;  OnPropertyChanged("Text"); } }

    }
}
