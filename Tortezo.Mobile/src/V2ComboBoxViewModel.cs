/*
 * Picker-style combo box view model holding the items, selected item, display binding and title,
 * text and placeholder colours, font size, and an icon image with its size.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System.Collections;

namespace Tortezo.Mobile
{
    public class V2ComboBoxViewModel : ControlViewModel
    {

        [PropertyAttribute("ItemsSource", 1, null, null)]
        public IList ItemsSource { get; set; }

        [PropertyAttribute("SelectedItem", 2, null, null)]
        public object SelectedItem { get; set; }

        /// <summary>
        /// Unlike the buttons variant, ItemDisplayBinding here has a null default rather than
        /// Title.
        /// </summary>
        [PropertyAttribute("ItemDisplayBinding", 3, null, null)]
        public string ItemDisplayBinding { get; set; }

        [PropertyAttribute("Title", 4, null, null)]
        public string Title { get; set; }

        [PropertyAttribute("Text Color", 5, null, "#000000")]
        public Color TextColor { get; set; }

        [PropertyAttribute("Font Size", 6, null, 16)]
        public double FontSize { get; set; }

        [PropertyAttribute("PlaceHolder Color", 7, null, "#000000")]
        public Color PlaceHolderColor { get; set; }

        /// <summary>
        /// The icon properties switch from positional to named attribute arguments; width and
        /// height both default to 44.
        /// </summary>
        [PropertyAttribute(DisplayName = "Icon Image Resource", Order = 8)]
        public AppResourceReference IconImageResource { get; set; }
        [PropertyAttribute(DisplayName = "Icon Image Width", Order = 9, DefaultValue = 44)]
        public int IconIMageWidth { get; set; }
        [PropertyAttribute(DisplayName = "Icon Image Height", Order = 10, DefaultValue = 44)]
        public int IconImageHeight { get; set; }
    }
}
