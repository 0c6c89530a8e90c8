/*
 * Wraps a ComboBoxButtonsView as a registered control. CreateView builds the view and keeps it in
 * a field. OnContextChanged later links the view's styling, items, selection and layout properties
 * to named paths on the context. Because OnContextChanged works on that field, CreateView has to
 * run first.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.comboboxbuttons", 1, "V2 - ComboBox Buttons", true, "#55138D")]
    public class V2ComboBoxButtons : Control
    {
        /// <summary>
        /// Assigned only in CreateView and used by every binding in OnContextChanged.
        /// </summary>
        private ComboBoxButtonsView _buttons;

        [ViewModel] public V2ComboBoxButtonsViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _buttons = new ComboBoxButtonsView();
            return _buttons;
        }

        protected override void OnContextChanged(object context)
        {
            SetBinding(_buttons, ComboBoxButtonsView.SelectedTextColorProperty, "SelectedTextColor");
            SetBinding(_buttons, ComboBoxButtonsView.SelectedBackgroundColorProperty, "SelectedBackgroundColor");
            SetBinding(_buttons, ComboBoxButtonsView.DefaultTextColorProperty, "DefaultTextColor");
            SetBinding(_buttons, ComboBoxButtonsView.DefaultBackgroundColorProperty, "DefaultBackgroundColor");
            SetBinding(_buttons, ComboBoxButtonsView.ItemDisplayBindingProperty, "ItemDisplayBinding");
            SetBinding(_buttons, ComboBoxButtonsView.ItemDisplayBoldProperty, "ItemDisplayBold");
            SetBinding(_buttons, ComboBoxButtonsView.ItemDisplayCaseProperty, "ItemDisplayCase");
            SetBinding(_buttons, ComboBoxButtonsView.BorderWidthProperty, "BorderWidth");
            SetBinding(_buttons, ComboBoxButtonsView.DefaultBorderColorProperty, "DefaultBorderColor");
            SetBinding(_buttons, ComboBoxButtonsView.SelectedBorderColorProperty, "SelectedBorderColor");
            SetBinding(_buttons, ComboBoxButtonsView.FontSizeProperty, "FontSize");
            SetBinding(_buttons, ComboBoxButtonsView.FixedWidthProperty, "FixedWidth");
            SetBinding(_buttons, ComboBoxButtonsView.ItemsSourceProperty, "ItemsSource");
            // SelectedItem is the only two-way binding here, so a selection changed inside the
            // view is written back to the source; the other properties only flow toward the view.
            SetBinding(_buttons, ComboBoxButtonsView.SelectedItemProperty, "SelectedItem", BindingMode.TwoWay);
            SetBinding(_buttons, ComboBoxButtonsView.LayoutModeProperty, "LayoutMode");
            SetBinding(_buttons, ComboBoxButtonsView.DisplayModeProperty, "DisplayMode");

            // Assigned directly rather than bound, so the font is read from the fonts service once
            // per context change.
            _buttons.FontFamily = Services.FontsService.GetFont();
        }
    }
}
