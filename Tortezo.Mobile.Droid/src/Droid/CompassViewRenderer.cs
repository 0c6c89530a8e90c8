/*
 * Draws a compass whose arrow points from the device's position toward the element's Target.
 * Accelerometer and magnetic field events give an azimuth. Update turns it into whole degrees, and
 * NewTargetedDirection stores those in a ring buffer, whose average OnDraw uses as the heading.
 * Geolocator position events set the bearing to the target and turn the arrow on. Sensor and
 * location listening run only between OnAttachedToWindow and OnDetachedFromWindow.
 */
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.Locations;
using Android.Runtime;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Rect = Android.Graphics.Rect;

namespace Tortezo.Mobile.Droid
{
    public class CompassViewRenderer : ViewRenderer<CompassView, Android.Views.View>, ISensorEventListener
    {
        /// <summary>
        /// Bearing from the last known position to the target, in degrees east of true north as
        /// Location.BearingTo gives it.
        /// </summary>
        double _targetedBearing;
        Paint _paint;
        Bitmap _bmpBackground;
        Bitmap _bmpArrowTop;
        Bitmap _bmpArrowBottom;
        Android.Graphics.Color _backgroundColor;
        Android.Graphics.Color _arrowTopColor;
        Android.Graphics.Color _arrowBottomColor;
        SensorManager _sensorManager;
        Sensor _sensorAccelerometer;
        Sensor _sensorMagneticField;

        float[] _valuesAccelerometer;
        float[] _valuesMagneticField;
        float[] _matrixR;
        float[] _matrixI;
        float[] _matrixValues;

        Location _targetedLocation;
        /// <summary>
        /// Stays false until a position arrives while a target is set; until then only the dial is
        /// drawn.
        /// </summary>
        bool _showArrow;
        /// <summary>
        /// Ring buffer of recent headings in degrees. _currentIndex is the next slot to write, and
        /// _lastValidIndex counts samples since the last reset, so the lesser of _lastValidIndex
        /// and 20 slots hold data.
        /// </summary>
        double[] _lastTargetedDirections;
        int _currentIndex;
        int _lastValidIndex;
        int _lastTargetedDirectionsLength = 20;
        double _lastTargetedDirection = -1;
        double _distance = -1;

        public CompassViewRenderer(Context context) : base(context)
        {
            Initialize(context);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CompassView> e)
        {
            base.OnElementChanged(e);

            // Location needs a provider name; an empty one is enough for bearing and distance
            // maths. A renderer losing its element has none.
            if (Element?.Target != null)
            {
                _targetedLocation = new Location("");
                _targetedLocation.Latitude = Element.Target.Latitude;
                _targetedLocation.Longitude = Element.Target.Longitude;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "Target")
            {
                if (Element.Target != null)
                {
                    _targetedLocation = new Location("");
                    _targetedLocation.Latitude = Element.Target.Latitude;
                    _targetedLocation.Longitude = Element.Target.Longitude;
                }
                else
                {
                    _targetedLocation = null;
                }
            }
        }
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Listeners start whenever the view is attached and are stopped in
            // OnDetachedFromWindow; both sensors are needed for a heading.
            _sensorManager.RegisterListener(this, _sensorAccelerometer, SensorDelay.Ui);
            _sensorManager.RegisterListener(this, _sensorMagneticField, SensorDelay.Ui);
            Services.Geolocator.PositionChanged += Geolocator_PositionChanged;
            Services.Geolocator.StartListening(0, 0, false);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            _sensorManager.UnregisterListener(this, _sensorAccelerometer);
            _sensorManager.UnregisterListener(this, _sensorMagneticField);
            Services.Geolocator.PositionChanged -= Geolocator_PositionChanged;
            Services.Geolocator.StopListening();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                _backgroundColor = Element.CompassBackgroundColor.ToAndroid();
                _arrowTopColor = Element.CompassArrowTopColor.ToAndroid();
                _arrowBottomColor = Element.CompassArrowBottomColor.ToAndroid();

                var mw = MeasuredWidth;
                var mh = MeasuredHeight;
                int s;
                // s is half the shorter side, so the dial is a square of side newS centred in the
                // view. For 400 × 300, s = 150, newS = 300, left = 50 and top = 0.
                if (mw > mh)
                {
                    s = mh / 2;
                }
                else
                {
                    s = mw / 2;
                }

                var direction = GetTargetedDirection();

                var newS = s * 2;
                var left = (mw - newS) / 2;
                var top = (mh - newS) / 2;

                // SrcAtop tints only the bitmap's non-transparent pixels, which keeps the
                // drawable's shape. The filter is cleared after use so it does not carry over.
                _paint.SetColorFilter(new PorterDuffColorFilter(_backgroundColor, PorterDuff.Mode.SrcAtop));
                canvas.DrawBitmap(_bmpBackground, new Rect(0, 0, _bmpBackground.Width, _bmpBackground.Height), new Rect(left, top, newS + left, newS + top), _paint);
                _paint.SetColorFilter(null);

