/*
 * Renders a RoundedBoxView as a native view that fills its bounds with a rounded rectangle in the
 * element's color. The renderer copies CornerRadius and Color into AndroidRoundedBoxView when the
 * element is set and again on every property change, then invalidates it so Draw repaints. When
 * EnableClick is on, it also turns raw touches into Touch, Touchup and Touchcancel events on the
 * element.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Tortezo.Mobile;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Tortezo.Mobile
{
    public class RoundedBoxViewRenderer : ViewRenderer<Tortezo.Mobile.RoundedBoxView, AndroidRoundedBoxView>
    {
        public RoundedBoxViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<RoundedBoxView> e)
        {
            base.OnElementChanged(e);

            if (Element != null)
            {
                var roundedBoxView = new AndroidRoundedBoxView(this.Context)
                {
                    BorderRadiusPt = Element.CornerRadius, Color = Element.Color.ToAndroid()
                };
                SetNativeControl(roundedBoxView);
            }
        }

        double _startX, _startY;

        /// <summary>
        /// Returning true consumes every event while EnableClick is on, which keeps Move and Up
        /// arriving after Down; otherwise the base handling applies.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (this.Element.EnableClick)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        this._startX = e.GetX();
                        this._startY = e.GetY();
                        this.Element.InvokeTouched(new RoundedBoxView.TouchEventArgs()
                            {Event = RoundedBoxView.TouchEvent.Touch});
                        break;
                    case MotionEventActions.Up:
                        this.Element.InvokeTouched(new RoundedBoxView.TouchEventArgs()
                            {Event = RoundedBoxView.TouchEvent.Touchup});
                        break;
                    case MotionEventActions.Move:
                        var x = e.GetX();
                        var y = e.GetY();


                        // Coordinates are relative to the view, so with Width 100 an x of -3 or
                        // 120 counts as outside. Each such Move event raises another Touchcancel,
                        // and a later Up still raises Touchup.
                        if (!((0 <= x) && (x <= Width) && (0 <= y) && (y <= Height)))
                        {
                            //ボタンから外れた

                            this.Element.InvokeTouched(new RoundedBoxView.TouchEventArgs()
                                {Event = RoundedBoxView.TouchEvent.Touchcancel});
                        }

                        break;
                    case MotionEventActions.Cancel:
                        //Touchupに切り替えだと処理が違うのかTouchcancelを使用
                        this.Element.InvokeTouched(new RoundedBoxView.TouchEventArgs()
                            {Event = RoundedBoxView.TouchEvent.Touchcancel});
                        break;
                }

                return true;
            }

            return base.OnTouchEvent(e);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // s records the last step reached so the log shows where a failure happened, e.g. "2"
            // means the color assignment failed and "3" means Invalidate did.
            string s = "";

            try
            {
                if (Control != null)
                {
                    s = "1";
                    Control.BorderRadiusPt = Element.CornerRadius;
                    s = "2";
                    Control.Color = Element.Color.ToAndroid();
                    s = "3";
                    // Draw reads the two properties only at paint time, so the view is invalidated
                    // to repaint with the new values.
                    Control.Invalidate();
                    s = "4";
                }
            }
            catch (System.Exception ex)
            {
                Services.Logger.Debug("RoundedBoxViewRenderer error " + s + " " + ex.Message + " " + ex.StackTrace);
            }
        }
    }

    public class AndroidRoundedBoxView : Android.Views.View
    {
        Paint _paint;

        public double BorderRadiusPt { get; set; }

        public Android.Graphics.Color Color { get; set; }

        public AndroidRoundedBoxView(Context context) : base(context)
        {
            _paint = new Paint();
            _paint.AntiAlias = true;
        }

        /// <summary>
        /// Fills the full canvas with a rounded rectangle whose corner radius is BorderRadiusPt
        /// treated as dp, e.g. 8 at a density of 3.0 gives 24 px.
        /// </summary>
        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            RectF rect = new RectF(0, 0,
                canvas.Width,
                canvas.Height);
            var val = TypedValue.ApplyDimension(ComplexUnitType.Dip, (float) BorderRadiusPt,
                Context.Resources.DisplayMetrics);
            _paint.Color = Color;

            canvas.DrawRoundRect(rect, val, val, _paint);
        }
    }
}
