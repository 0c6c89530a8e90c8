/*
 * Routes in-app URIs. UriHandler keeps a list of handlers per scheme and registers the tortezo
 * handler in its static constructor. It tries handlers in registration order until one returns
 * true, and otherwise opens the URI with the OS. TortezoUriHandler dispatches on prefix to
 * coordinate routing, sharing, cache clearing, return to root, and service or item pages. Item and
 * service page targets come from the GetItemDetailPageId and GetServiceDetailPageParameters
 * delegates, which must be assigned first.
 */
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public static class TortezoUriHandler
    {
        /// <summary>
        /// Matching is by prefix, so paths and query strings may follow. An unrecognised tortezo
        /// URI returns false, and UriHandler then opens it externally.
        /// </summary>
        public static async Task<bool> HandleTortezoUriAsync(string uri, object context)
        {
            bool handled = false;

            if (uri.StartsWith("tortezo://route_to"))
            {
                RouteTo(uri, context);
                handled = true;
            }
            else if(uri.StartsWith("tortezo://share"))
            {
                Share(uri, context);
                handled = true;
            }
            else if(uri.StartsWith("tortezo://empty_cache"))
            {
                EmptyCache();
                handled = true;
            }
            else if (uri.StartsWith("tortezo://go_to_home"))
            {
                await TortezoMobile.MainPage.PopToRootAsync();
                handled = true;
            }
            else if(uri.StartsWith("tortezo://services"))
            {
                if (uri.Contains("/items/"))
                    await RouteToItemAsync(uri, context);
                else
                    await RouteToServiceAsync(uri, context);
                handled = true;
            }

            return handled;
        }

        public static void Share(string uriStr, object context)
        {
            string subject = null;
            string content = null;

            // A shareable context takes priority over the query. Query values are null when
            // absent.
            if (context is IShareable)
            {
                IShareable shareableContext = context as IShareable;
                subject = shareableContext.GetSubject();
                content = shareableContext.GetContent();
            } else
            {
                var uri = new Uri(uriStr);
                subject = uri.GetParameter<string>("subject", null);
                content = uri.GetParameter<string>("content", null);
            }

            Services.Share.ShareContent(subject, content);
        }

        public static void EmptyCache()
        {
            // The whole base directory is deleted, including the extracted app and cached files,
            // so the restart downloads everything again.
            Services.FileIOSync.DeleteDirectory(Files.BaseDirectory, true);
            TortezoMobile.RestartApp();
        }

        public static void RouteTo(string uriStr, object context)
        {
            var uri = new Uri(uriStr);
            // -3000 is a sentinel for "missing", outside the valid ±180 degree range, so it cannot
            // match a real coordinate.
            var latitude = uri.GetParameter("latitude", -3000.0);
            var longitude = uri.GetParameter("longitude", -3000.0);

            // try to get latitude and longitude from context
            if(latitude == -3000.0 || longitude == -3000.0)
            {
                // Values are unboxed straight to double, so the dictionary must hold boxed
                // doubles; a boxed int throws InvalidCastException.
                if(context is Dictionary<string, object>)
                {
                    var dic = context as Dictionary<string, object>;

                    if (dic.ContainsKey("latitude"))
                        latitude = (double)dic["latitude"];
                    
                    if(dic.ContainsKey("longitude"))
                        longitude = (double)dic["longitude"];
                }
            }

            // If either coordinate is still the sentinel, nothing happens.
            if (latitude != -3000.0 && longitude != -3000.0)
                RouteToLatLng(latitude, longitude);
        }

        public static void RouteToLatLng(double lat, double lng)
        {
            // ToString follows the current culture, so a comma decimal separator is swapped for a
            // dot, e.g. "48,85" becomes "48.85".
            var latStr = lat.ToString().Replace(",", ".");
            var lngStr = lng.ToString().Replace(",", ".");
            Uri uri = null;

            // Android gets a geo query for the point; iOS gets an Apple Maps directions URL with
            // the point as destination.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    uri = new Uri("geo:0,0?q=" + latStr + "," + lngStr);
                    break;
                case Device.iOS:
                    uri = new Uri("http://maps.apple.com/?daddr=" + latStr + "," + lngStr);
                    break;
            }

            Device.OpenUri(uri);
        }

        public static async Task RouteToItemAsync(string uriStr, object context)
        {
            try
            {
                var uri = new Uri(uriStr);
                // The query string is left out, so it does not end up in the last id.
                var splitedUri = uriStr.Split('?')[0].Split('/');

                var serviceId = splitedUri[3];
                var itemId = splitedUri[5];

                bool forceRefresh = uri.GetParameter<bool>("force_refresh", false);
                bool replaceCurrentScreen = uri.GetParameter<bool>("replace_current_screen", false);

                var itemJson = await Services.AggregatorCache.GetItemAsync(TortezoMobile.Application.AggregatorHostName, serviceId, itemId, forceRefresh);

                // A missing key or an unassigned delegate throws inside RouteToItem and is logged
                // by the catch below.
                RouteToItem(itemJson, replaceCurrentScreen);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warning, "An error occured while routing to item " + uriStr + " " + ex.Message);
            }
        }

        public static void RouteToItem(Dictionary<string, object> item, bool replaceCurrentScreen = false)
        {
            // The item must contain "service_id" and "id"; otherwise the indexer throws
            // KeyNotFoundException.
            string dataSourceId = item["service_id"].ToString();
            string itemId = item["id"].ToString();

            // GetItemDetailPageId must be assigned, or this call throws NullReferenceException.
            var pageIdForItemDataSource = GetItemDetailPageId.Invoke(new ItemInfos() { DataSourceId = dataSourceId, ItemId = itemId });

            TortezoMobile.Navigate(pageIdForItemDataSource, item, replaceCurrentScreen);
        }

        public static async Task RouteToServiceAsync(string uriStr, object context)
        {
            try
            {
                var uri = new Uri(uriStr);
                // The query string is left out, so it does not end up in the last id.
                var splitedUri = uriStr.Split('?')[0].Split('/');

                var dataSourceId = splitedUri[3];

                bool replaceCurrentScreen = uri.GetParameter<bool>("replace_current_screen", false);

                // The loading page is shown before the delegate runs and removed after navigation,
                // so it is not left in the back stack.
                var loadingPage = TortezoMobile.ShowLoadingPageAsync();
                var parameters = GetServiceDetailPageParameters.Invoke(new ServiceInfos() { DataSourceId = dataSourceId });
                TortezoMobile.Navigate(parameters.PageId, parameters.Context, replaceCurrentScreen);
                TortezoMobile.MainPage.Navigation.RemovePage(loadingPage);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warning, "An error occured while routing to service " + uriStr + " " + ex.Message);
            }
        }

        public static Func<ItemInfos, Guid> GetItemDetailPageId { get; set; }

        public static Func<ServiceInfos, ServiceDetailPageParameters> GetServiceDetailPageParameters { get; set; }

        public class ItemInfos
        {
            public string ItemId { get; set; }
            public string DataSourceId { get; set; }
        }

        public class ServiceInfos
        {
            public string DataSourceId { get; set; }
        }

        public class ServiceDetailPageParameters
        {
            public Guid PageId { get; set; }
            public object Context { get; set; }
        }
    }

    public static class UriHandler
    {
        /// <summary>
        /// Keys are matched case-sensitively. Uri.Scheme is always lower case, so schemes must be
        /// registered in lower case to be found.
        /// </summary>
        static Dictionary<string, List<Func<string, object, Task<bool>>>> _actionsForSchemes = new Dictionary<string, List<Func<string, object, Task<bool>>>>();

        static UriHandler()
        {
            RegisterScheme("tortezo", TortezoUriHandler.HandleTortezoUriAsync);
        }

        /// <summary>
        /// Duplicates are not checked; each added handler is appended and tried in order.
        /// </summary>
        public static void RegisterScheme(string scheme, Func<string, object, Task<bool>> action)
        {
            if (!_actionsForSchemes.ContainsKey(scheme))
                _actionsForSchemes.Add(scheme, new List<Func<string, object, Task<bool>>>());

            _actionsForSchemes[scheme].Add(action);
        }

        public static async Task<bool> HandleUriAsync(string uriStr, object context = null)
        {
            Logger.Log(LogLevel.Info, "Handle URI " + uriStr);
            bool handledInApp = false;

            try
            {
                // A malformed string throws UriFormatException, which is logged, and false is
                // returned without opening anything.
                var uri = new Uri(uriStr);
                var scheme = uri.Scheme;

                if (_actionsForSchemes.ContainsKey(scheme))
                {
                    var actions = _actionsForSchemes[scheme];

                    foreach (var action in actions)
                    {
                        bool handled = await action.Invoke(uriStr, context);
                        if (handled)
                        {
                            handledInApp = true;
                            break;
                        }
                    }
                }

                if (!handledInApp)
                {
                    // Also reached when no handler is registered for the scheme.
                    Device.OpenUri(uri);
                }
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Warning, "An error occured while handling uri " + uriStr + " " + ex.Message + " "+ex.StackTrace);
            }

            return handledInApp;
        }
    }
}
