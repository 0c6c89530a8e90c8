/*
 * Returns French, "fr", as the default language, whatever the device settings.
 */
using Java.Lang;
using Java.Net;
using Xamarin.Forms;

namespace Tortezo.Mobile.Droid
{
    public class LanguageService : ILanguageService
    {
        public string GetDefaultLanguage()
        {
            return "fr";
        }
    }
}
