// Stand-in for the Android host: Android.Views (views, view groups, touch events, the window's
// display) and Android.Views.InputMethods.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public virtual Resources.Theme Theme { get; } = new Resources.Theme();
    }

    /// <summary>
    /// A native view. Width and Height are those given by the last Layout call.
    /// </summary>
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Resources Resources => Context?.Resources;

        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>
        /// Both stay 0 even after Measure, unlike Android, which sets them by measuring.
        /// </summary>
        public int MeasuredWidth => default;

        public int MeasuredHeight => default;

        public int Id { get; set; }

        public bool Clickable { get; set; }

        public bool Enabled { get; set; }

        public Drawable Background { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public event EventHandler Click;

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        public void Layout(int l, int t, int r, int b)
        {
            Width = r - l;
            Height = b - t;
        }

        public void Invalidate()
        {
        }

        public void SetBackgroundColor(Color color)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetWillNotDraw(bool willNotDraw)
        {
        }

        public View FindViewById(int id) => default;

        public virtual void Draw(Canvas canvas)
        {
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e) => default;

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public static class MeasureSpec
        {
            /// <summary>
            /// Returns 0 rather than packing size and mode together as Android does.
            /// </summary>
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => default;
        }
    }

    /// <summary>
    /// A view holding child views, in the order they were added.
    /// </summary>
    public abstract class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => _children.Count;

        /// <summary>
        /// Null for an index out of range.
        /// </summary>
        public View GetChildAt(int index)
        {
            return index >= 0 && index < _children.Count ? _children[index] : null;
        }

        /// <summary>
        /// Accepts a view that is already in another group and triggers no layout, unlike Android,
        /// which throws for a child that has a parent.
        /// </summary>
        public void AddView(View child)
        {
            _children.Add(child);
        }

        public void RemoveView(View view)
        {
            _children.Remove(view);
        }

        public void RemoveAllViews()
        {
            _children.Clear();
        }

        public void SetClipToPadding(bool clipToPadding)
        {
        }

        protected abstract void OnLayout(bool changed, int l, int t, int r, int b);

        public virtual void RequestChildFocus(View child, View focused)
        {
        }

        public class LayoutParams : Java.Lang.Object
        {
            public LayoutParams(int width, int height)
            {
            }
        }
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        /// <summary>
        /// Action and the coordinates are always the defaults (Down at 0, 0), unlike a real touch
        /// event.
        /// </summary>
        public MotionEventActions Action => default;

        public float GetX() => default;

        public float GetY() => default;
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>
    /// The window manager of an activity: its display is the phone's screen.
    /// </summary>
    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>
    /// The phone's screen: 640 × 1136 pixels, a 320 × 568 dp phone at density 2 (see
    /// DisplayMetrics).
    /// </summary>
    public class Display : Java.Lang.Object
    {
        public void GetRealSize(Point outSize)
        {
            // The size is fixed whatever the device, unlike Android, which reports the real
            // screen.
            outSize.X = 640;
            outSize.Y = 1136;
        }
    }

    [Flags]
    public enum GravityFlags
    {
        CenterVertical = 16,
        Center = 17
    }

    public enum MeasureSpecMode
    {
        AtMost = int.MinValue,
        Unspecified = 0
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3
    }

    public enum TextAlignment
    {
    }

    public enum LayoutDirection
    {
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>
    /// Keyboard action keys. Tortezo.Mobile.Droid picks one by member name (EntryAndroidRenderer).
    /// </summary>
    public enum ImeAction
    {
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }
}
