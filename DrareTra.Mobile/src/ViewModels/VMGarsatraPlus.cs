/*
 * Builds the list of entries shown on this screen and the action run when one is tapped. The
 * constructor reads garsatraplus.json from the app resources, translates each name and fills
 * Elements. ClickAction either navigates to the guide list or opens the entry's URL outside the
 * app.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using Files = Tortezo.Mobile.Files;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace DrareTra.Mobile.ViewModels
{
    /// <summary>
    /// Screen listing the extra services read from the bundled garsatraplus.json file; entries are
    /// loaded once, in the constructor.
    /// </summary>
    [PageViewModel]
    public class VMGarsatraPlus : BaseViewModel
    {
        public ObservableRangeCollection<VMElement> Elements { get; set; }
        public Tortezo.Mobile.Action ClickAction { get; set; }
		

		public VMGarsatraPlus()
        {
            this.Elements = new ObservableRangeCollection<VMElement>();

            var elements = GetElements();

			this.Elements.AddRange(elements);

            this.ClickAction= new Tortezo.Mobile.Action((control, context) =>
            {
                // Taps whose context is not an element do nothing.
                if (context is VMElement)
                {
					var element = context as VMElement;

					Device.BeginInvokeOnMainThread(() =>
					{
						// The URL is translated before comparison; any other value must parse as
						// an absolute Uri, or the constructor throws.
						if (element.Url.Translate() == "garsatra://guides")
						{
							TortezoMobile.Navigate(Ids.phoneandroidios320568.GuideListe.Id, null);
						}
						else
							Device.OpenUri(new Uri(element.Url.Translate()));
					});
                }
            });

		}



        public List<VMElement> GetElements()
        {
			string filePath = Path.Combine(Files.AppResourcesDirectory, "config", "garsatraplus.json");
			return JsonConvert.DeserializeObject<List<VMElement>>(
					FileIOSync.ReadAllText(filePath)).Select(e =>
					{
						// Names are translated once at load, while URLs stay raw until tapped.
						e.Name = e.Name.Translate();
						return e;
					}).ToList();
        }
    }
}
