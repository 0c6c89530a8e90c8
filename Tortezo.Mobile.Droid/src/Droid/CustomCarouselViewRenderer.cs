/*
 * Hosts a CustomCarouselView as a ViewPager, built once when the element arrives with an
 * ItemTemplate and an ItemsSource. SelectedIndex changes move the pager. Swipes are reported
 * through the element's position event rather than written back to SelectedIndex. The renderer
 * also follows the collection and tells the adapter to reload its pages.
 */
using Android.Content;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Tortezo.Mobile.Droid
{
    public class CustomCarouselViewRenderer : ViewRenderer<CustomCarouselView, ViewPager>
    {
        protected ViewPager _viewPager;
        CustomCarouselViewPagerAdapter _adapter;

        public CustomCarouselViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CustomCarouselView> e)
        {
            base.OnElementChanged(e);

            // Without a template or a source nothing is built, and no later property change builds
            // the pager in this renderer.
            if (Control == null && Element != null && Element.ItemTemplate != null && Element.ItemsSource != null)
            {
                _adapter = new CustomCarouselViewPagerAdapter(Context, Element);
                _viewPager = new ViewPager(Context)
                {
                    Adapter = _adapter
                };


                _viewPager.PageSelected += _viewPager_PageSelected;

                _viewPager.SetCurrentItem(Element.SelectedIndex, Element.AnimateSelectionChanged);

                // 48 px side padding with clipping turned off lets neighbouring pages show at the
                // edges, 24 px apart.
                if (Element.ShowSpaceBetweenItems)
                {
                    _viewPager.PageMargin = 24;
                    _viewPager.SetClipToPadding(false);
                    _viewPager.SetPadding(48, 8, 48, 8);
                }

                _viewPager.OffscreenPageLimit = 3;
                _viewPager.Id = 4096;

                Element.ItemsSource.CollectionChanged += ItemsSource_CollectionChanged;

                SetNativeControl(_viewPager);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "SelectedIndex")
            {
                if (_viewPager != null)
                {
                    _viewPager.SetCurrentItem(Element.SelectedIndex, Element.AnimateSelectionChanged);
                }
            }
        }

        /// <summary>
        /// Only the new position is reported; SelectedIndex on the element is left as it was.
        /// </summary>
        void _viewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            Element.InvokePositionChanged(new PositionChangedEventArgs
            {
                Position = e.Position
            });
        }

        void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Because GetItemPosition returns PositionNone, this rebuilds every page from the
            // changed collection.
            _adapter.NotifyDataSetChanged();
        }
    }
}
