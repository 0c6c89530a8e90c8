/*
 * Extends the Forms map with pins that are grouped into clusters for display, and with clickable
 * line strings. Pins are gathered with AddPin. StartClustering then either turns each pin into its
 * own cluster, or loads the pins into a ClusterService and subscribes so that VisibleRegion
 * changes recluster. Each clustering pass compares the new clusters with Clusters and stores the
 * differences in AddedClusters and DeletedClusters. It then raises a "Clusters" property change so
 * listeners can read those lists. ClearPins empties every list and sets ClearMap to ask for a full
 * wipe of the drawn map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Tortezo.Mobile.Services;
using GoogleMaps.Net.Clustering.Data.Geometry;
using GoogleMaps.Net.Clustering.Data.Params;
using GoogleMaps.Net.Clustering.Infrastructure;
using GoogleMaps.Net.Clustering.Services;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    public class CustomMap : Map
    {
        /// <summary>
        /// Raised first when a cluster's Clicked action runs, before any auto zoom.
        /// </summary>
        public event EventHandler<Cluster> ClusterClicked;

        public Color PinsFillColor
        {
            get;
            set;
        }

        public Color PinsStrokeColor
        {
            get;
            set;
        }

        public Color PinsTextColor
        {
            get;
            set;
        }

        public bool DisableClustering
        {
            get;
            set;
        }

        /// <summary>
        /// Set to true by ClearPins and by the unclustered branch of StartClustering; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool ClearMap
        {
            set;
            get;
        }

        public bool AutoZoomOnClusters
        {
            get;
            set;
        }

        /// <summary>
        /// Passed through i18n.Translate and then used as a string.Format pattern, with the cluster
        /// count as argument {0}.
        /// </summary>
        public string ClusterTitleFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Clusters currently on the map; AddedClusters and DeletedClusters hold only the
        /// difference made by the most recent pass.
        /// </summary>
        public List<Cluster> Clusters
        {
            get;
            set;
        }

        public List<Cluster> AddedClusters
        {
            get;
            set;
        }

        public List<Cluster> DeletedClusters
        {
            get;
            set;
        }

        public List<CustomPin> CustomPins
        {
            get;
            set;
        }

        public ObservableRangeCollection<LineString> LineStrings { get; set; }

        public event EventHandler<LineString> LineStringClicked;

        /// <summary>
        /// All lists start empty, so AddPin, ClearPins and the clustering passes never meet a null
        /// list unless a caller replaces one through its setter.
        /// </summary>
        public CustomMap()
        {
            LineStrings = new ObservableRangeCollection<LineString>();

            AddedClusters = new List<Cluster>();
            DeletedClusters = new List<Cluster>();
            Clusters = new List<Cluster>();

            CustomPins = new List<CustomPin>();
        }

        /// <summary>
        /// Forwards a tapped line string to LineStringClicked subscribers; nothing in this class
        /// calls it.
        /// </summary>
        public void InvokeLineStringClicked(LineString ls)
        {
            LineStringClicked?.Invoke(this, ls);
        }

        /// <summary>
        /// Only appends to CustomPins; no cluster is made for the pin until StartClustering runs.
        /// </summary>
        public void AddPin(CustomPin pin)
        {
            CustomPins.Add(pin);
        }

        public void ClearPins()
        {
            CustomPins.Clear();
            Clusters.Clear();
            AddedClusters.Clear();
            DeletedClusters.Clear();

            ClearMap = true;
        }
        
        /// <summary>
        /// Both branches read CustomPins at this moment, so pins added later are not picked up
        /// until this runs again.
        /// </summary>
        public void StartClustering()
        {
            // Unclustered mode: ClearMap asks for a full redraw, and every pin becomes a cluster
            // with Count 1 and an empty title.
            if(DisableClustering)
            {
                Clusters.Clear();
                AddedClusters.Clear();

                ClearMap = true;

                var newClusters = CustomPins.Select(p => new Cluster { Id = Guid.NewGuid(), Count = 1, CustomPin = p, Position = p.Pin.Position, Title = ""});
                Clusters.AddRange(newClusters);
                AddedClusters.AddRange(newClusters);

                Logger.Debug("CLUSTERS D1 : " + Clusters.Count);

                RaiseClustersChanged();
            } else
            {
                // A new tick-based key per call means GetClusterPointCollection normally finds no
                // stored entry and loads the current CustomPins.
                string mapClusterCacheKey = $"points_{DateTime.UtcNow.Ticks}";
                PointCollection pointsCollection = GetClusterPointCollection(mapClusterCacheKey);
                _clusterService = new ClusterService(pointsCollection);
                _mapClusterCacheKey = mapClusterCacheKey;

                // Removing before adding keeps the handler attached once, however often
                // StartClustering runs.
                PropertyChanged -= CustomMap_PropertyChanged;
                PropertyChanged += CustomMap_PropertyChanged;
                // Builds the first set of clusters for the region visible now; later passes come
                // from the handler.
                ClusterMarkers(VisibleRegion);
            }
        }
        ClusterService _clusterService;
        string _mapClusterCacheKey;
        /// <summary>
        /// Each VisibleRegion property change runs a full clustering pass for the new region.
        /// </summary>
        void CustomMap_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "VisibleRegion")
            {
                Logger.Debug("VisibleRegion changed");
                ClusterMarkers(VisibleRegion);
            }
        }

        /// <summary>
        /// Does nothing when clustering is off or before StartClustering has created the
        /// ClusterService; a null region is also ignored.
        /// </summary>
        public void ClusterMarkers(MapSpan region)
        {
            if (DisableClustering)
                return;

            Logger.Debug("ClusterMarkers1");

            if (_clusterService != null && region != null)
            {
                Logger.Debug("ClusterMarkers2");

                // The bounding box is the span's center plus or minus half its size: center (10,
                // 20) with 4 by 6 degrees gives NE (12, 23) and SW (8, 17). PointType selects the
                // point set stored in StartClustering.
                GetMarkersParams parameters = new GetMarkersParams
                {
                    NorthEastLatitude = region.Center.Latitude + (region.LatitudeDegrees / 2),
                    NorthEastLongitude = region.Center.Longitude + (region.LongitudeDegrees / 2),
                    SouthWestLatitude = region.Center.Latitude - (region.LatitudeDegrees / 2),
                    SouthWestLongitude = region.Center.Longitude - (region.LongitudeDegrees / 2),
                    ZoomLevel = GetZoomLevel(region),
                    PointType = _mapClusterCacheKey
                };

                var result = _clusterService.GetClusterMarkers(parameters);
                var mapPoints = result.Markers;

                // Deferred query, so each comparison step below enumerates it afresh and gets its
                // own Cluster objects; the ones stored are those from the justAddedClusters pass.
                var newClusters = mapPoints.Select(p =>
                {
                    var c = new Cluster
                    {
                        Id = Guid.NewGuid(),
                        Title = string.Format(i18n.Translate(ClusterTitleFormat), p.Count),
                        CustomPin = p.Context as CustomPin,
                        Count = p.Count,
                        Position = new Position(p.Lat, p.Long),
                        Items = p.Points?.Select(pt => (pt.Context as CustomPin).Context).ToList()
                    };

                    // Built inside the query so the action captures both this cluster and the
                    // service marker p with its bounds.
                    c.Clicked = () =>
                    {
                        ClusterClicked?.Invoke(this, c);

                        if(AutoZoomOnClusters)
                        {

                            // A single pin keeps the current zoom; a group gets its bounds
                            // enlarged by 20%, so latitudes from 10 to 12 give a 2.4 degree span
                            // centered on the cluster position.
                            double latitudeDegrees = p.Count == 1 ? VisibleRegion.LatitudeDegrees : (p.MaxLat - p.MinLat) * 1.2;
                            double longitudeDegrees = p.Count == 1 ? VisibleRegion.LongitudeDegrees : (p.MaxLng - p.MinLng) * 1.2;
                            MapSpan newMapSpan = new MapSpan(new Position(p.Lat, p.Long), latitudeDegrees, longitudeDegrees);
                            MoveToRegion(newMapSpan);
                        }
                    };

                    return c;
                });


                // oldClusters is the same list object as Clusters, so the three comparisons must
                // be materialized by ToList before Clusters.Clear below empties it.
                var oldClusters = Clusters;

                // Clusters match only by count and exact position (see CompareClusters); a new
                // cluster with no match among the old ones counts as added.
                List<Cluster> justAddedClusters = newClusters.Where(newCluster =>
                {
                    return oldClusters.All(oldCluster =>
                    !CompareClusters(newCluster, oldCluster));
                }).ToList();

                // Old clusters with no match in the new pass are reported for removal.
                List<Cluster> justDeletedClusters = oldClusters.Where(oldCluster =>
                {
                    return newClusters.All(newCluster =>
                    !CompareClusters(newCluster, oldCluster));
                }).ToList();


                // Matched clusters keep their old objects, including the Id and Clicked action
                // made when they were first added.
                List<Cluster> keepedClusters = oldClusters.Where(oldCluster =>
                {
                    return newClusters.Any(newCluster =>
                    CompareClusters(newCluster, oldCluster));
                }).ToList();

                // AddedClusters and DeletedClusters describe only this pass, and Clusters becomes
                // the kept clusters followed by the added ones.
                AddedClusters.Clear();
                AddedClusters.AddRange(justAddedClusters);
                
                DeletedClusters.Clear();
                DeletedClusters.AddRange(justDeletedClusters);

                Clusters.Clear();
                Clusters.AddRange(keepedClusters);
                Clusters.AddRange(justAddedClusters);


                Logger.Debug("CLUSTERS D2 : " + Clusters.Count);

                RaiseClustersChanged();
            }
        }

        /// <summary>
        /// Approximates a zoom level from the mean of the span's two sizes, with the span halving
        /// per level: a 10 degree average gives floor(log2 36) = 5.
        /// </summary>
        private int GetZoomLevel(MapSpan region)
        {
            double totalLength = (region.LatitudeDegrees + region.LongitudeDegrees) / 2;
            return (int)Math.Floor(Math.Log(360 / totalLength, 2));
        }

        /// <summary>
        /// Returns early when an entry under this key already exists; otherwise stores the current
        /// pins for six hours.
        /// </summary>
        private PointCollection GetClusterPointCollection(string clusterPointsCacheKey)
        {
            PointCollection pointCollection = new PointCollection();

            if (pointCollection.Exists(clusterPointsCacheKey))
            {
                return pointCollection;
            }

            // X is longitude and Y is latitude; the pin travels along as Context so ClusterMarkers
            // can recover it.
            List<MapPoint> mapPoints = CustomPins.Select(p => new MapPoint
            {
                X = p.Pin.Position.Longitude,
                Y = p.Pin.Position.Latitude,
                Context = p
            }).ToList();

            TimeSpan pointCollectionLifeTime = TimeSpan.FromHours(6);
            pointCollection.Set(mapPoints, pointCollectionLifeTime, clusterPointsCacheKey);

            return pointCollection;
        }

        /// <summary>
        /// Called at the end of both clustering paths to notify listeners through a "Clusters"
        /// property change.
        /// </summary>
        public void RaiseClustersChanged()
        {
            OnPropertyChanged("Clusters");
        }

        /// <summary>
        /// Requires an equal count and exact double equality of latitude and longitude; Id and
        /// title are ignored.
        /// </summary>
        bool CompareClusters(Cluster c1, Cluster c2)
        {
            if (c1.Count == c2.Count)
            {
                if (c1.Position.Latitude == c2.Position.Latitude)
                {
                    if (c1.Position.Longitude == c2.Position.Longitude)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
