/*
 * Shares a subject and content string pair.
 */
namespace Tortezo.Mobile
{
    public interface IShare
    {
        void ShareContent(string subject, string content);
    }
}
