using System.Linq;
using Tortezo.Mobile;
using Xamarin.Forms.Maps;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// The map groups its pins into clusters for the region it shows: far apart groups at a wide
    /// zoom, split groups once zoomed in, and only what lies in the region.
    /// </summary>
    [Collection("Framework")]
    public class ClusteringTests
    {
        static CustomMap MapWithPins()
        {
            TestServices.Register();
            var map = new CustomMap { ClusterTitleFormat = "{0}" };
            // Ten pins in Paris, 0.002 degrees apart from south to north, and five in Lyon.
            for (int i = 0; i < 10; i++)
                map.AddPin(new CustomPin { Pin = new Pin { Label = "paris" + i, Position = new Position(48.850 + i * 0.002, 2.35) }, Context = "paris" + i });
            for (int i = 0; i < 5; i++)
                map.AddPin(new CustomPin { Pin = new Pin { Label = "lyon" + i, Position = new Position(45.76, 4.83 + i * 0.001) }, Context = "lyon" + i });
            return map;
        }

        [Fact]
        public void AWideRegionGivesOneClusterPerTownAndZoomingInSplitsTheClustersAndDropsWhatIsOutOfView()
        {
            var map = MapWithPins();
            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(47.3, 3.6), Distance.FromKilometers(500)));

            map.StartClustering();

            Assert.Equal(new[] { 5, 10 }, map.Clusters.Select(c => c.Count).OrderBy(c => c));
            var lyon = map.Clusters.Single(c => c.Count == 5);
            Assert.Equal(Enumerable.Range(0, 5).Select(i => "lyon" + i), lyon.Items.Cast<string>().OrderBy(s => s));
            Assert.Equal("5", lyon.Title);

            // Moving the region reclusters by itself.
            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(48.859, 2.35), Distance.FromKilometers(1.5)));

            Assert.True(map.Clusters.Count >= 3);
            Assert.Equal(10, map.Clusters.Sum(c => c.Count));
            Assert.All(map.Clusters, c => Assert.InRange(c.Position.Latitude, 48.849, 48.869));
            Assert.Contains(map.DeletedClusters, c => c.Count == 5);
        }
    }
}
