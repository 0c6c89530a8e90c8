/*
 * Both font lookups return null, whatever the bold and italic flags are.
 */
namespace Tortezo.Mobile
{
    public class TortezoFontsService : IFontsService
    {
        public string GetFont(bool bold, bool italic)
        {
            return null;
        }

        public string GetHttpFont(bool bold, bool italic)
        {
            return null;
        }
    }
}
