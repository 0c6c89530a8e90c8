/*
 * Layout mode choice; Static is 0, the default value.
 */
namespace Tortezo.Mobile
{
    public enum LayoutMode
    {
        Static,
        Dynamic,
        FixedWidth
    }
}
