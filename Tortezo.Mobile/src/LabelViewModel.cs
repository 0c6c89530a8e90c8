/*
 * Label settings: text, color, font, alignment, wrapping, styling, letter case and the
 * FormattedText and Html alternatives to plain text. Only Text and TextColor store backing fields
 * and raise PropertyChanged, so they are the values a bound view can follow live; every other
 * member is a plain auto-property. Most members carry a PropertyAttribute that sets an order and a
 * default, some through the positional display-name and order form. FontFamily has no attribute at
 * all.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class LabelViewModel : ControlViewModel
    {
        private string _text;
        private Color _textColor;

        [PropertyAttribute(Order = 1)]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                // The name string must equal the property name for bindings to pick up the new
                // text.
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// The default is written as a hex string rather than as a Color value.
        /// </summary>
        [PropertyAttribute("Text Color", 2, DefaultValue = "#000000")]
        public Color TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                OnPropertyChanged("TextColor");
            }
        }

        [PropertyAttribute("Font Size", 3, DefaultValue = 14)]
        public double FontSize { get; set; }

        [PropertyAttribute("Lines", 3, DefaultValue = 0)]
        public int Lines { get; set; }

        [PropertyAttribute(Order = 4, DefaultValue = TextAlignment.Center)]
        public TextAlignment VerticalTextAlignment { get; set; }

        [PropertyAttribute(Order = 5, DefaultValue = TextAlignment.Start)]
        public TextAlignment HorizontalTextAlignment { get; set; }

        [PropertyAttribute(Order = 6, DefaultValue = LineBreakMode.WordWrap)]
        public LineBreakMode LineBreakMode { get; set; }

        /// <summary>
        /// AutoSize, Bold, Italic and Underline each default to false.
        /// </summary>
        [PropertyAttribute(Order = 7, DefaultValue = false, DisplayName = "Auto Size")]
        public bool AutoSize { get; set; }

        [PropertyAttribute(Order = 8, DefaultValue = false, DisplayName = "Bold")]
        public bool Bold { get; set; }

        [PropertyAttribute(Order = 9, DefaultValue = false, DisplayName = "Italic")]
        public bool Italic { get; set; }

        [PropertyAttribute(Order = 10, DefaultValue = false, DisplayName = "Underline")]
        public bool Underline { get; set; }

        /// <summary>
        /// LabelCase defaults to None, which leaves the text's letter case as it is.
        /// </summary>
        [PropertyAttribute(Order = 11, DefaultValue = LabelCase.None, DisplayName = "Case")]
        public LabelCase Case { get; set; }

        /// <summary>
        /// FormattedText and Html both default to null.
        /// </summary>
        [PropertyAttribute(Order = 12, DefaultValue = null, DisplayName = "Formatted Text")]
        public FormattedString FormattedText { get; set; }

        [PropertyAttribute(Order = 13, DefaultValue = null, DisplayName = "Html")]
        public string Html { get; set; }


        /// <summary>
        /// Unlike the other members, this has no PropertyAttribute, so it is left out of whatever
        /// reads these attributes.
        /// </summary>
        public string FontFamily { get; set; }
    }
}
