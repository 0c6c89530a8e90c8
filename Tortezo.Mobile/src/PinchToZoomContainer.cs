/*
 * Lets a wrapped view be zoomed with a pinch or a double tap, and moved with a pan. A transparent
 * BoxView of the same size lies over the wrapped view and receives all three gestures. Its
 * handlers change the wrapped view's Scale and Translation, and the layout clips to its bounds so
 * the enlarged view stays inside the container. Pinch and pan share _disablePan: a pinch start
 * sets it, so pan updates are ignored until the next pan start clears it.
 */
using System;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class PinchToZoomContainer : ContentView
    {
        /// <summary>
        /// While a pinch runs, the scale may go OVERSHOOT past either end, from 0.85 to 4.15. When
        /// the pinch completes, only the upper side is pulled back to MAX_SCALE.
        /// </summary>
        private const double MIN_SCALE = 1d;
        private const double MAX_SCALE = 4d;
        private const double OVERSHOOT = 0.15;

        double _startScale, _lastScale;
        double _startX, _startY;
        Xamarin.Forms.BoxView _gesturesView;
        private View _view;
        bool _disablePan;

        public PinchToZoomContainer(View view)
        {
            this._view = view;
            this._gesturesView = new Xamarin.Forms.BoxView { BackgroundColor = Color.Transparent };

            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            this._gesturesView.GestureRecognizers.Add(pinchGesture);

            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            this._gesturesView.GestureRecognizers.Add(panGesture);

            var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
            tapGestureRecognizer.Tapped += OnTapped;
            this._gesturesView.GestureRecognizers.Add(tapGestureRecognizer);

            var mainLayout = new RelativeLayout { IsClippedToBounds = true };

            mainLayout.Children.Add(view,
                xConstraint: Constraint.Constant(0),
                yConstraint: Constraint.Constant(0),
                widthConstraint: Constraint.RelativeToParent(p => { return p.Width; }),
                heightConstraint: Constraint.RelativeToParent(p => { return p.Height; })
            );
            mainLayout.Children.Add(this._gesturesView,
                xConstraint: Constraint.Constant(0),
                yConstraint: Constraint.Constant(0),
                widthConstraint: Constraint.RelativeToParent(p => { return p.Width; }),
                heightConstraint: Constraint.RelativeToParent(p => { return p.Height; })
            );

            this.Content = mainLayout;
        }

        void OnTapped(object sender, EventArgs e)
        {
            // This is an exact comparison. A view at exactly 1 zooms to 4, while any other scale,
            // including 0.9 left by a pinch undershoot, animates back to 1 and has its pan offset
            // reset.
            if(this._view.Scale == MIN_SCALE)
            {
                this.AnchorX = this.AnchorY = (0.5d);
                this._view.ScaleTo(MAX_SCALE, 250, Easing.CubicInOut);
            }
            else
            {
                this._view.ScaleTo(MIN_SCALE, 250, Easing.CubicInOut);
                this._view.TranslateTo(0, 0);
            }
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                // The offset is recorded at the start so that Running can add the gesture's
                // cumulative TotalX and TotalY to it, instead of summing steps.
                case GestureStatus.Started:
                    this._disablePan = false;
                    this._startX = this._view.TranslationX;
                    this._startY = this._view.TranslationY;
                    break;

                case GestureStatus.Running:
                    if(! this._disablePan)
                    {
                        // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                        var translateTotalX = e.TotalX;
                        var translateTotalY = e.TotalY;

                        // The pan limit grows with scale: the view may move a third of the
                        // container size times Scale each way. For example, width 300 at scale 2
                        // allows TranslationX from -200 to 200, and at scale 1 from -100 to 100.
                        // Before layout, when Width is 0, both limits are 0.
                        double boundsXLeft = -this.Width / 3 * this._view.Scale;
                        double boundsXRight = this.Width / 3 * this._view.Scale;
                        double boundsYTop = -this.Height / 3 * this._view.Scale;
                        double boundsYBottom = this.Height /3 * this._view.Scale;

                        this._view.TranslationX = Clamp(this._startX + translateTotalX, boundsXLeft, boundsXRight);
                        this._view.TranslationY  = Clamp(this._startY + translateTotalY, boundsYTop, boundsYBottom);
                    }
                    break;
            }
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    this._disablePan = true;
                    this._startScale = this._view.Scale;
                    break;
                case GestureStatus.Running:
                    // Each update adds the pinch step (e.Scale - 1), weighted by the scale at
                    // pinch start. For example, with a start scale of 2, a current scale of 2.0
                    // and e.Scale 1.1, the result is 2 + 0.1 * 2 = 2.2, which is then limited to
                    // 0.85..4.15.
                    var scale = this._view.Scale + (e.Scale - 1) * this._startScale;

                    var min = MIN_SCALE - OVERSHOOT;
                    var max = MAX_SCALE + OVERSHOOT;
                    this._view.Scale = Clamp(scale, min, max);

                    break;
                case GestureStatus.Completed:
                    // Only an overshoot above MAX_SCALE is animated back. A scale left between
                    // 0.85 and 1 stays until a double tap resets it.
                    if (_view.Scale > MAX_SCALE)
                        _view.ScaleTo(MAX_SCALE, 250, Easing.CubicInOut);
                    break;
            }
        }

        /// <summary>
        /// Limits value to the inclusive range minimum..maximum. Callers here pass minimum &lt;=
        /// maximum, or equal bounds of 0 before layout.
        /// </summary>
        private double Clamp(double value, double minimum, double maximum)
        {
            if (value < minimum)
                return minimum;
            else if (value > maximum)
                return maximum;
            else
                return value;
        }
    }
}
