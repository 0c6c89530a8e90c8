using Xunit;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// EntryCustomizer takes the Android underline off the input controls MainActivity registers
    /// it for; the phone's screen does not show effects, so only this test sees it.
    /// </summary>
    public class EntryCustomizerTests
    {
        [Fact]
        public void TheUnderlineEffectIsAttachedOnceToTheRenderedView()
        {
            var entry = new Tortezo.Mobile.Entry();
            var view = entry.CreateControlView();
            var customizer = new DrareTra.Mobile.Droid.EntryCustomizer();

            customizer.CustomizeControlAfterRendering(entry);
            customizer.CustomizeControlAfterRendering(entry);

            Assert.IsType<DrareTra.Mobile.Droid.EntryRemoveBottomLineEffect>(Assert.Single(view.Effects));
        }
    }
}
