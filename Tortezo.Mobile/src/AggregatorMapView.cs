/*
 * Shows the items of an aggregator data source as pins on a clustering map, with a busy indicator
 * centred over it. OnContextChanged picks the item source, applies view-model styling and starts
 * loading. After that, every change to the displayed items rebuilds all pins in
 * Items_CollectionChanged and, if configured, re-frames the map around them. Filtering and search
 * share the displayed collection: SetFilteredItems stores the filtered set and re-applies the last
 * search term over it, while Search narrows either that set or all loaded items. Filter
 * definitions and per-item filter values come from the data source's cached JSON file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System.ComponentModel;
using System.Reflection;
using Newtonsoft.Json;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
	[Tortezo.Mobile.Attributes.Control("tortezo.mapview", 1, "Map (aggregator)", true, "#ED6666")]
	public class AggregatorMapView : Control, IFilterable, ISearchable
	{
		CustomMap _map;
		Xamarin.Forms.ActivityIndicator _loader;
		/// <summary>
		/// Recreated on each context change; the pins mirror its DisplayedItems collection.
		/// </summary>
		private DataSourceViewModel<Dictionary<string, object>> _datasourceVM;

		/// <summary>
		/// Built lazily by GetFilters from the cache file, then reused for the life of the control.
		/// </summary>
		List<Filter> _filters = null;
		/// <summary>
		/// Last term passed to Search, re-applied after each new filter result; null means no
		/// search is active.
		/// </summary>
		string _searchTerm;
		/// <summary>
		/// Null until SetFilteredItems is first called; until then Search works over all loaded
		/// items instead.
		/// </summary>
		List<Dictionary<string, object>> _filteredItems;

		[ViewModel] public AggregatorMapViewViewModel ViewModel { get; set; }

		protected override View CreateView()
		{
			var layout = new RelativeLayout();

			_map = new CustomMap();
			_map.HasZoomEnabled = true;
			_map.IsShowingUser = true;
			_map.ClusterClicked += _map_ClusterClicked;

			_loader = new Xamarin.Forms.ActivityIndicator();

			layout.Children.Add(_map, Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent(p => p.Width), Constraint.RelativeToParent(p => p.Height));
			// Centres a 44x44 indicator by offsetting half its size: in a 400x600 parent it sits
			// at x 178, y 278.
			layout.Children.Add(_loader, Constraint.RelativeToParent(p => p.Width * 0.5 - 22), Constraint.RelativeToParent(p => p.Height * 0.5 - 22), Constraint.Constant(44), Constraint.Constant(44));

			return layout;
		}

		private void _map_ClusterClicked(object sender, Cluster e)
		{
			// Only clusters holding several items reach the tapped action; taps on a cluster of
			// one item do nothing here.
			if (e.Count > 1)
			{
				var items = e.Items;

				if (ViewModel.ClusterTappedAction != null)
				{
					ViewModel.ClusterTappedAction.Execute(this, items);
				}
			}
		}

		protected override void OnContextChanged(object context)
		{
			_map.PinsFillColor = ViewModel.PinsFillColor;
			_map.PinsStrokeColor = ViewModel.PinsStrokeColor;
			_map.PinsTextColor = ViewModel.PinsTextColor;
			// With no cluster action configured the map zooms into a tapped cluster itself; with
			// one, zooming is left off so the action handles the tap.
			_map.AutoZoomOnClusters = ViewModel.ClusterTappedAction == null;
			_map.ClusterTitleFormat = ViewModel.ClusterTitleFormat ?? "{0}";
			_map.DisableClustering = !ViewModel.EnableClustering;

			if (ViewModel.DataSourceReference != null)
			{
				var dataSource = ViewModel.DataSourceReference.GetDataSource();

				// A referenced data source takes precedence over the context; pins are rebuilt
				// whenever its displayed items change.
				_datasourceVM = new DataSourceViewModel<Dictionary<string, object>>(dataSource, null);
				_datasourceVM.DisplayedItems.CollectionChanged += Items_CollectionChanged;

			}
			else if (context != null && context is Dictionary<string, object>)
			{
				// A dictionary context alone becomes a one-item source; the handler is attached
				// before the Add so this first item already produces a pin.
				_datasourceVM = new DataSourceViewModel<Dictionary<string, object>>();
				_datasourceVM.DisplayedItems.CollectionChanged += Items_CollectionChanged;
				_datasourceVM.DisplayedItems.Add(context as Dictionary<string, object>);

			}
			else
			{
				// With neither, the map shows no pins.
				_datasourceVM = new DataSourceViewModel<Dictionary<string, object>>();
			}

			// With auto-centring off, the map opens on a fixed region, for example a 5 km radius
			// around the configured latitude and longitude, moved on the main thread.
			if (!ViewModel.AutoCenterOnPins)
			{
				var position = new Position(ViewModel.CenterLatitude, ViewModel.CenterLongitude);
				var distance = Distance.FromKilometers(ViewModel.CenterRadiusInKm);
				var mapCenter = MapSpan.FromCenterAndRadius(position, distance);


				Device.BeginInvokeOnMainThread(() =>
				{
					_map.MoveToRegion(mapCenter);
				});
			}

			// Attached before LoadAsync so status changes raised by loading reach it; the
			// indicator shows only while Loading and hides for None, Loaded and Error.
			_datasourceVM.PropertyChanged += (object sender, PropertyChangedEventArgs args) =>
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					if (args.PropertyName == "Status")
					{
						switch (_datasourceVM.Status)
						{
							case DataSourceViewModel<Dictionary<string, object>>.ItemsStatus.None:
								_loader.IsVisible = false;
								break;
							case DataSourceViewModel<Dictionary<string, object>>.ItemsStatus.Loading:
								_loader.IsVisible = true;
								break;
							case DataSourceViewModel<Dictionary<string, object>>.ItemsStatus.Loaded:
								_loader.IsVisible = false;
								break;
							case DataSourceViewModel<Dictionary<string, object>>.ItemsStatus.Error:
								_loader.IsVisible = false;
								break;
						}
					}
				});

			};

			_datasourceVM.LoadAsync();
		}



		private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Every collection change rebuilds all pins from the full displayed list rather than
			// applying the change incrementally.
			_map.ClearPins();

			foreach (var item in _datasourceVM.DisplayedItems)
			{
				try
				{
					// Latitude and longitude must be stored as boxed doubles; any other type, a
					// missing key or a missing title throws, and that item is skipped with a
					// warning while the rest still get pins.
					var latitude = (double)item[ViewModel.PinLatitudeProperty];
					var longitude = (double)item[ViewModel.PinLongitudeProperty];

					ImageSource icon = null;
					if (ViewModel.PinIconProperty != null && item.ContainsKey(ViewModel.PinIconProperty))
					{
						var path = item[ViewModel.PinIconProperty].ToString();
						if (!Services.Files.IsAppResource(path))
						{
							path = "tortezo://app_resources/" + path;
							if (String.IsNullOrEmpty(System.IO.Path.GetExtension(path)))
							{
								path = path + ".png";
							}

						}

						// If the path is still not an app resource, icon stays null and the pin
						// gets no custom icon.
						if (Services.Files.IsAppResource(path))
						{
							icon = new AppResourceReference { Uri = path }.ToImageSource();
						}
					}

					var pin = new Pin
					{
						Label = (string)item[ViewModel.PinTitleProperty],
						Position = new Position(latitude, longitude),
					};
					var customPin = new CustomPin
					{
						Pin = pin,
						Context = item,
						Icon = icon,
						Clicked = () =>
						{
							if (ViewModel.PinTappedAction != null)
							{
								ViewModel.PinTappedAction.Execute(this, item);
							}
						}
					};

					_map.AddPin(customPin);
				}
				catch (Exception ex)
				{
					Services.Logger.Log(LogLevel.Warning, "[MapView] Error creating pin : " + ex.Message + " " + ex.StackTrace);
				}

			}

			// Auto-centring runs only when at least one pin was actually created.
			if (_datasourceVM.DisplayedItems != null && _datasourceVM.DisplayedItems.Count > 0 && _map.CustomPins.Count > 0 && ViewModel.AutoCenterOnPins == true)
			{
				var minLatitude = _map.CustomPins.Min(p => p.Pin.Position.Latitude);
				var maxLatitude = _map.CustomPins.Max(p => p.Pin.Position.Latitude);
				var minLongitude = _map.CustomPins.Min(p => p.Pin.Position.Longitude);
				var maxLongitude = _map.CustomPins.Max(p => p.Pin.Position.Longitude);

				var centerLatitude = (minLatitude + maxLatitude) / 2;
				var centerLongitude = (minLongitude + maxLongitude) / 2;

				// Pins at latitudes 45.0 and 46.0 give a centre of 45.5 and a 1.2 degree latitude
				// span; longitude is handled the same way.
				var latitudeDegrees = (maxLatitude - minLatitude) * 1.2; //* 1.2 to add 20% to the span
				var longitudeDegrees = (maxLongitude - minLongitude) * 1.2;

				var mapCenter = new MapSpan(new Position(centerLatitude, centerLongitude), latitudeDegrees, longitudeDegrees);


				_map.MoveToRegion(mapCenter);


			}

			// Clustering restarts after every rebuild so clusters reflect the new pin set.
			_map.StartClustering();


		}


		public List<FilterableItem> GetAllItemsToFilter()
		{
			// Throws if no application data source has the referenced id.
			var dataSource = TortezoMobile.Application.DataSources.First(d => d.Id == ViewModel.DataSourceReference.DataSourceId);

			var cachedFilePath = Services.AggregatorCache.GetDataSourceCacheFilePath(dataSource.DataSourceId);
            
			// The cached JSON holds both the items with their filter attribute values and the
			// filter definitions read by GetFilters.
			var v3Items = JsonConvert.DeserializeObject<V3ItemsForFilter>(Services.FileIOSync.ReadAllText(cachedFilePath));

			return v3Items.Items.Select(item =>
			{
				// Cached items are matched to loaded items by comparing the "id" value as a
				// string; with no match the FilterableItem carries a null Item.
				var o = _datasourceVM.AllItems.FirstOrDefault(i => i["id"].ToString() == item.Id);

				var vals = item.FilterAttributes.Select(attrs => new FilterValues { FilterId = attrs.FilterId, Values = attrs.Values }).ToList();

				return new FilterableItem
				{
					Item = o,
					FiltersValues = vals
				};
			}).ToList();
		}

		public List<Filter> GetFilters()
		{
			if (_filters == null)
			{
				var dataSource = TortezoMobile.Application.DataSources.First(d => d.Id == ViewModel.DataSourceReference.DataSourceId);

				var cachedFilePath = Services.AggregatorCache.GetDataSourceCacheFilePath(dataSource.DataSourceId);
				var v3Items = JsonConvert.DeserializeObject<V3ItemsForFilter>(Services.FileIOSync.ReadAllText(cachedFilePath));

				// Each option's raw string serves as both id and display name, and all options
				// start selected.
				_filters = v3Items.Filters.Select(filter =>
				{
					return new Filter
					{
						Id = filter.Id,
						DisplayName = filter.Hint,
						Options = filter.Options.Select(opt => new FilterOption { Id = opt, DisplayName = opt, Selected = true }).ToList()
					};
				}).ToList();
			}

			return _filters;
		}

		public void SetFilteredItems(IEnumerable<object> filteredItems)
		{
			// Every filtered object must be a Dictionary<string, object>, or the cast throws.
			_filteredItems = filteredItems.Select(item => (Dictionary<string, object>)item).ToList();

			_datasourceVM.DisplayedItems.Clear();
			_datasourceVM.DisplayedItems.AddRange(_filteredItems);

			// Re-applies the stored term so an active search survives a filter change; with a null
			// term the filtered set is shown as is.
			Search(_searchTerm);
		}

		public void Search(string searchTerm)
		{
			_searchTerm = searchTerm;

			if (searchTerm != null)
			{
				// Searches the filtered set when one exists, otherwise all loaded items, so a
				// search never reaches beyond the current filter.
				var items = _filteredItems == null ? _datasourceVM.AllItems.ToList() : _filteredItems;

				items = items.Where(item =>
				{
					// Case-insensitive substring match on any non-null value; for example "par"
					// matches an item whose city is "Paris".
					return item.Values.Any(v => v != null && v.ToString().ToLower().Contains(searchTerm.ToLower()));
				}).ToList();

				_datasourceVM.DisplayedItems.Clear();
				_datasourceVM.DisplayedItems.AddRange(items);
			}
		}

		public void ClearSearch()
		{
			// An empty term matches any item with at least one non-null value, restoring the
			// filtered or full set.
			Search("");
		}

		/// <summary>
		/// Returns null instead of throwing when the name is null or the lookup fails.
		/// </summary>
		private System.Reflection.PropertyInfo TryGetPropertyInfo(Type type, string name)
		{
			System.Reflection.PropertyInfo info = null;
			try
			{
				info = type.GetRuntimeProperty(name);
			}
			catch (Exception)
			{
				// This allows for some optional properties without results in exceptions
			}

			return info;
		}
	}

}
