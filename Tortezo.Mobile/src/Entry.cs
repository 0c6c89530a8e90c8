/*
 * Puts a single-line text entry in a form. Text, colors, font size and password masking are bound,
 * and the placeholder, keyboard, return key and icon settings are copied once from the view model.
 * GetKey and GetValue hand the field name and current text to form readers.
 */
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Single-line text field; its text is written back to the view model and given to form
    /// readers under Name.
    /// </summary>
    [Control("tortezo.entry", 1, "Entry", true, "#81F7F3")]
    public class Entry : Control, IEditable
    {
        [ViewModel]
        public EntryViewModel ViewModel { get; set; }

        protected EntryView _entry;

        protected override View CreateView()
        {
            _entry = new EntryView();
            return _entry;
        }

        protected override void OnContextChanged(object context)
        {
            // Only Text is TwoWay. The other bound properties flow only from the view model to the
            // entry.
            SetBinding(_entry, Xamarin.Forms.Entry.TextProperty, "Text", BindingMode.TwoWay);
            SetBinding(_entry, Xamarin.Forms.Entry.TextColorProperty, "TextColor");
            SetBinding(_entry, Xamarin.Forms.Entry.FontSizeProperty, "FontSize");
            SetBinding(_entry, Xamarin.Forms.Entry.IsPasswordProperty, "IsPassword");
            SetBinding(_entry, Xamarin.Forms.Entry.PlaceholderColorProperty, "PlaceholderColor");
            // A null placeholder stays null; any other value is passed through i18n.Translate.
            _entry.Placeholder = ViewModel.Placeholder != null ? i18n.Translate(ViewModel.Placeholder) : null;
            // Assigned, not bound: later changes to Keyboard, ReturnKeyType or the icon settings
            // on the view model are not seen until OnContextChanged runs again.
            _entry.Keyboard = GetKeyboard(ViewModel.Keyboard);
            _entry.ReturnKeyType = ViewModel.ReturnKeyType;
            _entry.IconImageResource = ViewModel.IconImageResource;
            _entry.IconImageWidth = ViewModel.IconIMageWidth;
            _entry.IconImageHeight = ViewModel.IconImageHeight;
            _entry.FontFamily = FontsService.GetFont();
        }

        private static Keyboard GetKeyboard(KeyboardEnum keyboard)
        {
            // Maps the control's own keyboard enum to Xamarin keyboards. Any value without a case,
            // including Default, falls back to Keyboard.Default.
            switch (keyboard)
            {
                case KeyboardEnum.Plain: return Keyboard.Plain;
                case KeyboardEnum.Chat: return Keyboard.Chat;
                case KeyboardEnum.Email: return Keyboard.Email;
                case KeyboardEnum.Numeric: return Keyboard.Numeric;
                case KeyboardEnum.Telephone: return Keyboard.Telephone;
                case KeyboardEnum.Text: return Keyboard.Text;
                case KeyboardEnum.Url: return Keyboard.Url;
                default: return Keyboard.Default;
            }
        }

        public string GetKey()
        {
            return ViewModel.Name;
        }

        public string GetValue()
        {
            // Reads the current text of the widget and not the view model, so it is valid only
            // after CreateView.
            return _entry.Text;
        }
    }
}
