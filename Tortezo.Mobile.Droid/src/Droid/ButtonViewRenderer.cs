/*
 * Shows a ButtonView as an Android button whose text keeps its case and whose image sits beside,
 * above or below the text as a compound drawable. Attaching an element, or changing an
 * image-related property, posts SetImageSourceAsync to the main thread. That method picks the
 * image for the enabled state, loads it through a handler chosen by the ImageSource type, sizes it
 * in pixels via RequestToPixels and places it in one side slot.
 */
using Android.App;
using static Android.Widget.DatePicker;
using System.Threading.Tasks;
using Xamarin.Forms.Platform.Android;
using Java.Util;
using Android.Content;
using Android.Util;
using System;
using Tortezo.Mobile.Components;
using Tortezo.Mobile.Droid;
using Xamarin.Forms;

namespace Tortezo.Mobile.Droid
{
	public class ButtonViewRenderer : ButtonRenderer
	{

		public ButtonView BaseElement => (ButtonView)Element;


		public ButtonViewRenderer(Context context) : base(context)
		{			
		}

		protected override async void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
		{
			base.OnElementChanged(e);

			if (Control != null && Element != null)
			{
				// Clearing the transformation method and all-caps keeps the button text exactly as
				// set, rather than upper-cased by the theme.
				Control.TransformationMethod = null;
				Control.SetAllCaps(false);				
				SetImageSourceAsync();				
			}
		}

