/*
 * Exposes a key and a string value for an editable item.
 */
namespace Tortezo.Mobile
{
    public interface IEditable
    {
        string GetKey();
        string GetValue();
    }
}
