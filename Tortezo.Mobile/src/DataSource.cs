/*
 * Base for item sources that load their items as a list asynchronously, optionally forcing a
 * refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public abstract class DataSource<T>
    {
        public abstract Task<List<T>> LoadAsync(bool forceRefresh);
    }
}
