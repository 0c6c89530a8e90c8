using System;
using System.Globalization;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Binding converter that translates a key through i18n, then applies the label case. A null
    /// value gives null; a key without translation is shown as it is.
    /// </summary>
    public class i18nStringConverter : IValueConverter
    {
        private readonly LabelCase _case;

        public i18nStringConverter(LabelCase labelCase)
        {
            _case = labelCase;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            var text = i18n.Translate(value.ToString());
            switch (_case)
            {
                case LabelCase.Upper:
                    text = text.ToUpper();
                    break;
                case LabelCase.Lower:
                    text = text.ToLower();
                    break;
            }
            return text;
        }

        /// <summary>
        /// Translation cannot be undone, so the value is returned unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