                if (_showArrow)
                {
                    canvas.Save();
                    // Rotating by bearing minus heading around the view centre turns the arrow
                    // relative to where the device faces. For example, a bearing of 90 and a
                    // heading of 30 give a 60 degree clockwise turn.
                    canvas.Rotate((float)(_targetedBearing - direction), (float)(mw / 2), (float)(mh / 2));
                    _paint.SetColorFilter(new PorterDuffColorFilter(_arrowTopColor, PorterDuff.Mode.SrcAtop));
                    canvas.DrawBitmap(_bmpArrowTop, new Rect(0, 0, _bmpArrowTop.Width, _bmpArrowTop.Height), new Rect(left, top, newS + left, newS + top), _paint);
                    _paint.SetColorFilter(new PorterDuffColorFilter(_arrowBottomColor, PorterDuff.Mode.SrcAtop));
                    canvas.DrawBitmap(_bmpArrowBottom, new Rect(0, 0, _bmpArrowBottom.Width, _bmpArrowBottom.Height), new Rect(left, top, newS + left, newS + top), _paint);
                    _paint.SetColorFilter(null);
                    // Restore undoes the rotation so later drawing on this canvas is not turned.
                    canvas.Restore();
                }
            }
            catch (Exception ex)
            {
                Services.Logger.Log(ex);
            }            
        }
        
        void Initialize(Context context)
        {
            // A ViewGroup skips OnDraw by default; this turns drawing on.
            SetWillNotDraw(false);

            _paint = new Paint();
            _paint.AntiAlias = true;
            _paint.FilterBitmap = true;
            _paint.Dither = true;
            _backgroundColor = global::Android.Graphics.Color.Black;

            _bmpBackground = BitmapFactory.DecodeResource(Resources, Resource.Drawable.compass_bg);
            _bmpArrowTop = BitmapFactory.DecodeResource(Resources, Resource.Drawable.compass_arrow_top);
            _bmpArrowBottom = BitmapFactory.DecodeResource(Resources, Resource.Drawable.compass_arrow_bottom);

            // Create our Sensor Manager
            _sensorManager = (SensorManager)context.GetSystemService(Context.SensorService);
            _sensorAccelerometer = _sensorManager.GetDefaultSensor(SensorType.Accelerometer);
            _sensorMagneticField = _sensorManager.GetDefaultSensor(SensorType.MagneticField);
            _valuesAccelerometer = new float[3];
            _valuesMagneticField = new float[3];

            _matrixR = new float[9];
            _matrixI = new float[9];
            _matrixValues = new float[3];

            // The buffer length is fixed at 20, and the same length is used each time the buffer
            // is reset.
            _lastTargetedDirections = new double[_lastTargetedDirectionsLength];
        }

        double GetTargetedDirection()
        {
            var averageDeg = 0.0;
            int count = 0;
            // The loop stops at the number of samples written since the last reset, or at the
            // buffer length once it has wrapped. After 5 samples it averages 5 slots; after 30 it
            // averages all 20.
            for (int i = 0; i < _lastTargetedDirections.Length && i < _lastValidIndex; i++)
            {
                averageDeg += _lastTargetedDirections[i];
                count++;
            }
            averageDeg /= count;
            return averageDeg;
        }

        void Update(float dir)
        {
            int granularity = 1;
            // The azimuth arrives in radians, and multiplying by 180/π gives degrees. The int cast
            // truncates toward zero, so 1.0 rad gives 57 and -0.5 rad gives -28.
            int degree = (int)(dir * 57.29577951308232);
            // With granularity 1 the remainder is always 0, so the degree value passes through
            // unchanged.
            var rest = degree % granularity;
            if (rest > granularity / 2)
            {
                degree += granularity - rest;
            }
            else
            {
                degree -= rest;
            }
            NewTargetedDirection(degree);

            Invalidate();
        }

        /// <summary>
        /// Heading samples from the sensors feed the buffer; the target bearing is kept apart.
        /// </summary>
        void NewTargetedDirection(double bearing)
        {
            // A jump of more than 180 degrees, such as from 179 to -179 where the azimuth wraps,
            // clears the buffer. This keeps the average from mixing values on both sides of the
            // wrap; averaging those two would give 0, the opposite direction.
            if (Math.Abs(bearing - _lastTargetedDirection) > 180)
            {
                _currentIndex = 0;
                _lastValidIndex = 0;
                _lastTargetedDirections = new double[_lastTargetedDirectionsLength];
            }

            _lastTargetedDirection = bearing;
            // At the end of the buffer the write index wraps to slot 0 and overwrites the oldest
            // sample, while _lastValidIndex keeps counting.
            if (_currentIndex >= _lastTargetedDirectionsLength)
            {
                _currentIndex = 0;
            }
            _lastTargetedDirections[_currentIndex] = bearing;
            _currentIndex++;
            _lastValidIndex++;
        }

        void Geolocator_PositionChanged(object sender, TortezoPosition e)
        {
            if (_targetedLocation != null)
            {
                var selfLocation = new Location("");
                selfLocation.Latitude = e.Latitude;
                selfLocation.Longitude = e.Longitude;
                // The arrow is turned on only here, once a position arrives while a target
                // location exists.
                _showArrow = true;
                _targetedBearing = selfLocation.BearingTo(_targetedLocation);
                _distance = _targetedLocation.DistanceTo(selfLocation);
            }
        }

        public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {
        }

        public void OnSensorChanged(SensorEvent e)
        {
            // Each event carries one sensor's three axis values, so only that sensor's copy is
            // refreshed and the other keeps its last reading.
            switch (e.Sensor.Type)
            {
                case SensorType.Accelerometer:
                    for (var i = 0; i < 3; i++)
                    {
                        _valuesAccelerometer[i] = e.Values[i];
                    }
                    break;
                case SensorType.MagneticField:
                    for (var i = 0; i < 3; i++)
                    {
                        _valuesMagneticField[i] = e.Values[i];
                    }
                    break;
            }

            // GetRotationMatrix returns false when it cannot build a matrix, for example while
            // either array still holds its starting zeros. No heading is produced until both
            // sensors have reported.
            var success = SensorManager.GetRotationMatrix(_matrixR, _matrixI, _valuesAccelerometer, _valuesMagneticField);
            if (success)
            {
                // Element 0 of the orientation values is the azimuth, in radians.
                SensorManager.GetOrientation(_matrixR, _matrixValues);
                Update(_matrixValues[0]);
            }
        }
    }
}
