/*
 * Hosts a CarouselXamView as a ViewPager. Init builds the pager and adapter once the element has
 * an ItemTemplate and an ItemsSource, either when the element arrives or on a later property
 * change. Selection flows both ways: SelectedIndex and SelectedItem changes move the pager, and a
 * swipe writes both back to the element. The adapter is released when the view detaches, made
 * again on attach, and replaced when ItemsSource changes on a built pager.
 */
using Android.Content;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Tortezo.Mobile.Droid
{
    public class CarouselXamViewRenderer : ViewRenderer<CarouselXamView, ViewPager>
    {
        protected ViewPager _viewPager;
        CarouselXamViewPagerAdapter _adapter;

        public CarouselXamViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CarouselXamView> e)
        {
            base.OnElementChanged(e);

            // A renderer that already has its native pager skips building here.
            if (Control == null && Element != null && Element.ItemTemplate != null && Element.ItemsSource != null)
            {
                Init();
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
            else if (e.PropertyName == "SelectedItem")
            {
                if (_viewPager != null && Element.SelectedItem != null)
                {
                    // The pager moves by index, so the selected item is looked up by its position
                    // in ItemsSource.
                    var index = Element.ItemsSource.IndexOf(Element.SelectedItem);
                    _viewPager.SetCurrentItem(index, Element.AnimateSelectionChanged);
                }                
            }
            else if (e.PropertyName == "ItemTemplate")
            {
                // Only the first build goes through here; a template change on a built pager
                // leaves its existing adapter and pages as they are.
                if (_adapter == null && _viewPager == null)
                {
                    Init();
                }          
            }
            else if (e.PropertyName == "ItemsSource")
            {
                if (_adapter == null && _viewPager == null)
                {
                    Init();
                }
                else if (_viewPager != null)
                {
                    // Another collection gets its own adapter; the old one lets go of its
                    // collection once the pager has dropped its pages.
                    var oldAdapter = _adapter;
                    _viewPager.Adapter = _adapter = new CarouselXamViewPagerAdapter(Context, Element);
                    oldAdapter?.Dispose();
                }
            }
        }

        /// <summary>
        /// The adapter is taken from the pager and released here, and made again in
        /// OnAttachedToWindow.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            
            if (_adapter != null)
            {
                _viewPager.Adapter = null;
                _adapter.Dispose();
                _adapter = null;
            }       
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            if (_viewPager != null && _adapter == null)
            {
                _viewPager.Adapter = _adapter = new CarouselXamViewPagerAdapter(Context, Element);
                // A pager given a new adapter starts at page 0, so the element's SelectedIndex is
                // applied again, without animation.
                _viewPager.SetCurrentItem(Element.SelectedIndex, false);
            }
        }

        void _viewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // Writing both properties raises their change events, which come back through
            // OnElementPropertyChanged and ask the pager for the page it is already on.
            Element.SelectedIndex = e.Position;
            Element.SelectedItem = Element.ItemsSource[e.Position];
        }
        
        void Init()
        {
            _adapter = new CarouselXamViewPagerAdapter(Context, Element);
            _viewPager = new ViewPager(Context)
            {
                Adapter = _adapter
            };

            _viewPager.PageSelected += _viewPager_PageSelected;

            // A negative index, such as -1 for no selection, becomes 0 so the pager starts on the
            // first page.
            if (Element.SelectedIndex < 0)
            {
                Element.SelectedIndex = 0;
            }

            _viewPager.SetCurrentItem(Element.SelectedIndex, Element.AnimateSelectionChanged);

            // With 48 px side padding and clipping to padding turned off, neighbouring pages show
            // at the edges, separated by a 24 px margin.
            if (Element.ShowSpaceBetweenItems)
            {
                _viewPager.PageMargin = 24;
                _viewPager.SetClipToPadding(false);
                _viewPager.SetPadding(48, 8, 48, 8);
            }
            
            // Three pages on each side of the current one stay built.
            _viewPager.OffscreenPageLimit = 3;
            _viewPager.Id = 4096;

            SetNativeControl(_viewPager);
        }
    }
}
