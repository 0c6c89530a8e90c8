using Tortezo.Mobile;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// The service locator: one instance per type, the last registration wins, and Init only
    /// fills the services nobody registered.
    /// </summary>
    [Collection("Framework")]
    public class ServicesTests
    {
        public interface IProbe { }
        public interface INeverRegistered { }
        class Probe : IProbe { }
        class Fonts : IFontsService
        {
            public string GetFont(bool bold = false, bool italic = false) => "probe";
            public string GetHttpFont(bool bold, bool italic) => "probe";
        }

        [Fact]
        public void GetIsNullWhenNothingIsRegistered()
        {
            Assert.Null(Services.Get<INeverRegistered>());
        }

        [Fact]
        public void RegisterServiceReplacesTheEarlierInstance()
        {
            var first = new Probe();
            var second = new Probe();
            Services.RegisterService(typeof(IProbe), first);
            Assert.Same(first, Services.Get<IProbe>());
            Services.RegisterService(typeof(IProbe), second);
            Assert.Same(second, Services.Get<IProbe>());
        }

        [Fact]
        public void InitKeepsWhatIsRegisteredAndFillsTheRest()
        {
            TestServices.Register();
            var fonts = new Fonts();
            Services.RegisterService(typeof(IFontsService), fonts);

            Services.Init();

            Assert.Same(fonts, Services.FontsService);
            Assert.IsType<TortezoNavigationService>(Services.NavigationService);
            Assert.IsType<TortezoStartupService>(Services.StartupService);
            Assert.IsType<TortezoPushNotifications>(Services.PushNotifications);
            Assert.NotNull(Services.Files);
            Assert.NotNull(Services.AggregatorCache);
            Services.RegisterService(typeof(IFontsService), new TortezoFontsService());
        }
    }
}
