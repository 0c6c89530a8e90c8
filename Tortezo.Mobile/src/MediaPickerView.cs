/*
 * Adds to the image button a bindable CurrentFilePath string, null until set, so a chosen file's
 * path can be bound and read back.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class MediaPickerView : ImageButtonView
    {
        public static readonly BindableProperty CurrentFilePathProperty =
            BindableProperty.Create(propertyName: "CurrentFilePath", returnType: typeof(string), declaringType: typeof(MediaPickerView), defaultValue: null);

        public string CurrentFilePath
        {
            get { return (string)GetValue(CurrentFilePathProperty); }
            set { SetValue(CurrentFilePathProperty, value); }
        }

    }
}
