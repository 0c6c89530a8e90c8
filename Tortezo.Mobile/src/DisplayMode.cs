/*
 * Display shape choice between a plain and a rounded rectangle; Rect is the default.
 */
namespace Tortezo.Mobile
{
    public enum DisplayMode
    {
        Rect,
        RoundedRect
    }
}
