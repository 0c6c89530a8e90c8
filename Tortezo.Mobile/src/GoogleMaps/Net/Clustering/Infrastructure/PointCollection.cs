// Stand-in for the clustering library's PointCollection (only its interfaces are in the repo):
// point lists kept in the process-wide MemCache by point type, so every instance sees them.
using System;
using System.Collections.Generic;
using GoogleMaps.Net.Clustering.Data.Geometry;

namespace GoogleMaps.Net.Clustering.Infrastructure
{
    public class PointCollection : IPointCollection
    {
        readonly IMemCache _memCache = new MemCache();

        static string Key(string pointType)
        {
            return "GoogleMaps.Net.Clustering.points:" + (pointType ?? "");
        }

        public IList<MapPoint> Get(string pointType = null)
        {
            return _memCache.Get<IList<MapPoint>>(Key(pointType)) ?? new List<MapPoint>();
        }

        public void Set(IList<MapPoint> points, TimeSpan timespan, string pointType = null)
        {
            _memCache.Set(Key(pointType), points, timespan);
        }

        public bool Add(IList<MapPoint> points, TimeSpan timespan, string pointType = null)
        {
            return _memCache.Add(Key(pointType), points, timespan);
        }

        public object Remove(string pointType = null)
        {
            return _memCache.Remove(Key(pointType));
        }

        public bool Exists(string pointType = null)
        {
            return _memCache.Exists(Key(pointType));
        }
    }
}
