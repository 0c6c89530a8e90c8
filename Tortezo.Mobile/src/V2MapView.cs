/*
 * Shows any bound collection as map pins, optionally grouped into clusters, plus KML line strings.
 * Each ItemsSource item is read by reflection through the Pin*Property names into a CustomPin.
 * Draw rebuilds that pin list, can move the map to fit the pins, line strings and user position,
 * then feeds the pins to a GoogleMaps.Net clustering service. Each clustering pass diffs new
 * clusters against Clusters by count and position, fills AddedClusters and DeletedClusters, and
 * raises a "Clusters" property change. The Pin*Property names must be set before ItemsSource,
 * since setting them alone triggers no redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    public class V2MapView : Map
    {
        /// <summary>
        /// Multiplier on the fitted extent when auto-centering: pins spanning 45.0 to 46.0 latitude
        /// give a 1.2 degree span, leaving 0.1 degree margin on each side.
        /// </summary>
        public static double DistanceFromAutoZoom = 1.2;

        public static readonly BindableProperty ItemsSourceProperty =
    BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(V2MapView), null, BindingMode.TwoWay);

        public static readonly BindableProperty KMLLineStringsProperty =
            BindableProperty.Create("KMLLineStrings", typeof(IEnumerable<LineString>), typeof(V2MapView), null, BindingMode.TwoWay);

        public static readonly BindableProperty ClusterFillColorProperty =
        BindableProperty.Create("ClusterFillColor", typeof(Color), typeof(V2MapView), Color.Black, BindingMode.TwoWay);

        public static readonly BindableProperty ClusterStrokeColorProperty =
            BindableProperty.Create("ClusterStrokeColor", typeof(Color), typeof(V2MapView), Color.Black, BindingMode.TwoWay);

        public static readonly BindableProperty ClusterTextColorProperty =
            BindableProperty.Create("ClusterTextColor", typeof(Color), typeof(V2MapView), Color.Black, BindingMode.TwoWay);

        public static readonly BindableProperty KmlUrlProperty =
            BindableProperty.Create("KmlUrl", typeof(string), typeof(V2MapView), null, BindingMode.TwoWay);

        public static readonly BindableProperty EnableClusteringProperty =
            BindableProperty.Create("EnableClustering", typeof(bool), typeof(V2MapView), true, BindingMode.TwoWay);

        public static readonly BindableProperty CenterProperty =
          BindableProperty.Create("Center", typeof(MapSpan), typeof(V2MapView), null, BindingMode.TwoWay);
                                                                            
        public static readonly BindableProperty PinDraggableProperty =
                     BindableProperty.Create("PinDraggable", typeof(bool), typeof(V2MapView), false, BindingMode.TwoWay);

        /// <summary>
        /// Set to "points_" plus the current UTC ticks on each clustered CreateClusters, so every
        /// rebuild stores its points under a fresh key; the same key is sent as PointType when
        /// querying markers.
        /// </summary>
        string _mapClusterCacheKey;

        /// <summary>
        /// Replaced on every clustered CreateClusters; while null, DrawVisibleClusters computes
        /// nothing and only raises the Clusters change.
        /// </summary>
        GoogleMaps.Net.Clustering.Services.ClusterService _clusterService;

        /// <summary>
        /// The cluster lists and LineStrings are created up front because later code calls Clear
        /// and AddRange on them without null checks.
        /// </summary>
        public V2MapView()
        {
            AutoCenterAfterKmlSet = true;
            AddedClusters = new List<Cluster>();
            DeletedClusters = new List<Cluster>();
            Clusters = new List<Cluster>();
            LineStrings = new ObservableRangeCollection<LineString>();
        }


        /// <summary>
        /// The payload is the bound ItemsSource item behind the pin, not the CustomPin.
        /// </summary>
        public event EventHandler<object> OnPinSelected;

        public event EventHandler<object> OnPinClicked;

        /// <summary>
        /// The payload is the Cluster object built in DrawVisibleClusters.
        /// </summary>
        public event EventHandler<object> OnClusterClicked;

        public event EventHandler<LineString> LineStringClicked;

        public event EventHandler<TortezoPosition> OnMapClicked;

        public event EventHandler<TortezoPosition> OnMapLongClicked;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public IEnumerable<LineString> KMLLineStrings
        {
            get { return (IEnumerable<LineString>)GetValue(KMLLineStringsProperty); }
            set { SetValue(KMLLineStringsProperty, value); }
        }

        public Color ClusterFillColor
        {
            get { return (Color)GetValue(ClusterFillColorProperty); }
            set { SetValue(ClusterFillColorProperty, value); }
        }

        public Color ClusterStrokeColor
        {
            get { return (Color)GetValue(ClusterStrokeColorProperty); }
            set { SetValue(ClusterStrokeColorProperty, value); }
        }

        public Color ClusterTextColor
        {
            get { return (Color)GetValue(ClusterTextColorProperty); }
            set { SetValue(ClusterTextColorProperty, value); }
        }

        public string KmlUrl
        {
            get { return (string)GetValue(KmlUrlProperty); }
            set { SetValue(KmlUrlProperty, value); }
        }

        public bool EnableClustering
        {
            get { return (bool)GetValue(EnableClusteringProperty); }
            set { SetValue(EnableClusteringProperty, value); }
        }

        public MapSpan Center
        {
            get { return (MapSpan)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        public bool PinDraggable
        {
            get { return (bool)GetValue(PinDraggableProperty); }
            set { SetValue(PinDraggableProperty, value); }
        }

        /// <summary>
        /// Name of a property on each item, looked up by reflection; its value must be non-null
        /// because GenerateCustomPins calls ToString on it, otherwise that item is skipped.
        /// </summary>
        public string PinTitleProperty { get; set; }

        /// <summary>
        /// Name of a double property on each item; together with PinLongitudeProperty it must be
        /// non-null or GenerateCustomPins creates no pins at all.
        /// </summary>
        public string PinLatitudeProperty { get; set; }

        public string PinLongitudeProperty { get; set; }

        /// <summary>
        /// Optional; the property may hold an AppResourceReference or an ImageSource, any other
        /// value leaves the pin without an icon.
        /// </summary>
        public string PinIconProperty { get; set; }

        /// <summary>
        /// Tinting is applied only when the alpha is above zero; an unset value has alpha 0, so
        /// icons stay as they are.
        /// </summary>
        public Color PinTintColor { get; set; }

        /// <summary>
        /// Passed through i18n.Translate and then String.Format with the cluster count as argument
        /// {0}.
        /// </summary>
        public string ClusterTitleFormat { get; set; }

        public bool AutoZoomOnClusters { get; set; }

        public bool ShowUserTrackingButton { get; set; }

        public ObservableRangeCollection<LineString> LineStrings { get; set; }

        
        /// <summary>
        /// Raises LineStringClicked; does nothing when no handler is attached.
        /// </summary>
        public void InvokeLineStringClicked(LineString ls)
        {
            LineStringClicked?.Invoke(this, ls);
        }

        /// <summary>
        /// Wraps the coordinates in a TortezoPosition for OnMapClicked; does nothing without
        /// subscribers.
        /// </summary>
        public void InvokeMapClicked(double lat, double lng)
        {
            OnMapClicked?.Invoke(this, new TortezoPosition()
            {
                Latitude = lat,
                Longitude = lng
            });
        }

        public void InvokeMapLongClicked(double lat, double lng)
        {
            OnMapLongClicked?.Invoke(this, new TortezoPosition()
            {
                Latitude = lat,
                Longitude = lng
            });
        }

        /// <summary>
        /// CreateClusters sets this to true when clustering is disabled, at the same time as it
        /// rebuilds Clusters with one entry per pin.
        /// </summary>
        public bool ClearMap { get; set; } = false;

        public bool AutoCenterOnPins { get; set; } = false;

        public bool AutoCenterOnPinsAndUser { get; set; } = false;

        /// <summary>
        /// The clusters currently shown; entries kept across redraws stay the same objects, with
        /// their old Id and Clicked handler.
        /// </summary>
        public List<Cluster> Clusters { get; set; }

        /// <summary>
        /// Clusters that appeared in the last pass; DeletedClusters holds those that vanished, and
        /// only the clustered path refills it.
        /// </summary>
        public List<Cluster> AddedClusters { get; set; }

        public List<Cluster> DeletedClusters { get; set; }

        public ButtonView AndroidGeolocButton { get; set; } = null;

        public bool AutoCenterAfterKmlSet { get; set; }

        /// <summary>
        /// Starts at construction time, so a non-forced redraw in the first 200 ms is deferred.
        /// </summary>
        DateTime _lastClusterRefresh = DateTime.UtcNow;
        /// <summary>
        /// Keeps at most one deferred redraw timer scheduled at a time.
        /// </summary>
        bool _clusterRefreshPending;

        /// <summary>
        /// Order matters: pins must be rebuilt first, because both centering and clustering read
        /// the new _pins list. Pass false when only item data changed so the camera stays put.
        /// </summary>
        public void Draw(bool center = true)
        {
            GenerateCustomPins();
            if (center)
            {
                AutoCenterOnPinsIfNeeded(_pins);
                
            }
            CreateClusters(_pins);
            DrawVisibleClusters(true);
        }

        /// <summary>
        /// Does nothing when KmlUrl is null, leaving existing line strings in place. Otherwise
        /// LineStrings is emptied before the load, so it stays empty while the file is fetched,
        /// then refilled and the map refitted.
        /// </summary>
        public async void DrawKmlAsync()
        {
            if (KmlUrl != null)
            {
                LineStrings.Clear();
                var lineStrings = await KmlParser.LoadKmlAsync(KmlUrl);
                LineStrings.AddRange(lineStrings);
                if (AutoCenterAfterKmlSet)
                {
                    // Uses the pins from the last Draw; a null or empty list leaves the camera
                    // untouched.
                    AutoCenterOnPinsIfNeeded(_pins);
                }
            }
        }

        /// <summary>
        /// Any add, remove or reset in the bound collection rebuilds every pin and recenters.
        /// </summary>
        void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Draw(true);
        }

        /// <summary>
        /// Runs on a background task so the optional geolocation wait does not block the caller.
        /// The pins list passed in is not mutated later, because GenerateCustomPins assigns a new
        /// list instead of editing it. Example: pins 45.0 to 46.0 latitude and 4.0 to 5.0 longitude
        /// give center (45.5, 4.5) with a 1.2 by 1.2 degree span. A single pin with no line strings
        /// yields a zero span.
        /// </summary>
        void AutoCenterOnPinsIfNeeded(List<CustomPin> pins)
        {
            if (AutoCenterOnPins || AutoCenterOnPinsAndUser)
            {
                if (pins != null && pins.Count > 0)
                {
                    Task.Run(async () =>
                    {
                        var minLat = pins.Min(p => p.Pin.Position.Latitude);
                        var maxLat = pins.Max(p => p.Pin.Position.Latitude);
                        var minLng = pins.Min(p => p.Pin.Position.Longitude);
                        var maxLng = pins.Max(p => p.Pin.Position.Longitude);
                        Services.Logger.Debug("===> V2MapView AutoCenterOnPinsIfNeeded Pins minLat: " + minLat + " minLng: " + minLng + " maxLat: " + maxLat + " maxLng: " + maxLng);

                        // directions (KML)
                        if (LineStrings != null && LineStrings.Count > 0)
                        {
                            // Every coordinate of every line string widens the box, so a route
                            // reaching past the pins is fully shown.
                            var coordinates = LineStrings.SelectMany(l => l.Coordinates);
                            var minLlatKML = coordinates.Min(c => c.Latitude);
                            var minLlngKML = coordinates.Min(c => c.Longitude);
                            var maxLlatKML = coordinates.Max(c => c.Latitude);
                            var maxLlngKML = coordinates.Max(c => c.Longitude);
                            minLat = Math.Min(minLat, minLlatKML);
                            minLng = Math.Min(minLng, minLlngKML);
                            maxLat = Math.Max(maxLat, maxLlatKML);
                            maxLng = Math.Max(maxLng, maxLlngKML);
                            Services.Logger.Debug("===> V2MapView AutoCenterOnPinsIfNeeded lineStrings minLat: " + minLat + " minLng: " + minLng + " maxLat: " + maxLat + " maxLng: " + maxLng);
                        }


                        if (AutoCenterOnPinsAndUser)
                        {
                            try
                            {
                                // If the position lookup fails, the error is logged and the box
                                // from pins and line strings is used unchanged.
                                TortezoPosition position = await Services.Geolocator.GetPositionAsync(false);
                                minLat = Math.Min(minLat, position.Latitude);
                                maxLat = Math.Max(maxLat, position.Latitude);
                                minLng = Math.Min(minLng, position.Longitude);
                                maxLng = Math.Max(maxLng, position.Longitude);
                                Services.Logger.Debug("===> V2MapView AutoCenterOnPinsIfNeeded UserPosition minLat: " + minLat + " minLng: " + minLng + " maxLat: " + maxLat + " maxLng: " + maxLng);
                            }
                            catch (Exception ex)
                            {
                                Services.Logger.Log(ex);
                            }
                        }

                        var latAverage = (minLat + maxLat) / 2;
                        var lngAverage = (minLng + maxLng) / 2;
                        var latitudeDegrees = (maxLat - minLat) * DistanceFromAutoZoom;
                        var longitudeDegrees = (maxLng - minLng) * DistanceFromAutoZoom;
                        Services.Logger.Debug("===> V2MapView AutoCenterOnPinsIfNeeded average latitude: " + latAverage + " longitude: " + lngAverage + " latitudeDegrees: " + latitudeDegrees + " longitudeDegrees: " + longitudeDegrees);
                        var region = new MapSpan(new Position(latAverage, lngAverage), latitudeDegrees, longitudeDegrees);
                        // MoveToRegion is marshalled to the main thread after a 500 ms wait.
                        await Task.Delay(500);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MoveToRegion(region);
                        });
                    });
                }
            }
        }

        /// <summary>
        /// A null Center is ignored rather than moving the map.
        /// </summary>
        void ZoomToCenter()
        {
            if (Center != null)
            {
                MoveToRegion(Center);
            }
        }

        /// <summary>
        /// Runs before the value changes, so the old collection can still be reached to detach its
        /// CollectionChanged handler.
        /// </summary>
        protected override void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {

            base.OnPropertyChanging(propertyName);
            if (propertyName == "ItemsSource")
            {
                UpdateBeforeItemsSource();
            }
            else if (propertyName == "LineStrings")
            {
                if (KMLLineStrings != null && KMLLineStrings is INotifyCollectionChanged)
                {
                    (KMLLineStrings as INotifyCollectionChanged).CollectionChanged -= KMLLineStrings_CollectionChanged;
                }
            }
        }

       
        /// <summary>
        /// Runs after the value changes. A new ItemsSource is subscribed and drawn, VisibleRegion
        /// changes trigger a throttled cluster refresh, and KmlUrl triggers a KML load. Center
        /// moves the map, and a new KMLLineStrings is copied into LineStrings and watched for
        /// changes.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {

            base.OnPropertyChanged(propertyName);
            if (propertyName == "ItemsSource")
            {
                UpdateAfterItemsSource();
            }
            else if (propertyName == "VisibleRegion")
            {
                DrawVisibleClusters(false);
            }
            else if (propertyName == "KmlUrl")
            {
                DrawKmlAsync();
            }
            else if (propertyName == "Center")
            {
                ZoomToCenter();
            }
            else if (propertyName == "KMLLineStrings")
            {
                LineStrings.Clear();
                if (KMLLineStrings != null)
                {
                    LineStrings.AddRange(KMLLineStrings);
                    if (KMLLineStrings is INotifyCollectionChanged)
                    {
                        (KMLLineStrings as INotifyCollectionChanged).CollectionChanged += KMLLineStrings_CollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the whole bound collection again instead of applying the change, so LineStrings
        /// always mirrors KMLLineStrings in order.
        /// </summary>
        private void KMLLineStrings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LineStrings.Clear();
            LineStrings.AddRange(KMLLineStrings);
        }

        /// <summary>
        /// Writes dragged coordinates back into the bound item by reflection, so both configured
        /// properties must exist and accept a double. If the item raises PropertyChanged for them,
        /// PinV2MapView_PropertyChanged redraws without recentering.
        /// </summary>
        public void UpdateCustomPinContextPositionDrag(CustomPin pin, double lat, double lng)
        {
            var ctx = pin.Context;
            var ctxType = ctx.GetType();

            // update pin position in context
            var latInfo = TryGetPropertyInfo(ctxType, PinLatitudeProperty);
            var lngInfo = TryGetPropertyInfo(ctxType, PinLongitudeProperty);
            latInfo.SetValue(ctx, lat);
            lngInfo.SetValue(ctx, lng);
        }

        /// <summary>
        /// Rebuilt from scratch by each GenerateCustomPins; stays null until the first Draw.
        /// </summary>
        List<CustomPin> _pins;
        /// <summary>
        /// Detaches the change handler from every previous item first. Otherwise items removed from
        /// ItemsSource would still trigger redraws, and kept items would gain a second handler on
        /// each rebuild. Yields an empty list when ItemsSource or either coordinate name is null.
        /// </summary>
        void GenerateCustomPins()
        {
            if (_pins != null)
            {
                foreach (var pin in _pins)
                {
                    if (pin.Context is INotifyPropertyChanged)
                    {
                        (pin.Context as INotifyPropertyChanged).PropertyChanged -= PinV2MapView_PropertyChanged;
                    }
                }
            }
            this._pins = new List<CustomPin>();
            if (ItemsSource != null && PinLatitudeProperty != null && PinLongitudeProperty != null)
            {
                foreach (var item in ItemsSource)
                {
                    // A failure for one item skips only that item, such as a missing property
                    // (null PropertyInfo), a non-double coordinate or a null title, and the rest
                    // still become pins.
                    try
                    {
                        var itemType = item.GetType();

                        var latInfo = TryGetPropertyInfo(itemType, PinLatitudeProperty);
                        var lngInfo = TryGetPropertyInfo(itemType, PinLongitudeProperty);
                        var titleInfo = TryGetPropertyInfo(itemType, PinTitleProperty);

                        PropertyInfo iconInfo = TryGetPropertyInfo(itemType, PinIconProperty); // additional property info, can be null

                        var serialized = JsonConvert.SerializeObject(item);

                        var lat = (double)latInfo.GetValue(item);
                        var lng = (double)lngInfo.GetValue(item);


                        var pin = new Pin
                        {
                            Label = titleInfo.GetValue(item).ToString(),
                            Position = new Position(lat, lng)
                        };

                        ImageSource icon = null;
                        if (iconInfo != null)
                        {
                            // Icon errors are logged and the pin is still created; if tinting
                            // throws, the untinted icon is kept.
                            try
                            {
                                var icoObjectVal = iconInfo.GetValue(item);
                                if (icoObjectVal is AppResourceReference)
                                {
                                    icon = (icoObjectVal as AppResourceReference).ToImageSource();
                                }
                                else if (icoObjectVal is ImageSource)
                                {
                                    icon = icoObjectVal as ImageSource;
                                }

                                if (PinTintColor.A > 0)
                                {
                                    icon = Services.Get<IImageService>().TintImage(icon, PinTintColor);
                                }
                            }
                            catch (Exception ex)
                            {
                                Services.Logger.Debug("ICONPROP EX " + ex.Message + " " + ex.StackTrace);

                            }
                        }

                        // Subscribes so that later edits of the item's position, title or icon
                        // redraw the map.
                        if (item is INotifyPropertyChanged)
                        {
                            (item as INotifyPropertyChanged).PropertyChanged += PinV2MapView_PropertyChanged;
                        }
                        var customPin = new CustomPin
                        {
                            Pin = pin,
                            Context = item,
                            Icon = icon,
                            Clicked = () =>
                            {
                                OnPinClicked?.Invoke(this, item);
                            },
							Selected = () =>
							{
								OnPinSelected?.Invoke(this, item);
							}
						};
                        _pins.Add(customPin);
                    }
                    catch (Exception ex)
                    {
                        Services.Logger.Log(LogLevel.Warning, "[MapView] Error creating pin : " + ex.Message + " " + ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Only the four configured names redraw, without recentering. A null PropertyName also
        /// matches when PinIconProperty or PinTitleProperty is unset, because both sides compare as
        /// null.
        /// </summary>
        void PinV2MapView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PinIconProperty || e.PropertyName == PinLatitudeProperty || e.PropertyName == PinLongitudeProperty || e.PropertyName == PinTitleProperty)
            {
                Draw(false);
            }
        }

        /// <summary>
        /// Returns null both when the property is missing and when the lookup throws, for example
        /// for a null name, so an unset PinIconProperty simply means no icon.
        /// </summary>
        PropertyInfo TryGetPropertyInfo(Type type, string name)
        {
            PropertyInfo info = null;
            try
            {
                info = type.GetRuntimeProperty(name);
            }
            catch (Exception) { }
            return info;
        }

        /// <summary>
        /// With clustering off, every pin becomes its own cluster with Count 1 and an empty title.
        /// With it on, the pins are stored under a new cache key, a new ClusterService is built on
        /// them, and visible clusters are computed at once.
        /// </summary>
        void CreateClusters(List<CustomPin> pins)
        {
            if (!EnableClustering)
            {
                Clusters.Clear();
                AddedClusters.Clear();
                ClearMap = true;
                // This is a deferred query: each AddRange enumerates it again, so Clusters and
                // AddedClusters receive separate Cluster objects with different Ids for the same
                // pin.
                var cls = pins.Select(p => new Cluster()
                {
                    Id = Guid.NewGuid(),
                    Count = 1,
                    CustomPin = p,
                    Position = p.Pin.Position,
                    Title = ""
                });
                Clusters.AddRange(cls);
                AddedClusters.AddRange(cls);
                RaiseClustersChanged();
                return;
            }

            _mapClusterCacheKey = "points_" + DateTime.UtcNow.Ticks;

            var pointCollection = GetClusterPointCollection(pins, _mapClusterCacheKey);
            _clusterService = new GoogleMaps.Net.Clustering.Services.ClusterService(pointCollection);
            DrawVisibleClusters(true);
        }

        /// <summary>
        /// Forced calls always recompute; non-forced calls come from VisibleRegion changes and go
        /// through the throttle below.
        /// </summary>
        void DrawVisibleClusters(bool force = true)
        {
            if (!EnableClustering)
                return;

            if (!force)
            {
                // VisibleRegion changes arrive in bursts while panning or zooming, so non-forced
                // redraws less than 200 ms after the last one are put off: one redraw 200 ms later
                // draws the region the burst ended on. Forced calls always go through and reset
                // the timer.
                if (DateTime.UtcNow - _lastClusterRefresh < TimeSpan.FromMilliseconds(200))
                {
                    if (!_clusterRefreshPending)
                    {
                        _clusterRefreshPending = true;
                        Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
                        {
                            _clusterRefreshPending = false;
                            DrawVisibleClusters(true);
                            return false;
                        });
                    }
                    return;
                }
            }
            _lastClusterRefresh = DateTime.UtcNow;
            if (_clusterService != null && VisibleRegion != null)
            {
                // The query box spans the visible region around its center. Example: center (45,
                // 5), 2 by 4 degrees gives northeast (46, 7) and southwest (44, 3). Longitudes are
                // compared as plain numbers, without wrapping at plus or minus 180.
                var markersParams = new GoogleMaps.Net.Clustering.Data.Params.GetMarkersParams()
                {
                    NorthEastLatitude = VisibleRegion.Center.Latitude + VisibleRegion.LatitudeDegrees / 2,
                    NorthEastLongitude = VisibleRegion.Center.Longitude + VisibleRegion.LongitudeDegrees / 2,
                    SouthWestLatitude = VisibleRegion.Center.Latitude - VisibleRegion.LatitudeDegrees / 2,
                    SouthWestLongitude = VisibleRegion.Center.Longitude - VisibleRegion.LongitudeDegrees / 2,
                    ZoomLevel = GetZoomLevel(),
                    PointType = _mapClusterCacheKey
                };

                var rawMarkers = _clusterService.GetClusterMarkers(markersParams);
                var points = rawMarkers.Markers.ToList();

                // filter points outside of the visibleregion
                points = points.Where(p =>
                    markersParams.SouthWestLatitude <= p.Lat && p.Lat <= markersParams.NorthEastLatitude
                    && markersParams.SouthWestLongitude <= p.Long && p.Long <= markersParams.NorthEastLongitude).ToList();

                // Deferred as well, so each enumeration below builds fresh Cluster objects; only
                // the materialized addedClusters list is stored.
                var newClusters = points.Select(p =>
                {
                    var cluster = new Cluster()
                    {
                        Id = Guid.NewGuid(),
                        Title = String.Format(i18n.Translate(ClusterTitleFormat), p.Count),
                        CustomPin = p.Context as CustomPin,
                        Count = p.Count,
                        Position = new Position(p.Lat, p.Long),
                        Items = p.Points?.Select(pt => (pt.Context as CustomPin).Context).ToList(),

                    };

                    cluster.Clicked = () =>
                    {
                        OnClusterClicked?.Invoke(this, cluster);

                        // A single-pin cluster keeps the current zoom and only recenters. Larger
                        // ones fit their bounds times 1.2: latitudes 45.0 to 45.5 give a 0.6
                        // degree span.
                        if (AutoZoomOnClusters)
                        {
                            //zoom map 
                            var latitudeDegrees = p.Count == 1 ? VisibleRegion.LatitudeDegrees : (p.MaxLat - p.MinLat) * 1.2;
                            var longitudeDegrees = p.Count == 1 ? VisibleRegion.LongitudeDegrees : (p.MaxLng - p.MinLng) * 1.2;
                            var clusterSpan = new MapSpan(new Position(p.Lat, p.Long), latitudeDegrees, longitudeDegrees);
                            MoveToRegion(clusterSpan);
                        }

                    };
                    return cluster;
                });


                // This is the same list object as Clusters, so all three results below must be
                // materialized with ToList before Clusters is cleared, or they would be computed
                // against an empty list.
                var oldClusters = Clusters;

                //what clusters are added?
                var addedClusters = newClusters.Where(newCluster => oldClusters.All(oldCluster => CompareClusters(newCluster, oldCluster) == false)).ToList();

                //what clusters are removed?
                var deletedClusters = oldClusters.Where(oldCluster => newClusters.All(newCluster => CompareClusters(newCluster, oldCluster) == false)).ToList();

                //what clusters are the same?
                var clustersStaying = oldClusters.Where(oldCluster => newClusters.Any(newCluster => CompareClusters(newCluster, oldCluster))).ToList();

                AddedClusters.Clear();
                AddedClusters.AddRange(addedClusters);
                DeletedClusters.Clear();
                DeletedClusters.AddRange(deletedClusters);

                // Staying clusters keep their old objects, followed by the newly added ones.
                Clusters.Clear();
                Clusters.AddRange(clustersStaying);
                Clusters.AddRange(addedClusters);

            }
            // Raised even when no service or visible region exists yet, in which case the lists
            // are unchanged.
            RaiseClustersChanged();
        }

        void RaiseClustersChanged()
        {
            OnPropertyChanged("Clusters");
        }

        /// <summary>
        /// Each point keeps its CustomPin as Context so clusters can be mapped back to pins, with X
        /// as longitude and Y as latitude. Points are stored for six hours under the given key.
        /// </summary>
        GoogleMaps.Net.Clustering.Infrastructure.PointCollection GetClusterPointCollection(List<CustomPin> pins, string clusterPointsCacheKey)
        {
            var pointCollection = new GoogleMaps.Net.Clustering.Infrastructure.PointCollection();

            if (pointCollection.Exists(clusterPointsCacheKey))
            {
                return pointCollection;
            }

            var mapPoints = pins.Select(p => new GoogleMaps.Net.Clustering.Data.Geometry.MapPoint()
            {
                X = p.Pin.Position.Longitude,
                Y = p.Pin.Position.Latitude,
                Context = p
            }).ToList();

            var expireDuration = TimeSpan.FromHours(6);
            pointCollection.Set(mapPoints, expireDuration, clusterPointsCacheKey);

            return pointCollection;
        }

        /// <summary>
        /// Zoom grows by one each time the average span halves. Example: 2 and 4 degrees average 3,
        /// 360 / 3 = 120, log2(120) is about 6.9, floored to 6; a 360 degree span gives 0.
        /// </summary>
        int GetZoomLevel()
        {
            var region = VisibleRegion;
            var averageDegrees = (region.LatitudeDegrees + region.LongitudeDegrees) / 2;
            return (int)(Math.Floor(Math.Log((360 / averageDegrees), 2)));
        }

        /// <summary>
        /// Two clusters count as the same when their counts and exact positions match; Ids, titles
        /// and items are ignored.
        /// </summary>
        bool CompareClusters(Cluster c1, Cluster c2)
        {
            if (c1.Count == c2.Count)
            {
                if (c1.Position.Latitude == c2.Position.Latitude)
                {
                    return c1.Position.Longitude == c2.Position.Longitude;
                }
            }
            return false;
        }

        void UpdateBeforeItemsSource()
        {
            if (this.ItemsSource != null && this.ItemsSource is INotifyCollectionChanged)
            {
                (this.ItemsSource as INotifyCollectionChanged).CollectionChanged -= ItemsSource_CollectionChanged;
            }
        }

        /// <summary>
        /// Draws with recentering even when the new ItemsSource is null, which clears all pins.
        /// </summary>
        void UpdateAfterItemsSource()
        {
            if (this.ItemsSource != null && this.ItemsSource is INotifyCollectionChanged)
            {
                (this.ItemsSource as INotifyCollectionChanged).CollectionChanged += ItemsSource_CollectionChanged;
            }
            Draw(true);
        }
    }
}
