using System;
using System.Globalization;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Binding converter from an AppResourceReference to the image source of its file; null when
    /// there is no reference or no file.
    /// </summary>
    public class AppResSourceValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as AppResourceReference)?.ToImageSource();
        }

        /// <summary>
        /// An image source does not lead back to its resource, so nothing is written back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