		protected override async void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == ButtonView.SourceProperty.PropertyName ||
				e.PropertyName == ButtonView.DisabledSourceProperty.PropertyName ||
				e.PropertyName == ButtonView.IsEnabledProperty.PropertyName ||
				e.PropertyName == ButtonView.ImageTintColorProperty.PropertyName ||
				e.PropertyName == ButtonView.DisabledImageTintColorProperty.PropertyName)
			{			
				SetImageSourceAsync();
			}
		}
		
		private void SetImageSourceAsync()
		{
			// Posted to the main thread because it touches Control; any exception inside is logged
			// with its stack trace instead of escaping the posted delegate.
			Device.BeginInvokeOnMainThread(async () => {
				try
				{
					var vElement = (ButtonView)Element;
					if (Control != null && vElement != null && BaseElement != null)
					{
						ImageSource imageSource;
						// A disabled button shows DisabledSource, falling back to Source when none
						// is set; an enabled button shows Source.
						if (!vElement.IsEnabled)
							imageSource = vElement.DisabledSource ?? vElement.Source;
						else
							imageSource = vElement.Source;

						var bitmap = await GetBitmapAsync(imageSource);
						// A null source, or a source type GetHandler has no handler for, gives no
						// bitmap and removes any image already on the control.
						if (bitmap == null)
						{
							Control.SetCompoundDrawables(null, null, null, null);
							return;
						}
						
						Android.Graphics.Drawables.Drawable drawable = null;
						try
						{
							drawable = GetScaleDrawable(new Android.Graphics.Drawables.BitmapDrawable(bitmap));
						}
						catch (Exception)
						{

						}
						
						Android.Graphics.Drawables.Drawable left = null;
						Android.Graphics.Drawables.Drawable right = null;
						Android.Graphics.Drawables.Drawable top = null;
						Android.Graphics.Drawables.Drawable bottom = null;

						int padding = 16;
						int paddingLeft = RequestToPixels(padding);
						int paddingRight = RequestToPixels(padding);
						Control.Gravity = Android.Views.GravityFlags.Center;
						
						if (vElement.Orientation == ImageOrientation.Left)
						{
							// Example at density 2.0 with ImageWidthRequest 24: the 16 dp padding
							// becomes 32 px, so the bounds run from x 32 to 80.
							drawable.SetBounds((paddingLeft), 0, RequestToPixels(BaseElement.ImageWidthRequest) + (paddingLeft), RequestToPixels(BaseElement.ImageHeightRequest));
							left = drawable;
						}
						else if (vElement.Orientation == ImageOrientation.Right)
						{
							// Same example: x runs from -32 to 16, shifting the right-hand image
							// 32 px toward the text.
							drawable.SetBounds(-(paddingLeft), 0, RequestToPixels(BaseElement.ImageWidthRequest) - (paddingLeft), RequestToPixels(BaseElement.ImageHeightRequest));
							right = drawable;							
						}
						else if (vElement.Orientation == ImageOrientation.Bottom)
						{
							var left1 = (Width - RequestToPixels(BaseElement.ImageWidthRequest)) / 2;
							drawable.SetBounds(0, (paddingLeft), RequestToPixels(BaseElement.ImageWidthRequest), RequestToPixels(BaseElement.ImageHeightRequest) + paddingLeft);							
							bottom = drawable;
						}
						else if (vElement.Orientation == ImageOrientation.Top)
						{
							// Example: a Height of 120 px and a 48 px image width give top1 = 36,
							// so the image spans y 36 to 36 plus its pixel height.
							int top1 = (Height - RequestToPixels(BaseElement.ImageWidthRequest)) / 2;
							drawable.SetBounds(0, top1, RequestToPixels(BaseElement.ImageWidthRequest), top1 + RequestToPixels(BaseElement.ImageHeightRequest));
							top = drawable;
						}
						else if(vElement.Orientation == ImageOrientation.LeftTop)
						{
							int controlHeight = Height;
							int buttonHeight = RequestToPixels(BaseElement.ImageHeightRequest);
							drawable.SetBounds(0,0, RequestToPixels(BaseElement.ImageWidthRequest), RequestToPixels(BaseElement.ImageHeightRequest));
							bottom = drawable;
						}
						Control.SetCompoundDrawables(left, top, right, bottom);
					}
				}
				catch(Exception ex)
                {
					Services.Logger.Debug("************** ButtonViewRenderer " +ex.StackTrace);
                }
			});
		}
				
		private async Task<Android.Graphics.Bitmap> GetBitmapAsync(ImageSource source)
		{
			var handler = GetHandler(source);
			Android.Graphics.Bitmap bitmap = null;
			if (handler != null)
				bitmap = await handler.LoadImageAsync(source, Context).ConfigureAwait(false);

			return bitmap;
		}

		private Android.Graphics.Drawables.Drawable GetScaleDrawable(Android.Graphics.Drawables.Drawable drawable)
		{
			// ScaleDrawable.Drawable returns the drawable it wraps, so the caller gets back the
			// same BitmapDrawable and sets bounds on it directly.
			var scaleDrawable = new Android.Graphics.Drawables.ScaleDrawable(drawable, 0, 100f, 100f);
			return scaleDrawable.Drawable;
		}

		/// <summary>
		/// Converts dp to pixels by display density and truncates: 24 dp at density 2.75 gives 66
		/// px. If the conversion throws, the dp value is returned as the pixel count.
		/// </summary>
		public int RequestToPixels(int sizeRequest)
		{
			try
			{
				var pixels = TypedValue.ApplyDimension(ComplexUnitType.Dip, sizeRequest, Context.Resources.DisplayMetrics);
				return (int)pixels;
			}
			catch (Exception ex)
			{
				Services.Logger.Debug("Error ButtonViewRenderer : "+ex.Message);
				return sizeRequest;
			}
		}

		/// <summary>
		/// Uri, file and stream sources each get their matching Forms handler; any other type, or
		/// null, yields null, which GetBitmapAsync turns into a null bitmap.
		/// </summary>
		private static IImageSourceHandler GetHandler(ImageSource source)
		{
			IImageSourceHandler returnValue = null;
			if (source is UriImageSource)
			{
				returnValue = new ImageLoaderSourceHandler();
			}
			else if (source is FileImageSource)
			{
				returnValue = new FileImageSourceHandler();
			}
			else if (source is StreamImageSource)
			{
				returnValue = new StreamImagesourceHandler();
			}
			return returnValue;
		}
	}

}
