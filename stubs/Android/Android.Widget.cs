// Stand-in for the Android host: Android.Widget (text views, buttons, images, layouts, search
// view) and Android.Text.Method.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public ICharSequence TextFormatted { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public GravityFlags Gravity { get; set; }

        public ImeAction ImeOptions { get; set; }

        public ITransformationMethod TransformationMethod { get; set; }

        /// <summary>
        /// These setters ignore their arguments in this stub, unlike Android, where size, typeface,
        /// line count, IME label, compound drawables and caps change how the text is shown.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size)
        {
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
        }

        public void SetLines(int lines)
        {
        }

        public void SetImeActionLabel(string label, ImeAction actionId)
        {
        }

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public void SetAllCaps(bool allCaps)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        /// <summary>
        /// The drawable and the filter are dropped here, whereas Android's ImageView draws them.
        /// </summary>
        public void SetImageDrawable(Drawable drawable)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class VideoView : View
    {
        public VideoView(Context context) : base(context)
        {
        }
    }

    public class DatePicker : View
    {
        public DatePicker(Context context) : base(context)
        {
        }
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
    }
}
