using System;

namespace GoogleMaps.Net.Clustering.Infrastructure
{
    /// <summary>
    /// Represents contact to Memory Cache service
    /// </summary>
    public interface IMemCache
    {
        /// <summary>
        /// Gets an object, stored in Cache
        /// Look <see cref="IPointCollection"/>
        /// </summary>
        /// <typeparam name="T">Type of serialized object</typeparam>
        /// <param name="key">Cache key</param>
        /// <returns>If there is no object in cache, returns null. Else, return an object, serialized into <typeparamref name="T"/></returns>
        T Get<T>(string key) where T : class;

        /// <summary>
        /// Sets an object to a Cache.
        /// Look <see cref="IPointCollection"/>
        /// </summary>
        /// <typeparam name="T">Type of object to sets into Cache</typeparam>
        /// <param name="key">Cache key</param>
        /// <param name="objectToCache">Object to set into Cache</param>
        /// <param name="timespan">Cache live time</param>
        void Set<T>(string key, T objectToCache, TimeSpan timespan);

        /// <summary>
        /// Adds an object to a Cache.
        /// Look <see cref="IPointCollection"/>
        /// </summary>
        /// <typeparam name="T">Type of object to add to Cache</typeparam>
        /// <param name="key">Cache key</param>
        /// <param name="objectToCache">Object to set into Cache</param>
        /// <param name="timespan">Cache live time</param>
        bool Add<T>(string key, T objectToCache, TimeSpan timespan);

        /// <summary>
        /// Remove an object from cache by key
        /// </summary>
        /// <param name="key">Cache key</param>
        /// <returns>Removed object</returns>
        object Remove(string key);

        /// <summary>
        /// Checks, is there any objects in cache by key
        /// </summary>
        /// <param name="key">Cache key</param>
        /// <returns>True, if Cache exists, else false</returns>
        bool Exists(string key);
    }
}
