using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// TortezoMobile.Init registers every control under its identifier, and the splash screen's
    /// controls are among them, bound to members of StartupPageViewModel.
    /// </summary>
    [Collection("Framework")]
    public class StartupScreenTests
    {
        public StartupScreenTests()
        {
            TestServices.Register();
            TortezoMobile.Init(null);
        }

        [Fact]
        public void ControlsAreFoundByIdentifierAndVersion()
        {
            var expected = new Dictionary<string, System.Type>
            {
                { "tortezo.label", typeof(Label) },
                { "tortezo.button", typeof(Button) },
                { "tortezo.image", typeof(Image) },
                { "tortezo.imagebutton", typeof(ImageButton) },
                { "tortezo.editor", typeof(Editor) },
                { "tortezo.entry", typeof(Entry) },
                { "tortezo.filterbutton", typeof(FilterButton) },
                { "tortezo.activityindicator", typeof(ActivityIndicator) },
                { "tortezo.boxview", typeof(BoxView) },
                { "tortezo.imagecontrol", typeof(ImageControl) },
                { "tortezo.aggregatorlistview", typeof(AggregatorListView) },
                { "tortezo.aggregatorcarouselview", typeof(AggregatorCarouselView) },
                { "tortezo.objectsgrid", typeof(ObjectsGrid) },
                { "tortezo.aggregatorgrid", typeof(AggregatorGrid) },
                { "tortezo.geolocationpickermap", typeof(GeolocationPickerMapControl) },
            };
            Assert.All(expected, e => Assert.Equal(e.Value, TortezoMobile.FindControl(e.Key, 1)));
        }

        [Fact]
        public void EveryRegisteredControlHasAViewModelWithAParameterlessConstructor()
        {
            var controls = typeof(TortezoMobile).Assembly.GetTypes()
                .Where(t => t.GetCustomAttribute<ControlAttribute>() != null);
            foreach (var type in controls)
            {
                var viewModel = type.GetProperties().First(p => p.GetCustomAttribute<ViewModelAttribute>() != null);
                Assert.NotNull(viewModel.PropertyType.GetConstructor(System.Type.EmptyTypes));
                Assert.NotNull(type.GetConstructor(System.Type.EmptyTypes));
            }
        }

        [Fact]
        public void TheSplashControlsAreRegisteredAndBoundToTheStartupViewModel()
        {
            var assembly = TortezoSettings.StartupPageSettings.RawJSONFileAssemblyType.Assembly;
            string json;
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(TortezoSettings.StartupPageSettings.RawJSONFilePath)))
                json = reader.ReadToEnd();
            var controls = JsonConvert.DeserializeObject<List<Tortezo.Mobile.Components.Control>>(json, new PropertiesJsonConverter());

            Assert.Equal(new[] { "tortezo.image", "tortezo.activityindicator", "tortezo.label", "tortezo.button" }, controls.Select(c => c.Identifier));
            foreach (var control in controls)
            {
                var type = TortezoMobile.FindControl(control.Identifier, control.Version);
                var viewModelType = type.GetProperties().First(p => p.GetCustomAttribute<ViewModelAttribute>() != null).PropertyType;
                foreach (var property in control.Properties)
                {
                    Assert.NotNull(viewModelType.GetProperty(property.Name).GetCustomAttribute<PropertyAttribute>());
                    if (property.Binding != null)
                        Assert.NotNull(typeof(StartupPageViewModel).GetProperty(property.Binding.Replace("parameter.", "")));
                }
                Assert.All(new[] { "IsVisible", "IsEnabled", "Opacity" }, name => Assert.Contains(control.Properties, p => p.Name == name));
                Assert.All(new[] { control.XConstraint, control.YConstraint, control.WidthConstraint, control.HeightConstraint }, Assert.NotNull);
            }
            var bound = controls.SelectMany(c => c.Properties).Where(p => p.Binding != null).Select(p => p.Binding.Replace("parameter.", "")).Distinct();
            Assert.Equal(new[] { "LoaderColor", "RetryAction", "ShowLoader", "ShowRetryButton", "SplaschscreenImageSource", "StatusColor", "StatusFontSize", "StatusText" }, bound.OrderBy(b => b));
        }
    }
}
