/*
 * Extends the Forms picker with four bindable settings: an icon resource, an icon width and
 * height, and a placeholder color. Each is registered without a change callback, so setting one
 * runs no code in this class; the values are only stored and returned through the matching
 * properties.
 */
using System.Net.Http;
using System.IO;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Runtime;

namespace Tortezo.Mobile
{
    public class V2ComboBoxView : Picker
    {

        /// <summary>
        /// Null by default, so readers must allow for no icon.
        /// </summary>
        public static readonly BindableProperty IconImageResourceProperty =
            BindableProperty.Create(propertyName: "IconImageResource",
                returnType: typeof(AppResourceReference),
                declaringType: typeof(V2ComboBoxView),
                defaultValue: null,
                propertyChanged: null);

        /// <summary>
        /// Width and height default to 0 and are plain ints with no range check, so negative values
        /// are stored as given.
        /// </summary>
        public static readonly BindableProperty IconImageWidthProperty =
            BindableProperty.Create(propertyName: "IconImageWidth",
                returnType: typeof(int),
                declaringType: typeof(V2ComboBoxView),
                defaultValue: 0,
                propertyChanged: null);

        public static readonly BindableProperty IconImageHeightProperty =
            BindableProperty.Create(propertyName: "IconImageHeight",
                returnType: typeof(int),
                declaringType: typeof(V2ComboBoxView),
                defaultValue: 0,
                propertyChanged: null);

        /// <summary>
        /// Defaults to light gray when nothing sets or binds it.
        /// </summary>
        public static readonly BindableProperty PlaceHolderColorProperty =
          BindableProperty.Create(propertyName: "PlaceHolderColor",
              returnType: typeof(Color),
              declaringType: typeof(V2ComboBoxView),
              defaultValue: Color.LightGray,
              propertyChanged: null);

        public AppResourceReference IconImageResource
        {
            get { return (AppResourceReference)GetValue(IconImageResourceProperty); }
            set { SetValue(IconImageResourceProperty, value); }
        }

        public int IconImageWidth
        {
            get { return (int)GetValue(IconImageWidthProperty); }
            set { SetValue(IconImageWidthProperty, value); }
        }

        public int IconImageHeight
        {
            get { return (int)GetValue(IconImageHeightProperty); }
            set { SetValue(IconImageHeightProperty, value); }
        }

        public Color PlaceHolderColor
        {
            get { return (Color)GetValue(PlaceHolderColorProperty); }
            set { SetValue(PlaceHolderColorProperty, value); }
        }
    }
}
