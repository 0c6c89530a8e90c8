using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// The framework's Android resources: every id in its Resource class names a resource file,
    /// numbered as aapt numbers them (one type per 0x7fTT0000 block, entries in name order).
    /// </summary>
    public class ResourceTests
    {
        internal static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "DrareTra.sln")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return dir.FullName;
        }

        /// <summary>
        /// Checks that the constants of a Resource nested class are the given resource names,
        /// numbered from typeBase in name order.
        /// </summary>
        internal static void AssertNumberedInNameOrder(Type ids, string[] names, int typeBase)
        {
            var fields = ids.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral).ToList();
            Assert.Equal(names.OrderBy(n => n, StringComparer.Ordinal), fields.Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
            var ordered = names.OrderBy(n => n.ToLowerInvariant(), StringComparer.Ordinal).ToList();
            foreach (var field in fields)
                Assert.Equal(typeBase + ordered.IndexOf(field.Name), (int)field.GetValue(null));
        }

        static readonly string Res004 = Path.Combine(RepoRoot(), "004_TortezoMobile", "Resources");

        [Fact]
        public void EachDrawableIdNamesAPictureOfTheFramework()
        {
            var files = Directory.GetFiles(Path.Combine(Res004, "drawable"), "*.png").Select(Path.GetFileNameWithoutExtension).ToArray();

            AssertNumberedInNameOrder(typeof(Tortezo.Mobile.Droid.Resource.Drawable), files, 0x7f020000);
        }

        [Fact]
        public void ThePicturesArePngFiles()
        {
            foreach (var file in Directory.GetFiles(Path.Combine(Res004, "drawable")))
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4).ToArray());
        }

        [Fact]
        public void TheActionBarSizeAttributeIsDeclaredAndSetByTheTheme()
        {
            var attrs = XDocument.Load(Path.Combine(Res004, "values", "attrs.xml")).Root.Elements("attr").Select(a => (string)a.Attribute("name")).ToArray();
            AssertNumberedInNameOrder(typeof(Tortezo.Mobile.Droid.Resource.Attribute), attrs, 0x7f010000);

            var theme = XDocument.Load(Path.Combine(RepoRoot(), "006_DrareTraMobileDroid", "Resources", "values", "styles.xml"))
                .Root.Elements("style").Single(s => (string)s.Attribute("name") == "MainTheme");
            Assert.Contains(theme.Elements("item"), i => (string)i.Attribute("name") == "actionBarSize");
        }
    }
}
