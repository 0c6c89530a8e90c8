/*
 * A splash page whose controls come from a JSON resource embedded in an assembly chosen by
 * settings. The controls are rendered into an absolute layout bound to a StartupPageViewModel,
 * which then starts downloading and loading the app. As IControlParent the page lets rendered
 * controls be looked up and relaid out.
 */
using Tortezo.Mobile.Components;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	public class StartupPage : Xamarin.Forms.ContentPage, IControlParent
	{
        private StartupPageViewModel _viewmodel;

        public Rectangle Bounds { get; set; }

        public StartupPage()
		{
            Controls = new List<Control>();
            _viewmodel = new StartupPageViewModel(TortezoSettings.ApplicationId);
            // Bounds span the whole display as reported by DisplayService.
            Bounds = new Rectangle(0, 0, Services.DisplayService.GetWidth(), Services.DisplayService.GetHeight());

            var layout = new AbsoluteLayout();
            // The binding context is set before rendering, so bindings declared in the JSON
            // resolve against the view model.
            layout.BindingContext = _viewmodel;

            // load json
            var assembly = TortezoSettings.StartupPageSettings.RawJSONFileAssemblyType.GetTypeInfo().Assembly;
            // The path must name an existing embedded resource, or the reader below fails.
            var stream = assembly.GetManifestResourceStream(TortezoSettings.StartupPageSettings.RawJSONFilePath);
            var text = "";
            using (var reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }

            var controlsList = JsonConvert.DeserializeObject<List<Tortezo.Mobile.Components.Control>>(
                    text,
                    new PropertiesJsonConverter()
                );

            TortezoMobile.Renderer.RenderComponentControlsToLayout(controlsList, this, layout, _viewmodel);

            // Started after rendering so the loader and status bindings already have targets. It
            // returns at once, so the constructor does not block.
            _viewmodel.LoadAppAsync();

            Content = layout;
            NavigationPage.SetHasNavigationBar(this, false);
        }

        public List<Control> Controls { get; set; }

        public object Context { get; set; }

        public Control FindControlById(Guid id)
        {
            // Matches a control by its own id or by its parent id, and the first in list order
            // wins.
            return Controls.FirstOrDefault(c => c.Id == id || (c.ComponentsControl.ParentControlId.HasValue && c.ComponentsControl.ParentControlId.Value == id));
        }

        public string GetViewModelType()
        {
            return typeof(StartupPageViewModel).AssemblyQualifiedName;
        }

        void IControlParent.ForceLayout()
        {
            ForceLayout();
        }
    }
}
