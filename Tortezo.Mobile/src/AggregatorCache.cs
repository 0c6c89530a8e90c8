/*
 * Fetches item lists and single items from an aggregator web API and keeps each answer on disk
 * under Files.AggregatorCacheDirectory. Each answer is a JSON body file with a matching ".date"
 * file that holds the UTC download time. The public Get methods choose the source: a cache younger
 * than CacheExpiration is read from file, otherwise the network loader runs, rewrites both files
 * and returns the parsed result. When a download fails, the loader falls back to any cached file,
 * however old, and rethrows only when none exists. All readers and writers take their file names
 * from the same four path methods, and the members are virtual so subclasses can change URLs,
 * paths or loading.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Runtime.Serialization;



using Tortezo.Mobile;


namespace Tortezo.Mobile
{
    public class AggregatorCache
    {
        /// <summary>
        /// Maximum cache age, compared in minutes against the time in the ".date" file. With the
        /// default of 60, a list fetched at 10:00 is served from file until 10:59 and downloaded
        /// again from 11:00 on, because 60 &lt; 60 is false. At zero, every call that finds a cache
        /// still goes to the network, unless the stored time lies in the future.
        /// </summary>
        public TimeSpan CacheExpiration = TimeSpan.FromMinutes(60);

        /// <summary>
        /// Scheme of the aggregator requests.
        /// </summary>
        public static string Scheme = "https";

        /// <summary>
        /// Retourne la liste des items issus du web service de l'aggregator (retrieve)
        /// Si le cache est disponible, il est mis à jour de manière asynchrone
        /// </summary>
        public virtual async Task<List<Dictionary<string, object>>> GetDataSourceItemsAsync(string aggregatorHostName, string dataSourceId, bool forceRefresh)
        {
            List<Dictionary<string, object>> itemsDictionary = null;

            string cacheFilePath = GetDataSourceCacheFilePath(dataSourceId);
            string lastDownloadFilePath = GetDataSourceLastDownloadFilePath(dataSourceId);
            // forceRefresh skips this check, but the network loader can still return cached items
            // if the download fails.
            if (HasCachedItems(dataSourceId) && !forceRefresh)
            {
                // The network loader writes the timestamp in UTC right after the body file, which
                // is why its age is measured from DateTime.UtcNow.
                DateTime lastDownloadDate = JsonConvert.DeserializeObject<DateTime>(Services.FileIOSync.ReadAllText(lastDownloadFilePath));
                if ((DateTime.UtcNow - lastDownloadDate).TotalMinutes < CacheExpiration.TotalMinutes)
                {
                    itemsDictionary = LoadItemsFromCache(aggregatorHostName, dataSourceId);
                }
                else
                {
                    // A stale cache is not returned here; it is used again only if this download
                    // fails.
                    itemsDictionary = await LoadItemsFromNetworkAsync(aggregatorHostName, dataSourceId);
                }
            }
            else
            {
                // If the download fails and no cache file exists, the loader's exception reaches
                // the caller through the rethrow below.
                try
                {                    
                    // On est obligé d'attendre du coup
                    itemsDictionary = await LoadItemsFromNetworkAsync(aggregatorHostName, dataSourceId);
                }
                catch (Exception)
                {
                    
                    throw;
                }
            }

            return itemsDictionary;
        }

        /// <summary>
        /// Retourne un item issu du web service de l'aggregator (show)
        /// </summary>
        public virtual async Task<Dictionary<string, object>> GetItemAsync(string aggregatorHostName, string dataSourceId, string itemId, bool forceRefresh)
        {
            Dictionary<string, object> itemDictionary = null;

            string cacheFilePath = GetDataSourceItemCacheFilePath(dataSourceId, itemId);
            string lastDownloadFilePath = GetDataSourceItemLastDownloadFilePath(dataSourceId, itemId);
            // Same cache-or-network decision as the list method, but keyed by both ids, so each
            // item has its own body and date files, separate from its data source's list cache.
            if (HasCachedItem(dataSourceId, itemId) && !forceRefresh)
            {
                DateTime lastDownloadDate = JsonConvert.DeserializeObject<DateTime>(Services.FileIOSync.ReadAllText(lastDownloadFilePath));
                if ((DateTime.UtcNow - lastDownloadDate).TotalMinutes < CacheExpiration.TotalMinutes)
                {
                    itemDictionary = LoadItemFromCache(aggregatorHostName, dataSourceId, itemId);
                }
                else
                {
                    itemDictionary = await LoadItemFromNetworkAsync(aggregatorHostName, dataSourceId, itemId);
                }
            }
            else
            {
                itemDictionary = await LoadItemFromNetworkAsync(aggregatorHostName, dataSourceId, itemId);
            }
             
            return itemDictionary;
        }
         
        /// <summary>
        /// Here "cached" means only that the ".items" body file exists; its age is not checked, so
        /// stale files count too, which is what lets the network loaders fall back on them.
        /// </summary>
        public virtual bool HasCachedItems(string dataSourceId)
        {
            string cacheFilePath = GetDataSourceCacheFilePath(dataSourceId);
            string lastDownloadFilePath = GetDataSourceLastDownloadFilePath(dataSourceId);
            return Services.FileIOSync.FileExists(cacheFilePath);
        }

        public virtual bool HasCachedItem(string dataSourceId, string itemId)
        {
            string cacheFilePath = GetDataSourceItemCacheFilePath(dataSourceId, itemId);
            return Services.FileIOSync.FileExists(cacheFilePath);
        }

        //Specific Cache part


        public enum FlashType
        {
            QRCode,
            NFC,
            BLE
        }

        public virtual async Task<Dictionary<string, object>> GetItemAsync(string aggregatorHostName, string flashId, FlashType type, bool forceRefresh)
        {
            throw (new Exception("Completer X-tortezo-appid"));
        }

        /// <summary>
        /// Retourn une liste d'items issus du réseau
        /// </summary>
        protected virtual async Task<List<Dictionary<string, object>>> LoadItemsFromNetworkAsync(string aggregatorHostName, string dataSourceId)
        {
            string cacheFilePath = GetDataSourceCacheFilePath(dataSourceId);
            string lastDownloadFilePath = GetDataSourceLastDownloadFilePath(dataSourceId);

            try
            {
                // A new HttpClient is used for each call and disposed when the request finishes,
                // so the headers added below apply to this request only.
                using (var client = new HttpClient())
                {
                    string requestUrl = GetRequestUrl(aggregatorHostName, dataSourceId);

                    // Each aggregator request identifies the application by
                    // TortezoSettings.ApplicationId and asks for French content; the item loader
                    // sends the same two headers.
                    client.DefaultRequestHeaders.Add("X-tortezo-appid", TortezoSettings.ApplicationId.ToString());
                    client.DefaultRequestHeaders.Add("Accept-Language", "fr");

                    HttpResponseMessage response = await client.GetAsync(requestUrl);

                    // A non-success status throws here and lands in the catch, so HTTP errors get
                    // the same cache fallback as network failures.
                    response.EnsureSuccessStatusCode();

                    string jsonResult = await response.Content.ReadAsStringAsync();
                    // Parsed before the cache is replaced, so a body that does not parse leaves
                    // the cache for the fallback below.
                    var items = JsonConvert.DeserializeObject<V3Items>(jsonResult).Items;

                    // Save data to cache
                    if (Services.FileIOSync.FileExists(cacheFilePath))
                    {
                        Services.FileIOSync.DeleteFile(cacheFilePath);
                    }

                    // The raw body, filters included, is stored as received, so LoadItemsFromCache
                    // can parse it with the same V3Items shape.
                    Services.FileIOSync.WriteAllText(cacheFilePath, jsonResult);
                    // The date is written only after the body, so the timestamp never marks a
                    // download whose body was not saved.
                    Services.FileIOSync.WriteAllText(lastDownloadFilePath, JsonConvert.SerializeObject(DateTime.UtcNow));

                    return items;
                }
            }
            catch (Exception ex)
            {
                Services.Logger.Log(LogLevel.Warning, "An error occured while downloading items " + dataSourceId + " " + ex.Message);

                // Can't download, fall back to cache
                if (HasCachedItems(dataSourceId))
                {
                    return LoadItemsFromCache(aggregatorHostName, dataSourceId);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Builds the list URL from the shared Scheme. The single-item URL in
        /// LoadItemFromNetworkAsync is formatted inline, so overriding this method changes list
        /// requests only.
        /// </summary>
        protected virtual string GetRequestUrl(string aggregatorHostName, string dataSourceId)
        {
            return string.Format("{0}://{1}/api/v1/services/{2}/items", Scheme, aggregatorHostName, dataSourceId);
        }

        /// <summary>
        /// Retourne une liste d'items issus du cache
        /// </summary>
        protected virtual List<Dictionary<string, object>> LoadItemsFromCache(string aggregatorHostName, string dataSourceId)
        {
            string cacheFilePath = GetDataSourceCacheFilePath(dataSourceId);
            string lastDownloadFilePath = GetDataSourceLastDownloadFilePath(dataSourceId);

            string jsonResult = Services.FileIOSync.ReadAllText(cacheFilePath);

            // Parses the whole stored response and keeps only the items. Nested JSON objects and
            // arrays inside each dictionary come back as Json.NET token objects, not as
            // dictionaries or lists.
            var json = JsonConvert.DeserializeObject<V3Items>(jsonResult);

            return json.Items;
        }

        /// <summary>
        /// Retourne un item issu du réseau
        /// </summary>
        protected virtual async Task<Dictionary<string, object>> LoadItemFromNetworkAsync(string aggregatorHostName, string dataSourceId, string itemId)
        {
            string cacheFilePath = GetDataSourceItemCacheFilePath(dataSourceId, itemId);
            string lastDownloadFilePath = GetDataSourceItemLastDownloadFilePath(dataSourceId, itemId);

            try
            {
                using (var client = new HttpClient())
                {
                    // The item URL is the list URL followed by "/" and the item id, with the same
                    // Scheme.
                    string requestUrl = string.Format("{0}://{1}/api/v1/services/{2}/items/{3}", Scheme, aggregatorHostName, dataSourceId, itemId);

                    client.DefaultRequestHeaders.Add("X-tortezo-appid", TortezoSettings.ApplicationId.ToString());
                    client.DefaultRequestHeaders.Add("Accept-Language", "fr");

                    HttpResponseMessage response = await client.GetAsync(requestUrl);

                    response.EnsureSuccessStatusCode();

                    string jsonResult = await response.Content.ReadAsStringAsync();

                    // The response wraps the item under "item"; only the inner dictionary is
                    // cached, so LoadItemFromCache reads it back as a plain dictionary. It is
                    // parsed before the cached item is deleted.
                    var item = JsonConvert.DeserializeObject<V3Item>(jsonResult);
                    if (Services.FileIOSync.FileExists(cacheFilePath))
                    {
                        Services.FileIOSync.DeleteFile(cacheFilePath);
                    }

                    string cleanJson = JsonConvert.SerializeObject(item.Item);
                    Services.FileIOSync.WriteAllText(cacheFilePath, cleanJson);
                    Services.FileIOSync.WriteAllText(lastDownloadFilePath, JsonConvert.SerializeObject(DateTime.UtcNow));

                    return item.Item;

                }
            }
            catch (Exception ex)
            {
                Services.Logger.Log(LogLevel.Warning, "An error occured while downloading item " + dataSourceId + " " + itemId + " " + ex.Message);

                // Can't download, fall back to cache
                if (HasCachedItem(dataSourceId, itemId))
                {
                    return LoadItemFromCache(aggregatorHostName, dataSourceId, itemId);
                }
                else
                {
                    throw ex;
                }
            }
        }

        protected virtual Dictionary<string, object> LoadItemFromCache(string aggregatorHostName, string dataSourceId, string itemId)
        {
            string cacheFilePath = GetDataSourceItemCacheFilePath(dataSourceId, itemId);
            string lastDownloadFilePath = GetDataSourceItemLastDownloadFilePath(dataSourceId, itemId);

            string jsonDictionary = Services.FileIOSync.ReadAllText(cacheFilePath);
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonDictionary);
        }

        public virtual string GetDataSourceCacheFilePath(string dataSourceId)
        {
            // The list cache file is named after the data source id: id "news" gives "news.items",
            // and the ".date" file below shares the same stem.
            return Path.Combine(Files.AggregatorCacheDirectory, dataSourceId + ".items");
        }

        protected virtual string GetDataSourceLastDownloadFilePath(string dataSourceId)
        {
            return Path.Combine(Files.AggregatorCacheDirectory, dataSourceId + ".date");
        }

        protected virtual string GetDataSourceItemCacheFilePath(string dataSourceId, string itemId)
        {
            // Item files join the two ids with a hyphen: "news" and "42" give "news-42.items" in
            // the same directory as the list files.
            return Path.Combine(Files.AggregatorCacheDirectory, dataSourceId + '-' + itemId + ".items");
        }

        protected virtual string GetDataSourceItemLastDownloadFilePath(string dataSourceId, string itemId)
        {
            return Path.Combine(Files.AggregatorCacheDirectory, dataSourceId + '-' + itemId + ".date");
        }
    }

    [DataContract]
    public class V3Items
    {
        /// <summary>
        /// Json.NET honours the DataMember names, mapping the lowercase JSON keys onto these
        /// properties; each item stays a loose key/value dictionary.
        /// </summary>
        [DataMember(Name = "items")]
        public List<Dictionary<string, object>> Items { get; set; }

        [DataMember(Name = "filters")]
        public List<V3Filter> Filters { get; set; }
    }

    [DataContract]
    public class V3Item
    {
        [DataMember(Name = "item")]
        public Dictionary<string, object> Item { get; set; }
    }

    /// <summary>
    /// Reads the same "items" and "filters" keys as V3Items, but types each item down to its id and
    /// filter attributes instead of a full dictionary.
    /// </summary>
    [DataContract]
    public class V3ItemsForFilter
    {
        [DataMember(Name = "items")]
        public List<V3ItemForFilter> Items { get; set; }

        [DataMember(Name = "filters")]
        public List<V3Filter> Filters { get; set; }

        public V3ItemsForFilter()
        {
        }
    }

    [DataContract]
    public class V3ItemForFilter
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Per-item filter data: each entry holds a filter id and a list of value strings.
        /// </summary>
        [DataMember(Name = "filter_attributes")]
        public List<V3FilterAttribute> FilterAttributes { get; set; }
    }

    [DataContract]
    public class V3FilterAttribute
    {
        [DataMember(Name = "filter_id")]
        public string FilterId { get; set; }

        [DataMember(Name = "values")]
        public List<string> Values { get; set; }        
    }

    [DataContract]
    public class V3Filter
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "options")]
        public List<string> Options { get; set; }

        [DataMember(Name = "hint")]
        public string Hint { get; set; }

        [DataMember(Name = "select_all_text")]
        public string SelectAllText { get; set; }
    }
}
