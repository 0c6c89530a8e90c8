using System;

using Xamarin.Forms;

namespace Tortezo.Mobile
{
    // This Forms view can be used to create rounded boxes with an optional 
    // background. Multi-platform support is provided through platform 
    // renderers and custom renderers.
    public class RoundedBoxView : View
    {
        // This BindableProperty object is the Color property.
        // It is from a BindableProperty because it can be a styling target.
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create ("Color", typeof(Color), typeof(RoundedBoxView),
                Color.White, BindingMode.OneWay);

        // This BindableProperty object is the CornerRadius property.
        // It is from a BindableProperty because it can be a styling target.
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create("CornerRadius", typeof(double), typeof(RoundedBoxView),
                0.0, BindingMode.OneWay);

        // Gets or sets the Color property of the RoundedBoxView object.
        public Color Color
        {
            set { SetValue (ColorProperty, value); }
            // Returns White until a value is set, the default given to ColorProperty.
            get { return (Color)GetValue (ColorProperty); }
        }

        // Gets or sets the CornerRadius property of the RoundedBoxView object.
        public double CornerRadius
        {
            set { SetValue (CornerRadiusProperty, value); }
            // Returns 0.0 until a value is set.
            get { return (double)GetValue (CornerRadiusProperty); }
        }

        // An EventHandler object for the Touched event.
        public event EventHandler<TouchEventArgs> Touched;

        // Determines whether or not touch results in a Touched event.
        public bool EnableClick { get; set; }

        // Invokes the Touched event.
        public void InvokeTouched (TouchEventArgs args)
        {
            // With no subscribers this does nothing. EnableClick is not checked here, so whoever
            // calls this decides whether a touch is reported.
            Touched?.Invoke (this, args);
        }

        // A class to use as the argument to the Touched event.
        public class TouchEventArgs
        {
            /// <summary>
            /// Which phase of the touch this event reports: Down, Up or Cancel.
            /// </summary>
            public TouchEvent Event { get; set; }
        }

        // An enumeration of touch events onto the forms BoxView.
        public enum TouchEvent
        {
            Down,
            Up,
            Cancel,
            Touch = Down,
            Touchup = Up,
            Touchcancel = Cancel
        };
    }
}
