using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Tortezo.Mobile.Droid;
using Java.Lang;
using System;
using Xamarin.Forms.Platform.Android;
using static Android.Graphics.Paint;

namespace Tortezo.Mobile.Droid
{
	/// <summary>
	/// This class draws an Android drawable with a number in it. The number is centered in a circle of a given color. The size of the 
	/// circle can be customized.
	/// </summary>
	public class NumberedPinDrawable : Drawable
	{
		Paint _paint;
		Color _fillColor;
		Color _strokeColor;
		Color _textColor;
		int _number;
		Rect _bounds;
		Resources _r;

		/// <summary>
		/// Pin size grows linearly with the number: 1 gives 30 dp, 100 gives 83 dp.
		/// </summary>
		private const double MinPinSize = 30;
		private const double MaxPinSize = 54;
		private const double PinSizeDelta = 53;
		private const int MinPinNumber = 1;
		private const int MaxPinNumber = 100;
		private const int PinNumberDelta = MaxPinNumber - MinPinNumber;

		public NumberedPinDrawable(int number, Xamarin.Forms.Color fillColor, Xamarin.Forms.Color strokeColor, Xamarin.Forms.Color textColor)
		{
			_number = number;

			_fillColor = fillColor.ToAndroid();
			_strokeColor = strokeColor.ToAndroid();
			_textColor = textColor.ToAndroid();
			_r = Xamarin.Forms.Forms.Context.Resources;

			var paint = new Paint();
			// A 1 dp stroke, which is also subtracted from the radius so the outline stays inside
			// the canvas.
			paint.StrokeWidth = TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, _r.DisplayMetrics);
			paint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 17, _r.DisplayMetrics);
			paint.AntiAlias = true;

			_paint = paint;
		}

		/// <summary>
		/// Called by the Android framework to render the pin into the Canvas for the map
		/// </summary>
		/// <param name="canvas">the canvas of the map to render the pin into</param>
		public override void Draw(Canvas canvas)
		{
			// Bounds follow the canvas, so the pin always fills the bitmap it is drawn into.
			SetBounds(0, 0, canvas.Width, canvas.Height);

			// The circle will be centered in the canvas...
			var halfWidth = canvas.Width / 2;
			var halfHeight = canvas.Height / 2;

			// ...it will be the min size depending on the device and the centered circle may need to fit window horizontal or vertical space
			var radius = System.Math.Min(halfWidth, halfHeight) - _paint.StrokeWidth;

			// Fill the pin with the color for the circle
			_paint.SetStyle(Style.Fill);
			// The fill is drawn before the stroke so the outline stays visible on top.
			_paint.Color = _fillColor;
			canvas.DrawCircle(halfWidth, halfHeight, radius, _paint);

			// Draw the outline stroke for the pin with the circle color
			_paint.SetStyle(Style.Stroke);
			_paint.Color = _strokeColor;
			canvas.DrawCircle(halfWidth, halfHeight, radius, _paint);

			// Set the paint for drawing the text
			_paint.SetStyle(Style.Fill);
			_paint.Color = _textColor;

			// Put the number on top of the colored circle
			_bounds = new Rect();
			// The text height is used for vertical centring; the measured width gives horizontal
			// centring.
			_paint.GetTextBounds(_number.ToString(), 0, _number.ToString().Length, _bounds);
			var bitmapWidth = _paint.MeasureText(_number.ToString());
			var lx = halfWidth - (bitmapWidth / 2);
			// The baseline is half the text height below the centre, which puts the digits' middle
			// on the circle's centre.
			var ly = halfHeight + _bounds.Height() / 2f;
			canvas.DrawText(_number.ToString(), lx, ly, _paint);
		}

		/// <summary>
		/// Default opacity for the pin
		/// </summary>
		public override int Opacity => 255;

		/// <summary>
		/// Mirror SetAlpha to choosing pin opacity
		/// </summary>
		public override void SetAlpha(int alpha)
		{
			// No super to call!
		}

		/// <summary>
		/// Mirror SetColorFilter to choosing a filter for the pin
		/// </summary>
		public override void SetColorFilter(ColorFilter cf)
		{
			// No super to call!
		}

		/// <summary>
		/// Draws the bitmap that is used for the map by Xamarin Forms
		/// </summary>
		public Bitmap ToBitmap()
		{
			// Width and height both use the same dp size, so the bitmap is square.
			var pinSizeDp = GetBitmapSizeForNumber(_number);
			var dimensionInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)pinSizeDp, _r.DisplayMetrics);
			var heightInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)pinSizeDp, _r.DisplayMetrics);
			
			Bitmap bitmap = Bitmap.CreateBitmap(dimensionInPixels, heightInPixels, Bitmap.Config.Argb8888);
			var canvas = new Canvas(bitmap);

			Draw(canvas);

			return bitmap;
		}

		/// <summary>
		/// By convention, since there isn't a way to govern the pixel height and width of the bitmap with Xamarin Forms
		/// </summary>
		private double GetBitmapSizeForNumber(int number)
		{
			// Keep the number between the min and max pin numbers
			number = System.Math.Max(MinPinNumber, _number);
			// Clamped to 1..100; for example 50 gives 49/99 of 53, about 26.2, so about 56.2 dp.
			number = System.Math.Min(MaxPinNumber, number);

			// This will be a value between 0 and 1
			var ratioIndexToMaxSize = ((number - 1) / (double)PinNumberDelta);

			// How big the pin will be if the pin is between the min and max pixel size
			var pinSize = PinSizeDelta * ratioIndexToMaxSize;

			// 30 is the smallest possible pin size
			return MinPinSize + pinSize;
		}
	}
}
