/*
 * Declares the configurable settings of a button. These cover text and font styling, a border, an
 * optional image with its size and placement, a tint colour, and an Action with a URI and a
 * context object. Each setting carries a PropertyAttribute giving its display name and order, and
 * most also give a default. Only Text and TintColor have backing fields and report assignments
 * through OnPropertyChanged. The rest are plain auto-properties, so changing them after creation
 * signals nothing.
 */
using System;
using Xamarin.Forms;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class ButtonViewModel : ControlViewModel
    {
        private string _text;
        /// <summary>
        /// Nullable, so "no tint" can be told apart from every real colour; it starts as null.
        /// </summary>
        private Color? _tintColor;

        [PropertyAttribute(DisplayName = "Text", Order = 1)]
        public string Text { get { return _text; } set { _text = value; OnPropertyChanged("Text"); } }
        [PropertyAttribute(DisplayName = "Text Color", Order = 2, DefaultValue = "#000000")]
		public Color TextColor { get; set; }
        [PropertyAttribute(DisplayName = "Font Size", Order = 3, DefaultValue = 14)]
        public double FontSize { get; set; }
        [PropertyAttribute(DisplayName = "Action", Order = 4)]
        public Action Action { get; set; }
        [PropertyAttribute(DisplayName = "URI", Order = 5)]
        public string Uri { get; set; }
        [PropertyAttribute(Order = 6, DefaultValue = false, DisplayName = "Bold")]
        public bool Bold { get; set; }
        [PropertyAttribute(Order = 7, DefaultValue = false, DisplayName = "Italic")]
        public bool Italic { get; set; }
        [PropertyAttribute(Order = 8, DefaultValue = LabelCase.None, DisplayName = "Case")]
        public LabelCase Case { get; set; }
        [PropertyAttribute(DisplayName = "Context", Order = 9)]
        public object Context { get; set; }
        [PropertyAttribute(DisplayName = "Corner Radius", Order = 10, DefaultValue = 0)]
        public int CornerRadius { get; set; }
        [PropertyAttribute(DisplayName = "Border Color", Order = 11, DefaultValue = "#ffffff")]
        public Color BorderColor { get; set; }
        [PropertyAttribute(DisplayName = "Border Width", Order = 12, DefaultValue = 0)]
        public int BorderWidth { get; set; }
        /// <summary>
        /// ImageHeight, ImageWidth and ImageOrientation below describe this image and default to
        /// 50, 50 and ImageTop.
        /// </summary>
        [PropertyAttribute(DisplayName = "Image", Order = 13)]
        public AppResourceReference ImageReference { get; set; }
        [PropertyAttribute(DisplayName = "Image Height", Order = 14, DefaultValue = 50)]
        public int ImageHeight { get; set; }
        [PropertyAttribute(DisplayName = "Image Width", Order = 15, DefaultValue = 50)]
        public int ImageWidth { get; set; }
        [PropertyAttribute(DisplayName = "Image Orientation", Order = 16, DefaultValue = ImageOrientation.ImageTop)]
        public ImageOrientation ImageOrientation { get; set; }
        /// <summary>
        /// Has no DefaultValue, so it stays null until something assigns it.
        /// </summary>
        [PropertyAttribute(Order = 6, DisplayName = "Tint Color")]
        public Color? TintColor
        {
            get { return _tintColor; }
            set
            {
                _tintColor = value;
                OnPropertyChanged("TintColor");
            }
        }

    }
}
