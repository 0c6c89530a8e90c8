// Stand-in for the Android host: Android.Graphics (colours, paints, canvases, bitmaps, geometry)
// and Android.Graphics.Drawables. Nothing is drawn; decoding, scaling and compressing bitmaps are
// handed on to SkiaSharp.
using Android.Content.Res;
using Android.Views;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// An ARGB colour; converts to its int value.
    /// </summary>
    public struct Color
    {
        private readonly int _argb;

        private Color(int argb)
        {
            _argb = argb;
        }

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color Red => new Color(unchecked((int)0xFFFF0000));

        public static Color Transparent => new Color(0);

        public static implicit operator int(Color color)
        {
            return color._argb;
        }
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        /// <summary>
        /// The flags are ignored, so AntiAlias and FilterBitmap stay false, unlike Android, which
        /// sets them from the flags.
        /// </summary>
        public Paint(PaintFlags flags)
        {
        }

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; }

        public bool AntiAlias { get; set; }

        public bool FilterBitmap { get; set; }

        public bool Dither { get; set; }

        public Color Color { get; set; }

        public void SetStyle(Style style)
        {
        }

        public ColorFilter SetColorFilter(ColorFilter filter) => default;

        /// <summary>
        /// Leaves bounds untouched, and MeasureText gives 0, unlike Android, which measures the
        /// text.
        /// </summary>
        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
        }

        public float MeasureText(string text) => default;

        public enum Style
        {
            Fill,
            Stroke
        }
    }

    [System.Flags]
    public enum PaintFlags
    {
        FilterBitmap = 2,
        UnderlineText = 8
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        /// <summary>
        /// Width and Height are 0 and nothing is drawn, whereas an Android canvas over a bitmap has
        /// that bitmap's size and draws into it.
        /// </summary>
        public int Width => default;

        public int Height => default;

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
        }

        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
        }

        public int Save() => default;

        public void Restore()
        {
        }

        public void Rotate(float degrees, float px, float py)
        {
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly SKBitmap _pixels;

        private Bitmap(SKBitmap pixels)
        {
            _pixels = pixels;
        }

        public int Width => _pixels.Width;

        public int Height => _pixels.Height;

        /// <summary>
        /// The bitmap of pixels SkiaSharp decoded; null when it could not decode them.
        /// </summary>
        internal static Bitmap Of(SKBitmap pixels) => pixels == null ? null : new Bitmap(pixels);

        /// <summary>
        /// Returns null, unlike Android, which returns a new bitmap of that size.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => default;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            return Of(src._pixels.Resize(src._pixels.Info.WithSize(dstWidth, dstHeight), new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest)));
        }

        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            using (var data = _pixels.Encode(format == CompressFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png, quality))
            {
                if (data == null)
                    return false;
                data.SaveTo(stream);
                return true;
            }
        }

        public void Recycle()
        {
            _pixels.Dispose();
        }

        public enum Config
        {
            Argb8888
        }

        public enum CompressFormat
        {
            Jpeg,
            Png
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeFile(string pathName) => Bitmap.Of(SKBitmap.Decode(pathName));

        /// <summary>
        /// With InJustDecodeBounds, reads only the size into OutWidth and OutHeight (-1 when the
        /// file cannot be decoded) and returns null.
        /// </summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            // A full decode here never sets OutWidth or OutHeight, unlike Android, which fills
            // them on every decode.
            if (!opts.InJustDecodeBounds)
                return DecodeFile(pathName);
            using (var codec = SKCodec.Create(pathName))
            {
                opts.OutWidth = codec?.Info.Width ?? -1;
                opts.OutHeight = codec?.Info.Height ?? -1;
            }
            return null;
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Bitmap.Of(SKBitmap.Decode(new System.ReadOnlySpan<byte>(data, offset, length)));

        /// <summary>
        /// Returns null, unlike Android, which decodes the resource.
        /// </summary>
        public static Bitmap DecodeResource(Resources res, int id) => default;

        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }

            public int OutWidth { get; set; }

            public int OutHeight { get; set; }
        }
    }

    public sealed class Rect : Java.Lang.Object
    {
        /// <summary>
        /// Only the top and bottom edges are kept, so only Height works; Android's Rect keeps all
        /// four edges.
        /// </summary>
        private readonly int _top;
        private readonly int _bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            _top = top;
            _bottom = bottom;
        }

        public int Height()
        {
            return _bottom - _top;
        }
    }

    public sealed class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
        }
    }

    public class Point : Java.Lang.Object
    {
        public int X;

        public int Y;
    }

    public sealed class Typeface : Java.Lang.Object
    {
        public static Typeface Default => default;

        public static Typeface CreateFromAsset(AssetManager mgr, string path) => default;
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            SrcIn,
            SrcAtop
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public abstract int Opacity { get; }

        public abstract void Draw(Canvas canvas);

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        public void SetBounds(int left, int top, int right, int bottom)
        {
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
        }

        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
        }

        public override int Opacity => default;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }

    public class StateListDrawable : Drawable
    {
        public void AddState(int[] stateSet, Drawable drawable)
        {
        }

        public override int Opacity => default;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }

    /// <summary>
    /// Wraps another drawable, which Drawable gives back.
    /// </summary>
    public class ScaleDrawable : Drawable
    {
        /// <summary>
        /// Gravity and scale are ignored, and drawing does nothing.
        /// </summary>
        public ScaleDrawable(Drawable drawable, GravityFlags gravity, float scaleWidth, float scaleHeight)
        {
            Drawable = drawable;
        }

        public Drawable Drawable { get; }

        public override int Opacity => default;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }
}
