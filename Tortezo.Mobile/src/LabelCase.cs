/*
 * Label case choice: None, the default value, Upper or Lower.
 */
namespace Tortezo.Mobile
{
    public enum LabelCase
    {
        None,
        Upper,
        Lower
    }
}
