/*
 * Renders EntryView as an Android text field with vertically centred text, an IME action derived
 * from ReturnKeyType and an optional leading icon. OnElementChanged applies the return key and the
 * icon once both the native control and the new element exist. Later property changes re-apply
 * whichever setting changed. EnumExtensions turns a ReturnKeyTypes value into an Android ImeAction
 * by matching names through reflection.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Tortezo.Mobile.Droid;
using Tortezo.Mobile;

using AndroidX.AppCompat.Widget;
using System.ComponentModel;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Util;

[assembly: ExportRenderer(typeof(EntryView), typeof(EntryAndroidRenderer))]
namespace Tortezo.Mobile.Droid
{
    public class EntryAndroidRenderer : EntryRenderer
    {
        public EntryAndroidRenderer(Context context) : base(context)
        {
            
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null && e.NewElement != null)
            {
                Control.Gravity = GravityFlags.CenterVertical;
                SetupReturnKey();
                SetupImage();
            }

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Property names are compared as plain strings, so renaming a bindable property on
            // EntryView silently stops these updates.
            if (e.PropertyName == "ReturnKeyType")
            {
                SetupReturnKey();
            }
            else if (e.PropertyName == "IconImageResource")
            {
                SetupImage();
            }
            else if (e.PropertyName == "Height")
            {
                // A Height change re-applies the icon using the current IconImageHeight.
                SetupImage();
            }
        }

        private void SetupReturnKey()
        {
            var element = Element as EntryView;
            // The IME action comes from matching the ReturnKeyTypes name against ImeAction, and
            // the action label is that same name. For example, a value named Go maps to
            // ImeAction.Go with the label "Go".
            Control.ImeOptions = element.ReturnKeyType.GetValueFromDescription();
            Control.SetImeActionLabel(element.ReturnKeyType.ToString(), Control.ImeOptions);
        }

        private void SetupImage()
        {

            var element = Element as EntryView;

            // An icon is only set when a resource is present.
            if (element.IconImageResource != null)
            {
                var imageSource = element.IconImageResource.ToImageSource();
                // IconImageHeight is in dp and is converted to pixels; the same value is used for
                // both width and height, so the icon is drawn square.
                var size = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, element.IconImageHeight, Context.Resources.DisplayMetrics);
                var drawable = imageSource.ToDrawable(Context, size, size);
                Control.SetCompoundDrawables(drawable, null, null, null);
            }
        }
    }


    public static class EnumExtensions
    {
        /// <summary>
        /// Walks the fields of ImeAction. A field that carries a DescriptionAttribute matches when
        /// the description equals the value's name; any other field matches on its own name. The
        /// first match wins, and a value with no match throws NotSupportedException.
        /// </summary>
        public static Android.Views.InputMethods.ImeAction GetValueFromDescription(
    this ReturnKeyTypes value)
        {
            var type = typeof(Android.Views.InputMethods.ImeAction);

            if (!type.IsEnum)
                throw new InvalidOperationException();

            foreach (var field in type.GetFields())
            {
                if (System.Attribute.GetCustomAttribute(field,
                    typeof(System.ComponentModel.DescriptionAttribute))
                    is System.ComponentModel.DescriptionAttribute attribute)
                {
                    if (attribute.Description == value.ToString())
                        return (Android.Views.InputMethods.ImeAction)field.GetValue(null);
                }
                else
                {
                    if (field.Name == value.ToString())
                        return (Android.Views.InputMethods.ImeAction)field.GetValue(null);
                }
            }

            throw new NotSupportedException(string.Format("Not supported on Android: {0}", value));
        }
    }
}
