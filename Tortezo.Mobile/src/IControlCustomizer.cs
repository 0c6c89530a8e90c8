/*
 * Control customization hooks for four points: before rendering, before and after the context
 * changes, and after rendering.
 */
namespace Tortezo.Mobile
{
    public interface IControlCustomizer
    {
        void CustomizeControlBeforeRendering(Tortezo.Mobile.Components.Control control);
        void CustomizeControlBeforeContextChanged(Control control);
        void CustomizeControlAfterContextChanged(Control control);
        void CustomizeControlAfterRendering(Control control);
    }
}
