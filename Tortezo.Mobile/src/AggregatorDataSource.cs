/*
 * Loads rows, each a name-to-value dictionary, for one component data source from the shared
 * aggregator cache. The cache is keyed by the application's aggregator host name and the source's
 * id, and forceRefresh is passed straight through.
 */
using static Tortezo.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public class AggregatorDataSource : DataSource<Dictionary<string, object>>
    {
        Components.DataSource _dataSource;

        public AggregatorDataSource(Components.DataSource dataSource)
        {
            _dataSource = dataSource;
        }

        public override async Task<List<Dictionary<string, object>>> LoadAsync(bool forceRefresh)
        {
            return await Services.AggregatorCache.GetDataSourceItemsAsync(TortezoMobile.Application.AggregatorHostName, _dataSource.DataSourceId, forceRefresh);
        }
    }
}
