/*
 * Returns font name strings chosen by bold and italic flags, plus an HTTP variant.
 */
namespace Tortezo.Mobile
{
    public interface IFontsService
    {
        string GetFont(bool bold = false, bool italic = false);
        string GetHttpFont(bool bold, bool italic);
    }
}
