/*
 * Extends the Forms Entry with four bindable settings: an icon image resource, the icon's width
 * and height, and the return key type, each stored through its BindableProperty so bindings and
 * styles can set it as well as code.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class EntryView : Xamarin.Forms.Entry
    {
        #region IconImageResource

        /// <summary>
        /// Defaults to null, so an entry carries no icon reference until one is assigned.
        /// </summary>
        public static readonly BindableProperty IconImageResourceProperty =
            BindableProperty.Create(nameof(IconImageResource), typeof(AppResourceReference), typeof(AppResourceReference), null);

        #endregion

        #region IconImageWidth

        /// <summary>
        /// Both icon size properties default to 0 when never set.
        /// </summary>
        public static readonly BindableProperty IconImageWidthProperty =
            BindableProperty.Create(nameof(IconImageWidth), typeof(int), typeof(int), 0);

        #endregion

        #region IconImageHeight

        public static readonly BindableProperty IconImageHeightProperty =
            BindableProperty.Create(nameof(IconImageHeight), typeof(int), typeof(int), 0);

        #endregion

        #region ReturnKeyType

        /// <summary>
        /// Unless set otherwise, the return key type is ReturnKeyTypes.Done.
        /// </summary>
        public static readonly BindableProperty ReturnKeyTypeProperty =
            BindableProperty.Create(nameof(ReturnKeyType), typeof(ReturnKeyTypes), typeof(EntryView), ReturnKeyTypes.Done);

        #endregion

        #region Properties

        /// <summary>
        /// Each wrapper casts the stored value back to its declared type, so reads and writes go
        /// through the bindable property rather than a field.
        /// </summary>
        public AppResourceReference IconImageResource
        {
            get => (AppResourceReference)GetValue(IconImageResourceProperty);
            set => SetValue(IconImageResourceProperty, value);
        }

        public int IconImageWidth
        {
            get => (int)GetValue(IconImageWidthProperty);
            set => SetValue(IconImageWidthProperty, value);
        }

        public int IconImageHeight
        {
            get => (int)GetValue(IconImageHeightProperty);
            set => SetValue(IconImageHeightProperty, value);
        }

        public ReturnKeyTypes ReturnKeyType
        {
            get => (ReturnKeyTypes)GetValue(ReturnKeyTypeProperty);
            set => SetValue(ReturnKeyTypeProperty, value);
        }

        #endregion
    }
}
