/*
 * Takes a content string and returns it wrapped, as a single string.
 */
namespace Tortezo.Mobile
{
    public interface IHtmlWrapper
    {
        string Wrap(string content);
    }
}
