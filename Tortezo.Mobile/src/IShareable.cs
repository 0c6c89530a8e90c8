/*
 * Supplies the subject and content strings that IShare.ShareContent takes.
 */
namespace Tortezo.Mobile
{
    public interface IShareable
    {
        string GetSubject();
        string GetContent();
    }
}
