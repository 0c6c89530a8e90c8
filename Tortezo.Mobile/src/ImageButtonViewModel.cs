/*
 * Settings for an image button. It has images for the normal and pressed states and an Action with
 * a separate context object. Aspect sets how the image is scaled and defaults to AspectFill. There
 * is also an optional nullable tint colour. None of these setters raise change notifications.
 */
using System;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ImageButtonViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName="Normal Image", Order=1)]
        public AppResourceReference NormalImageResource { get; set; }
        [PropertyAttribute(DisplayName="Pressed Image", Order=2)]
        public AppResourceReference PressedImageResource { get; set; }
        [PropertyAttribute(DisplayName="Action", Order=3)]
        public Action Action { get; set; }   
        [PropertyAttribute(DisplayName="Action Context", Order=4)]
        public object ActionContext{ get; set; }   
        [PropertyAttribute(DisplayName="Aspect", Order=5, DefaultValue=Aspect.AspectFill)]
        public Aspect Aspect { get; set; }  
        [PropertyAttribute(Order = 6, DisplayName = "Tint Color")]
        public Color? TintColor { get; set; }        
    }
}
