using System.Collections.Generic;
using Tortezo.Mobile;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// Translation: a key the current language has no text for comes back as it was given.
    /// </summary>
    [Collection("Framework")]
    public class I18nTests
    {
        public I18nTests()
        {
            TestServices.Register();
            i18n.LoadCurrentLanguage();
            i18n.LoadGenericTranslations();
        }

        [Fact]
        public void AnUnknownKeyOrAKeyWithoutTheCurrentLanguageFallsBackToTheKey()
        {
            i18n.AddTranslation("only_in_german", new Dictionary<string, string> { { "de", "Nur Deutsch" } }, true);

            Assert.Equal("no_such_key_in_any_document", i18n.Translate("no_such_key_in_any_document"));
            Assert.Equal("only_in_german", i18n.Translate("only_in_german"));
        }
    }
}
