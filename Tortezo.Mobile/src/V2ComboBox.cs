/*
 * Wraps a V2ComboBoxView picker whose settings come from the view model. Each context change binds
 * items, title, colors, font size and the selected item, and copies the icon settings and font.
 * When bounds change, a non-null selected item is pushed to the picker again.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.combobox", 1, "V2 - ComboBox", true, "#55138D")]
    public class V2ComboBox : Control
    {
        [ViewModel]
        public V2ComboBoxViewModel ViewModel { get; set; }

        protected V2ComboBoxView _picker;

        protected override View CreateView()
        {
            _picker = new V2ComboBoxView();

            return _picker;
        }

        protected override void OnContextChanged(object context)
        {
            SetBinding();
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            if (ViewModel.SelectedItem != null)
            {
                _picker.SelectedItem = ViewModel.SelectedItem;
            }
        }

        private void SetBinding()
        {
            // Set only the first time; a later change to the view model's display path is not
            // applied to this picker.
            if (_picker.ItemDisplayBinding == null)
            {
                _picker.ItemDisplayBinding = new Binding(ViewModel.ItemDisplayBinding);
            }

            SetBinding(_picker, Picker.ItemsSourceProperty, nameof(ViewModel.ItemsSource), BindingMode.OneWay);
            // The title goes through an i18n string converter with LabelCase.None before display.
            SetBinding(_picker, V2ComboBoxView.TitleProperty, nameof(ViewModel.Title), BindingMode.OneWay, new i18nStringConverter(LabelCase.None));
            SetBinding(_picker, V2ComboBoxView.TextColorProperty, nameof(ViewModel.TextColor), BindingMode.OneWay);
            SetBinding(_picker, Picker.SelectedItemProperty, nameof(ViewModel.SelectedItem), BindingMode.TwoWay);
            SetBinding(_picker, V2ComboBoxView.FontSizeProperty, nameof(ViewModel.FontSize), BindingMode.OneWay);
            SetBinding(_picker, V2ComboBoxView.PlaceHolderColorProperty, nameof(ViewModel.PlaceHolderColor), BindingMode.OneWay);

            // Copied, not bound, so these refresh only on the next context change.
            _picker.IconImageResource = ViewModel.IconImageResource;
            _picker.IconImageWidth = ViewModel.IconIMageWidth;
            _picker.IconImageHeight = ViewModel.IconImageHeight;
            _picker.FontFamily = Services.FontsService.GetFont(false, false);
        }
    }
}
