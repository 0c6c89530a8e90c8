/*
 * Resolves a data source id against the application's list, throwing if none matches, into a new
 * AggregatorDataSource on each call.
 */
using System;
using System.Linq;

namespace Tortezo.Mobile
{
    public class AggregatorDataSourceReference
    {
        public Guid DataSourceId { get; set; }

        public AggregatorDataSource GetDataSource()
        {
            return new AggregatorDataSource(TortezoMobile.Application.DataSources.First(d => d.Id == DataSourceId));
        }
    }
}
