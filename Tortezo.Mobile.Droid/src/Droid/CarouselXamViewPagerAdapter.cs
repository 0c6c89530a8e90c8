/*
 * Feeds a ViewPager from a CarouselXamView: each page is built from the carousel's ItemTemplate,
 * bound to the item at its position and rendered through CustomCarouselViewCellRenderer. Count
 * reads the live ItemsSource. A collection change resets the slot array and calls
 * NotifyDataSetChanged, after which GetItemPosition makes the pager rebuild all pages. The adapter
 * follows the collection from construction until Dispose.
 */
using Android.Content;
using Android.Views;
using AndroidX.ViewPager.Widget;
using System;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Tortezo.Mobile.Droid
{
    public class CarouselXamViewPagerAdapter : PagerAdapter
    {
        CarouselXamView _carousel;
        Context _context;
        CellControlParent[] _parents;
        INotifyCollectionChanged _collection;

        public CarouselXamViewPagerAdapter(Context context, CarouselXamView carousel)
        {
            _context = context;
            _carousel = carousel;
            if (_carousel.ItemsSource is INotifyCollectionChanged)
            {
                _collection = _carousel.ItemsSource as INotifyCollectionChanged;
                _collection.CollectionChanged += ItemsSource_CollectionChanged;
            }
            // The slot array and the first NotifyDataSetChanged are posted to the main thread, so
            // for a short time after construction _parents is still null.
            Device.BeginInvokeOnMainThread(() =>
            {
                _parents = new CellControlParent[_carousel.ItemsSource.Count];
                NotifyDataSetChanged();
            });
        }

        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_parents != null)
            {
                // Every old slot is emptied before the array is replaced with one sized to the new
                // item count.
                foreach (var parent in _parents)
                {
                    DisposeParent(parent);
                }
            }
            _parents = new CellControlParent[_carousel.ItemsSource.Count];
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The collection may outlive the pager: the disposed adapter stops following it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_collection != null)
            {
                _collection.CollectionChanged -= ItemsSource_CollectionChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes each control the slot holds and clears its list. Any exception, including one
        /// from an empty slot, is caught and dropped so a pass over all slots goes on.
        /// </summary>
        private void DisposeParent(CellControlParent parent)
        {
            try
            {
                foreach (var control in parent.Controls)
                {
                    control.Dispose();
                }
                parent.Controls.Clear();
            }
            catch (Exception ex)
            {
            }
        }

        public override int Count
        {
            get
            {
                return _carousel.ItemsSource.Count;
            }
        }

        /// <summary>
        /// Every page is built again after a change, so inserted or replaced items show.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object objectValue)
        {
            return PositionNone;
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue)
        {
            // InstantiateItem returns the page view itself as the key, so an identity comparison
            // is enough.
            return view == objectValue;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var cell = _carousel.ItemTemplate.CreateContent() as CellTemplate.TemplateViewCell;
            var item = _carousel.ItemsSource.ElementAtExt(position);
            cell.BindingContext = item;
            var cellCore = new CustomCarouselViewCellRenderer().GetCell(cell, null, container, _context);
            container.AddView(cellCore);
            // The handler keeps the position and item from when the page was built. After each
            // change the pages are rebuilt, and new handlers carry fresh values.
            cellCore.Click += (object sender, EventArgs e) =>
            {
                _carousel.InvokeItemTapped(this, new CarouselItemTappedEventArgs()
                {
                    Position = position,
                    Context = item
                });
            };
            return cellCore;
        }

        /// <summary>
        /// A position past the current _parents length, or slots not made yet, give no parent.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            DisposeParent(_parents?.ElementAtOrDefault(position));
            container.RemoveView((Android.Views.View)objectValue);
        }

    }
}
