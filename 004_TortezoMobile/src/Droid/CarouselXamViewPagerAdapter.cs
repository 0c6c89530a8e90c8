using Android.Content;
using Android.Views;
using AndroidX.ViewPager.Widget;
using System;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Tortezo.Mobile.Droid
{
    /// <summary>
    /// Supplies one templated Forms cell per item to a ViewPager; page count always tracks the
    /// current size of ItemsSource.
    /// </summary>
    public class CarouselXamViewPagerAdapter : PagerAdapter
    {
        CarouselXamView _carousel;
        Context _context;
        CellControlParent[] _parents;

        public CarouselXamViewPagerAdapter(Context context, CarouselXamView carousel)
        {
            _context = context;
            _carousel = carousel;
            if (_carousel.ItemsSource is INotifyCollectionChanged)
            {
                (_carousel.ItemsSource as INotifyCollectionChanged).CollectionChanged += ItemsSource_CollectionChanged;
            }
            // Sized on the main thread after construction; until this runs _parents is null, which
            // the change handler tolerates.
            Device.BeginInvokeOnMainThread(() =>
            {
                _parents = new CellControlParent[_carousel.ItemsSource.Count];
                NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Any change to the collection discards all parent slots and rebuilds them at the new
        /// size, then asks the pager to refresh every page.
        /// </summary>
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
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A null slot or a failing dispose is swallowed, so tearing down one page never stops the
        /// others.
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
        /// The object returned by InstantiateItem is the view itself, so identity comparison is
        /// enough.
        /// </summary>
        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue)
        {
            return view == objectValue;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // The template must produce a TemplateViewCell; anything else yields null and the next
            // line throws.
            var cell = _carousel.ItemTemplate.CreateContent() as CellTemplate.TemplateViewCell;
            var item = _carousel.ItemsSource.ElementAtExt(position);
            cell.BindingContext = item;
            var cellCore = new CustomCarouselViewCellRenderer().GetCell(cell, null, container, _context);
            container.AddView(cellCore);
            // Position and item are captured at creation, so a tap reports the values the page was
            // built with.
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
        /// Position must be within the current _parents length, or indexing throws.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            DisposeParent(_parents[position]);
            container.RemoveView((Android.Views.View)objectValue);
        }

    }
}
