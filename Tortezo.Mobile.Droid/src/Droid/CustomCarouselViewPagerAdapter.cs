/*
 * Feeds a ViewPager from a CustomCarouselView: each page comes from the carousel's ItemTemplate,
 * bound to the item at its position and rendered through CustomCarouselViewCellRenderer. A
 * collection change only resets the slot array here. CustomCarouselViewRenderer, subscribed to the
 * same collection, calls NotifyDataSetChanged, after which GetItemPosition makes the pager rebuild
 * every page. Count reads the live ItemsSource.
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
   public class CustomCarouselViewPagerAdapter : PagerAdapter
    {
        CustomCarouselView _carousel;
        Context _context;
        CellControlParent[] _parents;

        public CustomCarouselViewPagerAdapter(Context context, CustomCarouselView carousel)
        {
            _context = context;
            _carousel = carousel;
            _carousel.ItemsSource.CollectionChanged += ItemsSource_CollectionChanged;
            // Unlike CarouselXamViewPagerAdapter, the slot array is made at once, so it is not
            // null once construction finishes.
            _parents = new CellControlParent[_carousel.ItemsSource.Count];
        }

        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_parents != null)
            {
                foreach (var parent in _parents)
                {
                    DisposeParent(parent);
                }
            }
            _parents = new CellControlParent[_carousel.ItemsSource.Count];
        }

        /// <summary>
        /// Disposes each control a slot holds and clears its list. Any exception, such as one from
        /// an empty slot, is caught and dropped so a pass over all slots continues.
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
            return view == objectValue;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var cell = _carousel.ItemTemplate.CreateContent() as CellTemplate.TemplateViewCell;
            // ElementAt walks the collection by position; the pager asks only for positions below
            // Count.
            var item = _carousel.ItemsSource.ElementAt(position);
            cell.BindingContext = item;
            var cellCore = new CustomCarouselViewCellRenderer().GetCell(cell, null, container, _context);
            container.AddView(cellCore);
            // The tap handler keeps the position and item from when the page was built. Pages are
            // rebuilt after each notified change, which gives their handlers fresh values.
            cellCore.Click += (object sender, EventArgs e) =>
            {
                _carousel.InvokeItemTapped(new CarouselItemTappedEventArgs()
                {
                    Position = position,
                    Context = item
                });
            };
            return cellCore;
        }

        /// <summary>
        /// A position past the current slot array, after items were removed, gives no parent.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            DisposeParent(_parents.ElementAtOrDefault(position));
            container.RemoveView((Android.Views.View)objectValue);
        }

    }
}
