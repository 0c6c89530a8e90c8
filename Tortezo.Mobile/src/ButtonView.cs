/*
 * Extends the stock button with image settings: a normal and a disabled image source, matching
 * tint colours, and size and placement hints. The sources and tints are bindable properties, so
 * bindings and the renderer are notified when they change. Orientation and the image size requests
 * are plain properties, so setting them after the button is shown raises no notification.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Button with an image beside its text. The image comes from Source, or from an app resource
    /// through ImageAppResourceReference; the platform renderer draws it at Orientation.
    /// </summary>
    public class ButtonView : Xamarin.Forms.Button
    {
        #region Source

        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(ButtonView), null);

        public static readonly BindableProperty DisabledSourceProperty =
            BindableProperty.Create(nameof(DisabledSource), typeof(ImageSource), typeof(ButtonView), null);

        /// <summary>
        /// Setting a reference replaces Source with the resource's image.
        /// </summary>
        public static readonly BindableProperty AppResourceReferenceProperty =
            BindableProperty.Create(nameof(ImageAppResourceReference), typeof(AppResourceReference), typeof(ButtonView), null,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    ((ButtonView)bindable).Source = (newValue as AppResourceReference)?.ToImageSource();
                });

        #endregion

        #region Tint

        /// <summary>
        /// Both tints default to Color.Transparent, which keeps an unset tint distinct from any
        /// opaque colour.
        /// </summary>
        public static readonly BindableProperty ImageTintColorProperty =
            BindableProperty.Create(nameof(ImageTintColor), typeof(Color), typeof(ButtonView), Color.Transparent);

        public static readonly BindableProperty DisabledImageTintColorProperty =
            BindableProperty.Create(nameof(DisabledImageTintColor), typeof(Color), typeof(ButtonView), Color.Transparent);

        #endregion

        #region Properties

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }

        /// <summary>
        /// Setting this to null also clears Source, because the change handler stores the
        /// null-propagated result. Setting Source directly afterwards replaces the resource image
        /// but leaves this reference unchanged.
        /// </summary>
        public AppResourceReference ImageAppResourceReference
        {
            get { return (AppResourceReference)GetValue(AppResourceReferenceProperty); }
            set { SetValue(AppResourceReferenceProperty, value); }
        }

        public Color ImageTintColor
        {
            get { return (Color)GetValue(ImageTintColorProperty); }
            set { SetValue(ImageTintColorProperty, value); }
        }

        public Color DisabledImageTintColor
        {
            get { return (Color)GetValue(DisabledImageTintColorProperty); }
            set { SetValue(DisabledImageTintColorProperty, value); }
        }

        /// <summary>
        /// Where the image sits relative to the text.
        /// </summary>
        public ImageOrientation Orientation { get; set; }

        /// <summary>
        /// Neither size request has a default, so both start at 0 until set; Orientation likewise
        /// starts at its enum's zero value.
        /// </summary>
        public int ImageWidthRequest { get; set; }

        public int ImageHeightRequest { get; set; }

        #endregion
    }
}
