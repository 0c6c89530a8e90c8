/*
 * Renders a CustomMap on Google Maps as cluster markers, an optional tile overlay and clickable
 * polylines. When the native map is ready, OnMapReady hooks the click events and asks the forms
 * map to cluster its pins for the visible region. It then draws the clusters and line strings. Two
 * dictionaries link marker ids to clusters and cluster ids to markers, so clicks can find their
 * cluster and partial redraws can remove the markers of deleted clusters. DrawClusters redraws
 * everything on the first draw or when ClearMap is set; otherwise it removes DeletedClusters and
 * adds AddedClusters. Polylines are rebuilt in full on every line-string change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Platform.Android;
using Tortezo.Mobile;
using Tortezo.Mobile.Droid;

[assembly: ExportRenderer(typeof(CustomMap), typeof(CustomMapRenderer))]
namespace Tortezo.Mobile.Droid
{
    public class CustomMapRenderer : MapRenderer
    {
        bool _isSetup;

        /// <summary>
        /// Stays true until the first DrawClusters call, which forces that call down the
        /// full-redraw path.
        /// </summary>
        bool _isFirstDraw = true;
        /// <summary>
        /// Lets marker click and info-window handlers find the cluster behind a native marker id.
        /// </summary>
        private Dictionary<string, Cluster> _clustersForMarkerId = new Dictionary<string, Cluster>();
        /// <summary>
        /// Keyed by GetClusterId, so a deleted forms cluster can be traced back to the native
        /// marker to remove.
        /// </summary>
        private Dictionary<string, Android.Gms.Maps.Model.Marker> _markerForClusterId = new Dictionary<string, Android.Gms.Maps.Model.Marker>();

        /// <summary>
        /// Holds the polylines currently on the map, so the next DrawLineStrings can remove them
        /// before drawing again.
        /// </summary>
        private List<Android.Gms.Maps.Model.Polyline> _polylines = new List<Android.Gms.Maps.Model.Polyline>();
        /// <summary>
        /// Maps a native polyline id to the LineString it was drawn from, for PolylineClick.
        /// </summary>
        private Dictionary<string, LineString> _linestringsMapping = new Dictionary<string, LineString>();

        public CustomMapRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);

            // Detaches the handlers that OnMapReady attached to the native map.
            if (e.OldElement != null)
            {
                NativeMap.InfoWindowClick -= _map_InfoWindowClick;
                NativeMap.MarkerClick -= _map_MarkerClick;
                NativeMap.PolylineClick -= NativeMap_PolylineClick;
            }
        }

        protected override void OnMapReady(GoogleMap map)
        {
            base.OnMapReady(map);

            NativeMap.InfoWindowClick += _map_InfoWindowClick;
            NativeMap.MarkerClick += _map_MarkerClick;
            NativeMap.PolylineClick += NativeMap_PolylineClick;

            ((CustomMap)Element).LineStrings.CollectionChanged += LineStrings_CollectionChanged;

            // The span is centred on the camera target and sized by the visible bounds in degrees.
            // For example, a south-west latitude of 48.0 and a north-east latitude of 49.0 give a
            // vertical distance of 1.0.
            var googleMapBounds = map.Projection.VisibleRegion.LatLngBounds;
            var position = new Position(map.CameraPosition.Target.Latitude, map.CameraPosition.Target.Longitude);
            var verticalDistance = Math.Abs(googleMapBounds.Southwest.Latitude - googleMapBounds.Northeast.Latitude);
            var horizontalDistance = Math.Abs(googleMapBounds.Southwest.Longitude - googleMapBounds.Northeast.Longitude);
            var zoomBounds = new MapSpan(position, verticalDistance, horizontalDistance);

            ((CustomMap)Element).ClusterMarkers(zoomBounds);

            // Clustering runs first, so DrawClusters sees the Clusters list that ClusterMarkers
            // produced for this span.
            DrawClusters();
            DrawLineStrings();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only a Clusters change triggers a redraw, and only once the native map exists;
            // before that, OnMapReady does the first draw.
            if (e.PropertyName.Equals("Clusters") && NativeMap != null)
            {
                DrawClusters();
            }
        }

        private void NativeMap_PolylineClick(object sender, GoogleMap.PolylineClickEventArgs e)
        {
            try
            {
                // The dictionary indexer throws for a polyline id that was never recorded; the
                // catch logs it, so the click is ignored.
                var linestring = _linestringsMapping[e.Polyline.Id];
                ((CustomMap)Element).InvokeLineStringClicked(linestring);
            }
            catch (Exception ex)
            {
                Services.Logger.Log(ex);
            }
        }

        private void LineStrings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            DrawLineStrings();
        }
        /// <summary>
        /// Can be reached from a collection-change event as well as from the drawing methods, so
        /// the work is posted to the main thread, where the native map is touched.
        /// </summary>
        private void DrawLineStrings()
        {
            if (NativeMap != null)
            {
                
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Old polylines and their id mappings are dropped first, so
                    // _linestringsMapping only ever holds polylines that are currently drawn.
                    foreach (var polyline in _polylines)
                    {
                        polyline.Remove();
                        _linestringsMapping.Remove(polyline.Id);
                    }
                    _polylines.Clear();

                    foreach (var linestring in ((CustomMap)Element).LineStrings)
                    {
                        var polylineOptions = new PolylineOptions();
                        linestring.Coordinates.ForEach(coors =>
                        {
                            polylineOptions.Add(new LatLng(coors.Latitude, coors.Longitude));
                        });
                        polylineOptions.InvokeColor(linestring.Color.ToAndroid());

                        // Width is given in dp and converted to pixels. For example, a width of 4
                        // at a display density of 2.0 gives 8 pixels.
                        var lineStringThickness = TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)linestring.Width, Context.Resources.DisplayMetrics);
                        polylineOptions.InvokeWidth(lineStringThickness);
                        polylineOptions.Clickable(linestring.Clickable);
                        var resultPolyline = NativeMap.AddPolyline(polylineOptions);
                        _polylines.Add(resultPolyline);
                        _linestringsMapping.Add(resultPolyline.Id, linestring);
                    }
                });

                

            }
        }

        void AddClustersToMap(List<Cluster> clusters)
        {
            Services.Logger.Debug("CLUSTERS3 : " + clusters.Count);

            var formsMap = (CustomMap)Element;

            foreach (var cluster in clusters)
            {
                MarkerOptions markerOption = new MarkerOptions();
                markerOption.SetPosition(new LatLng(cluster.Position.Latitude, cluster.Position.Longitude));

                // A cluster that wraps a single custom pin takes that pin's label as its title;
                // any other cluster uses its own Title.
                if(cluster.CustomPin != null)
                {
                    markerOption.SetTitle(cluster.CustomPin.Pin.Label);
                }
                else
                {
                    markerOption.SetTitle(cluster.Title);
                }

                

                if (cluster.CustomPin != null && cluster.CustomPin.Icon != null)
                {
                    // A bottom-centre anchor puts the tip of the pin image on the position. The
                    // numbered cluster icons below are centred instead.
                    markerOption.Anchor(0.5f, 1);

                    var bitmap = ImageService.ImageSourceToBitmap(cluster.CustomPin.Icon);
                    // The icon is scaled to 44 dp wide and keeps its aspect ratio. At a density of
                    // 3.0 that is 132 px, and a 100x150 bitmap (ratio 1.5) becomes 132x198.
                    var size = TypedValue.ApplyDimension(ComplexUnitType.Dip, 44, Context.Resources.DisplayMetrics);
                    var ratio = (double)bitmap.Height / (double)bitmap.Width;
                    var height = ratio * size;
                    bitmap = Bitmap.CreateScaledBitmap(bitmap, (int)size, (int)height, false);
                    markerOption.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));

                }
                else
                {
                    markerOption.Anchor(0.5f, 0.5f);
                    var bitmap = new NumberedPinDrawable(cluster.Count, formsMap.PinsFillColor, formsMap.PinsStrokeColor, formsMap.PinsTextColor).ToBitmap();
                    markerOption.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));
                }

                var marker = NativeMap.AddMarker(markerOption);



                // Stale entries are removed before the Add calls below, because Dictionary.Add
                // throws on a key that already exists.
                if (_clustersForMarkerId.ContainsKey(marker.Id))
                {
                    _clustersForMarkerId.Remove(marker.Id);
                }

                if (_markerForClusterId.ContainsKey(GetClusterId(cluster)))
                {
                    _markerForClusterId.Remove(GetClusterId(cluster));
                }

                _clustersForMarkerId.Add(marker.Id, cluster);
                _markerForClusterId.Add(GetClusterId(cluster), marker);
            }
        }

        void DrawClusters()
        {
            var formsMap = (CustomMap)Element;

            // Full redraw: both maps are emptied and every cluster is added again.
            if (_isFirstDraw || formsMap.ClearMap)
            {
                _markerForClusterId.Clear();
                _clustersForMarkerId.Clear();
                // Clearing the native map also removes its tile overlays and polylines, which is
                // why the overlay and the line strings are added again below.
                NativeMap.Clear();

                Services.Logger.Debug("CLUSTERS1 : " + formsMap.Clusters.Count);
                AddClustersToMap(formsMap.Clusters);
                _isFirstDraw = false;
                formsMap.ClearMap = false;

                var options = Services.Get<IMapTileProviderService>().GetTileOverlayOptions();

                // A null options value means no custom tile overlay is drawn.
                if(options != null)
                {
                    NativeMap.AddTileOverlay(options);
                }

                DrawLineStrings();
            }
            else
            {
                // Each deleted cluster must already have a marker from an earlier draw; otherwise
                // the indexer throws.
                foreach (var cluster in formsMap.DeletedClusters)
                {
                    var marker = _markerForClusterId[GetClusterId(cluster)];
                    _markerForClusterId.Remove(GetClusterId(cluster));
                    _clustersForMarkerId.Remove(marker.Id);
                    marker.Remove();
                }

                Services.Logger.Debug("CLUSTERS2 : " + formsMap.Clusters.Count);
                AddClustersToMap(formsMap.AddedClusters);
            }
        }

        void _map_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            // With auto-zoom on, only a single-pin cluster opens its info window, but every
            // cluster's Clicked callback runs. With auto-zoom off, every tap just opens the info
            // window.
            if (((CustomMap)Element).AutoZoomOnClusters == true)
            {
                var cluster = GetCluster(e.Marker.Id);
                if (cluster.Count == 1)
                {
                    e.Marker.ShowInfoWindow();
                }
                cluster.Clicked?.Invoke();
            }

            else
            {
                e.Marker.ShowInfoWindow();
            }

        }

        void _map_InfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e)
        {
            // A single-pin cluster routes to its pin's Clicked; any other cluster routes to its
            // own Clicked, if set.
            var cluster = GetCluster(e.Marker.Id);
            if (cluster.Count == 1)
            {
                cluster.CustomPin.Clicked.Invoke();
            }
            else
            {
                cluster.Clicked?.Invoke();
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a marker id that AddClustersToMap did not record.
        /// </summary>
        private Cluster GetCluster(string markerId)
        {
            return _clustersForMarkerId[markerId];
        }

        /// <summary>
        /// The string form of the cluster Id is the key for _markerForClusterId.
        /// </summary>
        private string GetClusterId(Cluster cluster)
        {
            

            return cluster.Id.ToString();
        }
    }
}
