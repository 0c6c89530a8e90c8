// Stand-in for the clustering library's MemCache (only its interfaces are in the repo): one
// process-wide store with expiry, shared by every instance.
using System;
using System.Collections.Generic;

namespace GoogleMaps.Net.Clustering.Infrastructure
{
    public class MemCache : IMemCache
    {
        /// <summary>
        /// Pairs a cached value with the UTC moment after which it counts as absent.
        /// </summary>
        class Entry
        {
            public object Value;
            public DateTime ExpiresUtc;
        }

        /// <summary>
        /// Static, so every MemCache instance reads and writes the same entries. Every public
        /// method locks this dictionary.
        /// </summary>
        static readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();

        /// <summary>
        /// An expired entry is dropped when its key is next looked at.
        /// </summary>
        static Entry Live(string key)
        {
            Entry entry;
            // Must be called while holding the lock on _entries, because it can remove an entry.
            if (!_entries.TryGetValue(key, out entry))
            {
                return null;
            }
            // An entry is expired once its expiry time is no longer in the future. Example: a
            // TimeSpan.Zero timespan makes an entry that is already gone at the next lookup.
            if (entry.ExpiresUtc <= DateTime.UtcNow)
            {
                _entries.Remove(key);
                return null;
            }
            return entry;
        }

        public T Get<T>(string key) where T : class
        {
            lock (_entries)
            {
                // A stored value of another type than T also returns null, the same as a missing
                // key.
                return Live(key)?.Value as T;
            }
        }

        public void Set<T>(string key, T objectToCache, TimeSpan timespan)
        {
            lock (_entries)
            {
                // Overwrites any entry under the key and restarts its expiry. Example: a 5-minute
                // timespan expires 5 minutes from now in UTC.
                _entries[key] = new Entry { Value = objectToCache, ExpiresUtc = DateTime.UtcNow + timespan };
            }
        }

        public bool Add<T>(string key, T objectToCache, TimeSpan timespan)
        {
            lock (_entries)
            {
                // Refuses only a live entry. An expired one is replaced, and the call returns
                // true.
                if (Live(key) != null)
                {
                    return false;
                }
                _entries[key] = new Entry { Value = objectToCache, ExpiresUtc = DateTime.UtcNow + timespan };
                return true;
            }
        }

        public object Remove(string key)
        {
            lock (_entries)
            {
                // Returns null when the key is absent or expired. In both cases nothing remains
                // under the key afterwards.
                var entry = Live(key);
                _entries.Remove(key);
                return entry?.Value;
            }
        }

        public bool Exists(string key)
        {
            lock (_entries)
            {
                return Live(key) != null;
            }
        }
    }
}
