/*
 * Click box view model holding the fill colours for the normal and selected states, a corner
 * radius, and the action to run with an accompanying context object, all declared in the
 * positional attribute form.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System;

namespace Tortezo.Mobile
{
    public class V2ClickBoxViewModel : ControlViewModel
    {
        [PropertyAttribute("Default Color", 1, null, "#00000000")]
        public Color DefaultColor { get; set; }

        [PropertyAttribute("Selected Color", 2, null, "#80000000")]
        public Color SelectedColor { get; set; }

        [PropertyAttribute("Corner Radius", 3, null, 0)]
        public double CornerRadius { get; set; }

        [PropertyAttribute("Action", 4, null, null)]
        public Action Action { get; set; }

        [PropertyAttribute("ActionContext", 5, null, null)]
        public object ActionContext { get; set; }
    }
}
