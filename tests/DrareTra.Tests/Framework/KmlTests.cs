/*
 * Serves a fixed KML document from a loopback HttpListener and checks what KmlParser.LoadKmlAsync
 * builds from it. The order of steps matters. The listener starts first, the load is begun and
 * left pending while the test answers its single request, and only then is the load awaited. The
 * document covers a shared style referenced through styleUrl, an inline style, a MultiGeometry of
 * two lines, coordinates with and without altitude, and a Point that gives no line.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Tortezo.Mobile;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// A KML file becomes one LineString per line geometry, with the colour and width of the
    /// placemark's line style.
    /// </summary>
    [Collection("Framework")]
    public class KmlTests
    {
        /// <summary>
        /// KML writes colours as aabbggrr, so ff0000ff is opaque red and 8000ff00 is green at alpha
        /// 0x80 (128). Coordinates are written longitude,latitude with an optional altitude.
        /// </summary>
        const string Kml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<kml xmlns=""http://www.opengis.net/kml/2.2"">
  <Document>
    <Style id=""route"">
      <LineStyle><color>ff0000ff</color><width>4</width></LineStyle>
    </Style>
    <Placemark>
      <name>Aller</name>
      <styleUrl>#route</styleUrl>
      <LineString><coordinates>7.69,48.57,140 7.70,48.58,150 7.71,48.59,160</coordinates></LineString>
    </Placemark>
    <Folder>
      <Placemark>
        <name>Boucle</name>
        <Style><LineStyle><color>8000ff00</color><width>2.5</width></LineStyle></Style>
        <MultiGeometry>
          <LineString><coordinates>7.60,48.50 7.61,48.51</coordinates></LineString>
          <LineString><coordinates>7.62,48.52 7.63,48.53</coordinates></LineString>
        </MultiGeometry>
      </Placemark>
      <Placemark>
        <name>Depart</name>
        <Point><coordinates>7.69,48.57</coordinates></Point>
      </Placemark>
    </Folder>
  </Document>
</kml>";

        [Fact]
        public async Task AKmlFileBecomesLineStringsWithColourAndWidth()
        {
            TestServices.Register();
            Services.Init();
            int port = TestServices.FreePort();
            string url = $"http://127.0.0.1:{port}/routes/strasbourg.kml";

            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // The load is started before GetContextAsync so that its request is there to be
            // accepted. Awaiting the load first would wait for an answer that is never sent.
            var pending = KmlParser.LoadKmlAsync(url);
            var context = await listener.GetContextAsync();
            // Disposing the writer closes the output stream, which ends the response and lets the
            // parser finish reading.
            using (var writer = new StreamWriter(context.Response.OutputStream)) writer.Write(Kml);
            var lineStrings = await pending;

            Assert.Equal("/routes/strasbourg.kml", context.Request.Url.AbsolutePath);
            // There are three lines: one from Aller and two from the Boucle MultiGeometry. The
            // Depart Point gives none.
            Assert.Equal(3, lineStrings.Count);

            var aller = lineStrings[0];
            Assert.Equal(new[] { 48.57, 48.58, 48.59 }, aller.Coordinates.Select(c => c.Latitude));
            Assert.Equal(new[] { 7.69, 7.70, 7.71 }, aller.Coordinates.Select(c => c.Longitude));
            Assert.Equal(150, aller.Coordinates[1].Altitude);
            // Reading ff0000ff as alpha ff, blue 00, green 00, red ff gives opaque red.
            Assert.Equal(Xamarin.Forms.Color.FromRgba(255, 0, 0, 255), aller.Color);
            Assert.Equal(4, aller.Width);

            foreach (var part in lineStrings.Skip(1))
            {
                Assert.Equal(2, part.Coordinates.Count);
                Assert.Equal(Xamarin.Forms.Color.FromRgba(0, 255, 0, 128), part.Color);
                Assert.Equal(2.5, part.Width);
            }
            // The MultiGeometry parts keep document order, so the second part starts at
            // 7.62,48.52.
            Assert.Equal(48.52, lineStrings[2].Coordinates[0].Latitude);
        }
    }
}
