/*
 * Holds the settings of a map control as edited in the edition tool, grouped by Order: map
 * settings from 1, pin settings from 20 and cluster settings from 30. Each value's default sits in
 * its Property attribute. Two nested types give the shape of a center position and the choice of
 * what the map centers on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    public class V2MapViewModel : ControlViewModel
	{
		/// <summary>
		/// A point in latitude and longitude plus a radius in kilometres around it.
		/// </summary>
		public class MapPosition
		{
			public double Latitude { get; set; }
			public double Longitude { get; set; }
			public double RadiusInKM { get; set; }
		}

		/// <summary>
		/// What the map centers on: nothing, the items, the user, or both.
		/// </summary>
		public enum CenteringRuleEnum
		{
			None,
			Items,
			User,
			UserAndItems
		}

		// Properties : properties listed in the edition tool

		[Property(Order = 1, DisplayName = "Map - Items Source")]
		public IEnumerable ItemsSource { get; set; }
		[Property(Order = 2, DisplayName = "Map - Show User", DefaultValue = true)]
		public bool ShowUser { get; set; }
        [Property(Order = 3, DisplayName = "Map - Enable clustering", DefaultValue = true)]
        public bool EnableClustering { get; set; }
        [Property(Order = 4, DisplayName = "Map - KML Url")]
        public string KmlUrl { get; set; }
        [Property(Order = 5, DisplayName = "Map - Linestrings")]
        public IEnumerable<LineString> Linestrings { get; set; }
        [Property(Order = 6, DisplayName = "Map - Center MapPosition")]
		public MapPosition CenterMapPosition { get; set; }
		[Property(Order = 7, DisplayName = "Map - Center On")]
		public CenteringRuleEnum CenteringRule { get; set; }
		/// <summary>
		/// The three Default properties together hold a latitude, a longitude and a radius in
		/// kilometres, the same parts as MapPosition.
		/// </summary>
		[Property(Order = 8, DisplayName = "Map - Default Latitude", DefaultValue = 48.5692059)]
		public double DefaultLatitude { get; set; }
		[Property(Order = 9, DisplayName = "Map - Default Longitude", DefaultValue = 7.6920546)]
		public double DefaultLongitude { get; set; }
		/// <summary>
		/// 7d makes the default a double literal, matching the property type.
		/// </summary>
		[Property(Order = 10, DisplayName = "Map - Default Radius (km)", DefaultValue = 7d)]
		public double DefaultRadiusInKM { get; set; }
        /// <summary>
        /// Actions for taps and long presses on the map itself, separate from the pin and cluster
        /// actions below.
        /// </summary>
        [Property(Order = 11, DisplayName = "Map - Click Action")]
        public Action MapClickAction { get; set; }
        [Property(Order = 12, DisplayName = "Map - Long Click Action")]
        public Action MapLongClickAction { get; set; }
        [Property(Order = 12, DisplayName = "Map - Show User Tracking Button", DefaultValue = true)]
        public bool ShowUserTrackingButton { get; set; }

        [Property(Order = 20, DisplayName = "Pin - Selected Action")]
		public Action PinSelectedAction { get; set; }
		[Property(Order = 21, DisplayName = "Pin - Tapped Action")]
		public Action PinTappedAction { get; set; }
		/// <summary>
		/// These four hold item property names as strings, defaulting to "title", "latitude",
		/// "longitude" and "icon".
		/// </summary>
		[Property(Order = 22, DisplayName = "Pin - Title Property", DefaultValue = "title")]
		public string PinTitleProperty { get; set; }
		[Property(Order = 23, DisplayName = "Pin - Latitude Property", DefaultValue = "latitude")]
		public string PinLatitudeProperty { get; set; }
		[Property(Order = 24, DisplayName = "Pin - Longitude Property", DefaultValue = "longitude")]
		public string PinLongitudeProperty { get; set; }
		[Property(Order = 25, DisplayName = "Pin - Icon Property", DefaultValue = "icon")]
		public string PinIconProperty { get; set; }
		/// <summary>
		/// Colors here take hex-string defaults even though the property type is Color.
		/// </summary>
		[Property(Order = 26, DisplayName = "Pin - Tint Color", DefaultValue = "#ffffff")]
		public Color TintPinIcon { get; set; }
		[Property(Order = 27, DisplayName = "Pin - Draggable", DefaultValue = false)]
		public bool PinDraggable { get; set; }

		[Property(Order = 30, DisplayName = "Cluster - Tapped Action")]
		public Action ClusterTappedAction { get; set; }
		/// <summary>
		/// A format string with one {0} placeholder; formatted with 5, the default gives "5 items".
		/// </summary>
		[Property(Order = 31, DisplayName = "Cluster - Title Format", DefaultValue = "{0} items")]
		public string ClusterTitleFormat { get; set; }
		[Property(Order = 32, DisplayName = "Cluster - Fill Color", DefaultValue = "#ffffff")]
		public Color ClusterFillColor { get; set; }
		[Property(Order = 33, DisplayName = "Cluster - Stroke Color", DefaultValue = "#000000")]
		public Color ClusterStrokeColor { get; set; }
		[Property(Order = 34, DisplayName = "Cluster - Text Color", DefaultValue = "#000000")]
		public Color ClusterTextColor { get; set; }
		[Property(Order = 35, DisplayName = "Cluster - Auto Zoom On Click", DefaultValue = true)]
		public bool AutoZoomOnClusters { get; set; }
	}
}
