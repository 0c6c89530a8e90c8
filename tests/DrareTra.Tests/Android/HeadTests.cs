using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// The head's manifest and resources: the manifest declares what the [Activity], [Service],
    /// [BroadcastReceiver] and [IntentFilter] attributes of 004 and 006 describe, and the layout
    /// ids name the layout files.
    /// </summary>
    public class ManifestTests
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly string Head = Path.Combine(ResourceTests.RepoRoot(), "006_DrareTraMobileDroid");
        static readonly XElement Application = XDocument.Load(Path.Combine(Head, "AndroidManifest.xml")).Root.Element("application");

        static readonly Assembly[] Parts = { typeof(DrareTra.Mobile.Droid.MainActivity).Assembly, typeof(Tortezo.Mobile.Droid.Geolocator).Assembly };

        /// <summary>
        /// The Java name of a component: its namespace in lower case, then the class name, with
        /// nested classes joined by '_'.
        /// </summary>
        static string JavaName(Type type)
        {
            var name = type.Name;
            for (var outer = type.DeclaringType; outer != null; outer = outer.DeclaringType)
                name = outer.Name + "_" + name;
            return type.Namespace.ToLowerInvariant() + "." + name;
        }

        static string ManifestWord(object enumValue) =>
            string.Join("|", enumValue.ToString().Split(", ").Select(w => char.ToLowerInvariant(w[0]) + w.Substring(1)).OrderBy(w => w));

        static IEnumerable<(Type type, CustomAttributeData attribute)> Components(string attributeName) =>
            Parts.SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetCustomAttributesData().Where(d => d.AttributeType.Name == attributeName).Select(d => (t, d)));

        static object Named(CustomAttributeData attribute, string name) =>
            attribute.NamedArguments.Where(n => n.MemberName == name).Select(n => n.TypedValue.Value).FirstOrDefault();

        static string[] Strings(object value) =>
            value == null ? new string[0] : ((IEnumerable<CustomAttributeTypedArgument>)value).Select(v => (string)v.Value).ToArray();

        static XElement Declared(string element, Type type)
        {
            var declared = Application.Elements(element).SingleOrDefault(e => (string)e.Attribute(A + "name") == JavaName(type));
            Assert.True(declared != null, element + " " + JavaName(type) + " is not in the manifest");
            return declared;
        }

        [Fact]
        public void EachActivityIsDeclaredWithItsAttributes()
        {
            var activities = Components("ActivityAttribute").ToList();
            Assert.Equal(activities.Count, Application.Elements("activity").Count());

            foreach (var (type, attribute) in activities)
            {
                var activity = Declared("activity", type);
                Assert.Equal(Named(attribute, "Label"), (string)activity.Attribute(A + "label"));
                Assert.Equal(Named(attribute, "Theme"), (string)activity.Attribute(A + "theme"));
                Assert.Equal(Named(attribute, "LaunchMode") is int mode ? ManifestWord((global::Android.Content.PM.LaunchMode)mode) : null, (string)activity.Attribute(A + "launchMode"));
                Assert.Equal(Named(attribute, "ConfigurationChanges") is int changes ? ManifestWord((global::Android.Content.PM.ConfigChanges)changes) : null,
                    ((string)activity.Attribute(A + "configChanges"))?.Split('|').OrderBy(w => w).Aggregate((x, y) => x + "|" + y));
                Assert.Equal(Named(attribute, "NoHistory") is true ? "true" : null, (string)activity.Attribute(A + "noHistory"));
                Assert.Equal(Named(attribute, "ClearTaskOnLaunch") is true ? "true" : null, (string)activity.Attribute(A + "clearTaskOnLaunch"));

                var launcher = activity.Elements("intent-filter").Any(f =>
                    f.Elements("action").Any(a => (string)a.Attribute(A + "name") == "android.intent.action.MAIN")
                    && f.Elements("category").Any(c => (string)c.Attribute(A + "name") == "android.intent.category.LAUNCHER"));
                Assert.Equal(Named(attribute, "MainLauncher") is true, launcher);
            }
        }

        [Fact]
        public void EachServiceAndReceiverIsDeclared()
        {
            var services = Components("ServiceAttribute").ToList();
            var receivers = Components("BroadcastReceiverAttribute").ToList();
            Assert.NotEmpty(services);
            Assert.NotEmpty(receivers);
            Assert.Equal(services.Count, Application.Elements("service").Count());
            Assert.Equal(receivers.Count, Application.Elements("receiver").Count());

            foreach (var (type, _) in services)
                Declared("service", type);
            foreach (var (type, _) in receivers)
                Declared("receiver", type);
        }

        [Fact]
        public void EachIntentFilterIsDeclared()
        {
            var filters = Components("IntentFilterAttribute").ToList();
            Assert.Equal(filters.Count, Application.Elements().SelectMany(e => e.Elements("intent-filter")).Count()
                - Components("ActivityAttribute").Count(c => Named(c.attribute, "MainLauncher") is true));

            foreach (var (type, attribute) in filters)
            {
                var component = Application.Elements().Single(e => (string)e.Attribute(A + "name") == JavaName(type));
                var actions = Strings(attribute.ConstructorArguments[0].Value);
                var filter = component.Elements("intent-filter").Single(f =>
                    f.Elements("action").Select(a => (string)a.Attribute(A + "name")).SequenceEqual(actions));

                Assert.Equal(Strings(Named(attribute, "Categories")), filter.Elements("category").Select(c => (string)c.Attribute(A + "name")));
                Assert.Equal(Strings(Named(attribute, "DataSchemes")), filter.Elements("data").Select(d => (string)d.Attribute(A + "scheme")));
                Assert.Equal((string)Named(attribute, "DataPath"), filter.Elements("data").Select(d => (string)d.Attribute(A + "path")).FirstOrDefault());
            }
        }

        [Fact]
        public void TheThemesTheActivitiesNameAreStyles()
        {
            var styles = XDocument.Load(Path.Combine(Head, "Resources", "values", "styles.xml")).Root.Elements("style").Select(s => "@style/" + (string)s.Attribute("name"));

            foreach (var (_, attribute) in Components("ActivityAttribute").Where(c => Named(c.attribute, "Theme") != null))
                Assert.Contains((string)Named(attribute, "Theme"), styles);
        }

        [Fact]
        public void ThePermissionsTheCodeAsksForAreDeclared()
        {
            var declared = Application.Parent.Elements("uses-permission").Select(p => (string)p.Attribute(A + "name")).ToList();

            Assert.Contains(global::Android.Manifest.Permission.AccessFineLocation, declared);
            Assert.Contains(global::Android.Manifest.Permission.AccessCoarseLocation, declared);
            Assert.Contains(global::Android.Manifest.Permission.Camera, declared);
            Assert.Contains(global::Android.Manifest.Permission.RecordAudio, declared);
            Assert.Contains("android.permission.VIBRATE", declared);
        }

        [Fact]
        public void EachLayoutIdNamesALayoutFile()
        {
            var files = Directory.GetFiles(Path.Combine(Head, "Resources", "layout"), "*.xml").Select(Path.GetFileNameWithoutExtension).ToArray();

            ResourceTests.AssertNumberedInNameOrder(typeof(DrareTra.Mobile.Droid.Resource.Layout), files, 0x7f030000);
        }
    }

    /// <summary>
    /// EntryCustomizer takes the Android underline off the input controls it is registered for.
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
