using System.Collections.Generic;

namespace Tortezo.Mobile
{
    /// <summary>
    /// ObservableCollection whose AddRange raises a single change notice.
    /// </summary>
    public class ObservableRangeCollection<T> : MvvmHelpers.ObservableRangeCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
