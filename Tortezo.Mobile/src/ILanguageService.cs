/*
 * Supplies the default language as a string.
 */
namespace Tortezo.Mobile
{
    public interface ILanguageService
    {
        string GetDefaultLanguage();
    }
}
