/*
 * Holds a toolbar's settings: a left button's image, text and action, a logo, a title with its
 * text styling, and a list of right buttons. Each right button is a ToolbarButtonViewModel whose
 * setters raise a property-change notification, so bindings to it update when its values change.
 */
using System;
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class V2ToolbarViewModel : ControlViewModel
    {
        // Properties : properties listed in the edition tool
        [Property(DisplayName = "Button left - Image", Order = 1)]
        public AppResourceReference ButtonLeftImage { get; set; }
        [Property(DisplayName = "Button left - Text", Order = 2)]
        public string ButtonLeftText { get; set; }
        [Property(DisplayName = "Button left - Action", Order = 3)]
        public Action ButtonLeftAction { get; set; }
        [Property(DisplayName = "Logo", Order = 4)]
        public AppResourceReference Logo { get; set; }
        [Property(DisplayName = "Title", Order = 5)]
        public string Title { get; set; }
        /// <summary>
        /// Positional arguments give the display name and order; DefaultValue is then set by name.
        /// </summary>
        [Property("Text Color", 6, null, null, DefaultValue = "#000000")]
        public Color TextColor { get; set; }
        [Property("Font Size", 7, null, null, DefaultValue = 14)]
        public double FontSize { get; set; }
        [Property(Order = 8, DefaultValue = LabelCase.None, DisplayName = "Case")]
        public LabelCase Case { get; set; }
        [Property(Order = 9, DefaultValue = false, DisplayName = "Bold")]
        public bool Bold { get; set; }
        [Property(Order = 10, DefaultValue = false, DisplayName = "Italic")]
        public bool Italic { get; set; }
        /// <summary>
        /// The right buttons come as a sequence of ToolbarButtonViewModel, each with its own image,
        /// text, action, font size and color.
        /// </summary>
        [Property(DisplayName = "Rights buttons", Order = 11)]
        public IEnumerable<ToolbarButtonViewModel> RightsButtons { get; set; }
        /// <summary>
        /// FontFamily has no Property attribute, unlike every other member here.
        /// </summary>
        public string FontFamily { get; set; }
    }

    /// <summary>
    /// Each setter stores the value and then notifies, even when the new value equals the old one.
    /// </summary>
    public class ToolbarButtonViewModel : BaseViewModel
    {
        private AppResourceReference _image;
        private string _text;
        private Action _action;
        private double _fontSize;
        private Color _textColor;

        public AppResourceReference Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                // The name passed must match the property's name for bindings to refresh, so
                // renaming the property means changing this string too.
                OnPropertyChanged("Image");
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public Action Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
                OnPropertyChanged("Action");
            }
        }

        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
                OnPropertyChanged("FontSize");
            }
        }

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

        /// <summary>
        /// Case is a plain auto-property, so setting it raises no notification.
        /// </summary>
        public LabelCase Case { get; set; }
    }
}
