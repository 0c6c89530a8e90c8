/*
 * Pairs a Forms map Pin with an optional icon, a caller-defined Context object, and tap and select
 * callbacks.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    public class CustomPin
    {
        public Pin Pin { set; get; }
        public object Context { get; set; }
        public ImageSource Icon { get; set; }
        public System.Action Clicked { get; set; }
        public System.Action Selected { get; set; }
    }
}
