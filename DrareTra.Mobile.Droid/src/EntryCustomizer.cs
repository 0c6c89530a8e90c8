using System.Linq;
using Tortezo.Mobile;

namespace DrareTra.Mobile.Droid
{
    /// <summary>
    /// Removes the Android underline from the input controls it is registered for, by attaching
    /// EntryRemoveBottomLineEffect to their view once it is rendered.
    /// </summary>
    public class EntryCustomizer : IControlCustomizer
    {
        public void CustomizeControlBeforeRendering(Tortezo.Mobile.Components.Control control)
        {
        }

        public void CustomizeControlBeforeContextChanged(Control control)
        {
        }

        public void CustomizeControlAfterContextChanged(Control control)
        {
        }

        /// <summary>
        /// A control is rendered again on each new context (cells), so the effect is added only
        /// once per view.
        /// </summary>
        public void CustomizeControlAfterRendering(Control control)
        {
            var view = control.GetView();
            if (!view.Effects.OfType<EntryRemoveBottomLineEffect>().Any())
                view.Effects.Add(new EntryRemoveBottomLineEffect());
        }
    }
}
