using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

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

        /// <summary>
        /// Reads the items once, so the notice carries the very items added (the base class reads
        /// the sequence twice, which builds a lazy Select's items twice).
        /// </summary>
        public new void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            base.AddRange(collection.ToList(), notificationMode);
        }
    }
}
