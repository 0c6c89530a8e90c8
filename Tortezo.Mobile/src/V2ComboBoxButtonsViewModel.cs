/*
 * View model for a row of buttons acting as a combo box. It holds the items and selection, default
 * and selected colour sets, border width, how each item's text is shown, font size, and display
 * and layout modes. Every attribute uses the positional display name, order and default form.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System.Collections;

namespace Tortezo.Mobile
{
    public class V2ComboBoxButtonsViewModel : ControlViewModel
    {

        [PropertyAttribute("Items Source", 1, null, null)]
        public IList ItemsSource { get; set; }

        [PropertyAttribute("Selected Item", 2, null, null)]
        public object SelectedItem { get; set; }

        [PropertyAttribute("Default Text Color", 3, null, "#000000")]
        public Color DefaultTextColor { get; set; }

        [PropertyAttribute("Default Background Color", 4, null, "#ffffff")]
        public Color DefaultBackgroundColor { get; set; }

        /// <summary>
        /// Orders do not follow declaration order: the border colours are 8 and 9, after
        /// BorderWidth at 7, so by Order the text and background colours come first.
        /// </summary>
        [PropertyAttribute("Default Border Color", 8, null, "#000000")]
        public Color DefaultBorderColor { get; set; }

        [PropertyAttribute("Selected Text Color", 5, null, "#ffffff")]
        public Color SelectedTextColor { get; set; }

        [PropertyAttribute("Selected Background Color", 6, null, "#000000")]
        public Color SelectedBackgroundColor { get; set; }

        [PropertyAttribute("Selected Border Color", 9, null, "#ffffff")]
        public Color SelectedBorderColor { get; set; }

        [PropertyAttribute("Border Width", 7, null, 0)]
        public double BorderWidth { get; set; }

        /// <summary>
        /// A binding path string defaulting to Title; the bold and case settings for the shown text
        /// follow at 11 and 12.
        /// </summary>
        [PropertyAttribute("Item Display - Binding", 10, null, "Title")]
        public string ItemDisplayBinding { get; set; }

        [PropertyAttribute("Item Display - Bold", 11, null,false)]
        public bool ItemDisplayBold { get; set; }

        [PropertyAttribute("Item Display - Case", 12, null, LabelCase.None)]
        public LabelCase ItemDisplayCase { get; set; }

        [PropertyAttribute("Font Size", 13, null, 12)]
        public double FontSize { get; set; }

        [PropertyAttribute("Display Mode", 14, null, DisplayMode.Rect)]
        public DisplayMode DisplayMode { get; set; }

        [PropertyAttribute("Layout Mode", 15, null, LayoutMode.Static)]
        public LayoutMode LayoutMode { get; set; }

        /// <summary>
        /// Grouped with LayoutMode by its display name, with a default of 0.
        /// </summary>
        [PropertyAttribute("Layout Mode - Fixed Width", 16, null, 0)]
        public double FixedWidth { get; set; }
    }
}
