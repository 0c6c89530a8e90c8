/*
 * Extends the Forms image with three bindable image sources, for the normal, disabled and pressed
 * looks, plus a Clicked action. The class only stores these values; it never swaps the shown image
 * and never calls Clicked.
 */
using System;

using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ImageButtonView : Xamarin.Forms.Image
    {
        /// <summary>
        /// The generic Create overload takes the property name from the lambda, here NormalImage,
        /// with a null default; the other two properties follow the same pattern.
        /// </summary>
        public static readonly BindableProperty NormalImageProperty = BindableProperty.Create<ImageButtonView, ImageSource>(p => p.NormalImage, null);

        public static readonly BindableProperty DisableImageProperty = BindableProperty.Create<ImageButtonView, ImageSource>(p => p.DisableImage, null);

        public static readonly BindableProperty PressedImageProperty = BindableProperty.Create<ImageButtonView, ImageSource>(p => p.PressedImage, null);

        public System.Action Clicked { get; set; }

        public ImageButtonView()
        {
            BackgroundColor = Color.Transparent;
        }

        public ImageSource NormalImage
        {
            get { return (ImageSource)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public ImageSource DisableImage
        {
            get { return (ImageSource)GetValue(DisableImageProperty); }
            set { SetValue(DisableImageProperty, value); }
        }

        public ImageSource PressedImage
        {
            get { return (ImageSource)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }
    }
}
