using System;
using System.Collections.Specialized;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Non-generic base of CarouselView&lt;T&gt;, so an indicator can follow any carousel
    /// whatever its item type.
    /// </summary>
    public abstract class CarouselView : Control
    {
        /// <summary>
        /// Raised when the carousel's displayed items change.
        /// </summary>
        public event EventHandler<NotifyCollectionChangedEventArgs> DisplayedItemsCollectionChanged;

        public virtual int GetDisplayedItemsCount()
        {
            return 0;
        }

        protected void InvokeDisplayedItemsCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            DisplayedItemsCollectionChanged?.Invoke(this, e);
        }
    }
}
