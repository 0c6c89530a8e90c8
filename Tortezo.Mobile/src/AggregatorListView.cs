using System;
using System.Collections.Generic;
using static Tortezo.Mobile.Services;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// List over the items of an aggregator data source, optionally ordered by distance from the
    /// device.
    /// </summary>
    [Control("tortezo.aggregatorlistview", 1, "List (aggregator)", true, "#AABBCC")]
    public class AggregatorListView : ListView<Dictionary<string, object>>
    {
        [ViewModel]
        public AggregatorListViewViewModel ViewModel { get; set; }

        public override ListViewViewModel GetListViewModel()
        {
            return ViewModel;
        }

        public override DataSource<Dictionary<string, object>> GetDataSource(ListView<Dictionary<string, object>> listview)
        {
            return ViewModel.DataSourceReference.GetDataSource();
        }

        /// <summary>
        /// With OrderByDistance, nearest items come first. The position is read once, on the
        /// loading thread; without it, or for items without coordinates, the order is kept.
        /// </summary>
        public override Func<Dictionary<string, object>, object> GetOrderByFunc()
        {
            if (!ViewModel.OrderByDistance)
            {
                return null;
            }
            var position = new Lazy<TortezoPosition>(() =>
            {
                try
                {
                    return Geolocator.GetPositionAsync().Result;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                    return null;
                }
            });
            return item =>
            {
                if (position.Value == null || !item.ContainsKey(ViewModel.LatitudeProperty) || !item.ContainsKey(ViewModel.LongitudeProperty))
                {
                    return 0d;
                }
                return TortezoPosition.DistanceInKM(position.Value.Latitude, position.Value.Longitude,
                    Convert.ToDouble(item[ViewModel.LatitudeProperty]), Convert.ToDouble(item[ViewModel.LongitudeProperty]));
            };
        }
    }
}
