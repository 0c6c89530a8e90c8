using GoogleMaps.Net.Clustering.Data.Geometry;
using System;
using System.Collections.Generic;

namespace GoogleMaps.Net.Clustering.Infrastructure
{
    /// <summary>
    /// Represents contact to Point Collection service
    /// </summary>
    public interface IPointCollection
    {
        /// <summary>
        /// Gets a list of points from Cache, by pointType
        /// </summary>
        /// <param name="pointType">Type - is a some string identificator, for example: "interviews", "universities", etc</param>
        /// <returns>If not exists, returns an Empty List, otherwise returns List of Points from Cache</returns>
        IList<MapPoint> Get(string pointType = null);

        /// <summary>
        /// Sets a List of points to Cache, by pointType
        /// </summary>
        void Set(IList<MapPoint> points, TimeSpan timespan, string pointType = null);

        /// <summary>
        /// Adds a List of point to a Cache by pointType, if there is no points with this Type
        /// </summary>
        /// <param name="points">List of points to add to Cache</param>
        /// <param name="timespan">Cache life time</param>
        /// <param name="pointType">Point type: is a string identificator, for example "interviews", "universities", etc</param>
        /// <returns>True, if points with this pointType not exists and we added points to Cache, false otherwise</returns>
        bool Add(IList<MapPoint> points, TimeSpan timespan, string pointType = null);

        /// <summary>
        /// Removes all points from a Cache, by pointType
        /// </summary>
        object Remove(string pointType = null);

        /// <summary>
        /// Checks, is Points with this Point Type exists
        /// </summary>
        bool Exists(string pointType = null);
    }
}
