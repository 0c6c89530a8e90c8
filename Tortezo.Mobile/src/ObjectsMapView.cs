/*
 * Shows arbitrary view-model objects as pins on a clustering map, reading latitude, longitude,
 * title and icon through reflection with property names supplied by the view model. Each context
 * change applies line strings and cluster settings, starts the KML load without waiting for it,
 * rebuilds the pins, frames the map around them and starts clustering. Pin colours come from the
 * app's bar colours rather than the view model.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System.Reflection;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
	[Tortezo.Mobile.Attributes.Control("tortezo.objectsmapview", 1, "Map (objects)", true, "#DD88EE")]
	public class ObjectsMapView : Control
	{
		CustomMap _map;
		Xamarin.Forms.ActivityIndicator _loader;

        [ViewModel] public ObjectsMapViewModel ViewModel { get; set; }

		protected override View CreateView()
		{
			var layout = new RelativeLayout();

			_map = new CustomMap();
			_map.PinsFillColor = TortezoMobile.BarBackgroundColor;
			_map.PinsStrokeColor = TortezoMobile.BarTextColor;
			_map.PinsTextColor = TortezoMobile.BarTextColor;
			_map.HasZoomEnabled = true;
			_map.IsShowingUser = true;
			_map.ClusterClicked += _map_ClusterClicked;

			_loader = new Xamarin.Forms.ActivityIndicator();

			layout.Children.Add(_map, Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent(p => p.Width), Constraint.RelativeToParent(p => p.Height));
			layout.Children.Add(_loader, Constraint.RelativeToParent(p => p.Width * 0.5 - 22), Constraint.RelativeToParent(p => p.Height * 0.5 - 22), Constraint.Constant(44), Constraint.Constant(44));

			return layout;
		}

		private void _map_ClusterClicked(object sender, Cluster e)
		{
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
			_map.LineStrings = ViewModel.LineStrings;
			// Without a cluster tapped action the map zooms into a tapped cluster itself; with
			// one, zooming is left to the action.
			_map.AutoZoomOnClusters = ViewModel.ClusterTappedAction == null;
			_map.ClusterTitleFormat = ViewModel.ClusterTitleFormat ?? "{0}";

			// Not awaited; the pin drawing below does not wait for it to finish.
			ViewModel.LoadKmlAsync();

			RedrawPins();
			CenterMap();
			_map.StartClustering();
		}

		public void CenterMap()
		{
				// With no pins the current region is kept.
				if (_map.CustomPins == null || !_map.CustomPins.Any())
					return;

				var minLatitude = _map.CustomPins.Min(p => p.Pin.Position.Latitude);
				var maxLatitude = _map.CustomPins.Max(p => p.Pin.Position.Latitude);
				var minLongitude = _map.CustomPins.Min(p => p.Pin.Position.Longitude);
				var maxLongitude = _map.CustomPins.Max(p => p.Pin.Position.Longitude);

				var centerLatitude = (minLatitude + maxLatitude) / 2;
				var centerLongitude = (minLongitude + maxLongitude) / 2;

				// For example, longitudes 2.0 and 3.0 give a centre of 2.5 and a 1.2 degree span.
				var latitudeDegrees = (maxLatitude - minLatitude) * 1.2; //* 1.2 to add 20% to the span
				var longitudeDegrees = (maxLongitude - minLongitude) * 1.2;

				var mapCenter = new MapSpan(new Position(centerLatitude, centerLongitude), latitudeDegrees, longitudeDegrees);	

				_map.MoveToRegion(mapCenter);
		}

		public void RedrawPins()
		{
				 // Pins are always rebuilt from scratch; a null Items list leaves the map empty.
				 _map.ClearPins();

			//Display all items in model
			if (ViewModel.Items != null)
			{
				foreach (var item in ViewModel.Items)
				{
					_map.DisableClustering = !ViewModel.EnableClustering;

					try
					{
						var itemType = item.GetType();

						//Check properties presence
						var latitudeInfo = TryGetPropertyInfo(itemType, ViewModel.PinLatitudeProperty);
						var longitudeInfo = TryGetPropertyInfo(itemType, ViewModel.PinLongitudeProperty);
						var titleInfo = TryGetPropertyInfo(itemType, ViewModel.PinTitleProperty);
						var iconInfo = TryGetPropertyInfo(itemType, ViewModel.PinIconProperty);

						// The properties must hold double values, since the unboxing cast throws
						// on other numeric types.
						var latitude = (double)latitudeInfo.GetValue(item);
						var longitude = (double)longitudeInfo.GetValue(item);
						var pin = new Pin
						{
							Label = titleInfo.GetValue(item).ToString(),
							Position = new Position(latitude, longitude),

						};
							
						ImageSource icon = null;
						// The icon is optional: an AppResourceReference is converted, an
						// ImageSource is used directly, any other value leaves no icon, and a
						// failing read is only logged at debug level.
						if (iconInfo != null)
						{
							try {

									var iconVal = iconInfo.GetValue(item);
									if (iconVal is AppResourceReference)
									{
										icon = (iconVal as AppResourceReference).ToImageSource();
									}
									else if (iconVal is ImageSource)
									{
										icon = iconVal as ImageSource;
									}
							}
							catch (Exception ex)
							{
								Services.Logger.Debug ("ICONPROP EX " + ex.Message + " " + ex.StackTrace);
							}
						}

						var customPin = new CustomPin
						{
							Pin = pin,
							Context = item,
							Icon = icon,
							Clicked = () =>
							{
								// The tapped action receives the original object, not a
								// dictionary.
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
			}

			_map.StartClustering();
		}

		private System.Reflection.PropertyInfo TryGetPropertyInfo (Type type, string name)
		{
			System.Reflection.PropertyInfo info = null;
			try {

			// GetRuntimeProperty throws on a null name; swallowing it lets an unset property name,
			// such as the icon's, simply yield null.
			info = type.GetRuntimeProperty(name);

			}
			catch(Exception)
			{
				// This allows for some optional properties without results in exceptions
			}

			return info;
		}
	}
}
