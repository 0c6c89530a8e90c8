/*
 * Draws a row of round dots, one for each item of a carousel control that the view model
 * references, and colours the dot at the carousel's selected index. CreateView makes the
 * horizontal StackLayout. OnContextChanged then resolves the referenced control and takes its
 * CarouselXamView. It listens for SelectedIndex changes and, when the items source is observable,
 * for collection changes. Collection changes rebuild every dot through RefreshView. Selection
 * changes recolour the dots through SetSelectedPosition, which relies on the _bubbles array and
 * _numberOfItems that RefreshView last set.
 */
using System;
using System.Collections.Specialized;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	[Control("tortezo.carouselindicator", Title = "Carousel Indicator", CreatesNativeView = true, HexColor = "#66B0ED")]
	public class CarouselIndicator : Control
	{
		private StackLayout _layout;
		private int _numberOfItems;
		private CarouselView _carouselControl;
        private V2Carousel _v2CarouselControl;
        private CarouselXamView _v2CarouselXamView;

        RoundedBoxView[] _bubbles;

        [ViewModel]
        public CarouselIndicatorViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _layout = new StackLayout();
            _layout.Orientation = StackOrientation.Horizontal;
            return _layout;
        }

        protected override void OnContextChanged(object context)
        {
            // The control is looked up relative to this control's Parent; when it is neither
            // carousel type, nothing is subscribed and no dots are drawn.
            var parent = ViewModel.CarouselControlReference.GetControl(page: this.Parent);

            if (parent is CarouselView)
            {
                _carouselControl = parent as CarouselView;
                
                _v2CarouselXamView = _carouselControl.GetView<CarouselXamView>();
                _v2CarouselXamView.PropertyChanged += V2Carousel_PropertyChanged;
                if (_v2CarouselXamView.ItemsSource is INotifyCollectionChanged)
                {
                    (_v2CarouselXamView.ItemsSource as INotifyCollectionChanged).CollectionChanged += V2Carousel_CollectionChanged;
                }

                RefreshView(_v2CarouselXamView.ItemsSource.Count);
            }
            else if(parent is V2Carousel)
            {
                _v2CarouselControl = parent as V2Carousel;
                _v2CarouselXamView = _v2CarouselControl.GetView<CarouselXamView>();
                _v2CarouselXamView.PropertyChanged += V2Carousel_PropertyChanged;
                if (_v2CarouselXamView.ItemsSource is INotifyCollectionChanged)
                {
                    (_v2CarouselXamView.ItemsSource as INotifyCollectionChanged).CollectionChanged += V2Carousel_CollectionChanged;
                }
                RefreshView(_v2CarouselXamView.ItemsSource.Count);
            }
        }

        void V2Carousel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "SelectedIndex")
            {
                this.SetSelectedPosition(_v2CarouselXamView.SelectedIndex);
            }
        }

        /// <summary>
        /// Any change, whatever its action, rebuilds all dots from the new count rather than
        /// updating single dots.
        /// </summary>
        void V2Carousel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshView(_v2CarouselXamView.ItemsSource.Count);
        }

        void CarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            this.SetSelectedPosition(e.Position);
        }

        void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // GetDisplayedItemsCount reports 0 for a single item, so in that case the row is
            // emptied.
            RefreshView(_carouselControl.GetDisplayedItemsCount());
        }

        private void SetSelectedPosition(int position)
        {
            // Negative or too-large positions leave the colours unchanged. Example: with 3 dots
            // and position 2, dots 0 and 1 get BubblesColor and dot 2 gets SelectedBubbleColor;
            // position 3 does nothing.
            if(position >= 0 && position < _numberOfItems)
            {
                foreach(RoundedBoxView bubble in _bubbles)
                {
                    bubble.Color = ViewModel.BubblesColor;
                }
                _bubbles[position].Color = ViewModel.SelectedBubbleColor;
            }
        }

        private void RefreshView(int numberOfItems)
        {
            // The array and the layout's children are replaced wholesale, and dot 0 is marked
            // selected whatever the carousel's current index is, until the next SelectedIndex
            // notification recolours them; a count of 0 leaves an empty row.
            _numberOfItems = numberOfItems;

            _bubbles = new RoundedBoxView[_numberOfItems];
            _layout.Children.Clear();
            for (int i = 0; i < _numberOfItems; i++)
            {
                var bubbleView = this.CreateBubbleView();
                _bubbles[i] = bubbleView;
                _layout.Children.Add(bubbleView);
            }

            if(_numberOfItems > 0)
            {
                _bubbles[0].Color = ViewModel.SelectedBubbleColor;
            }
        }

        private RoundedBoxView CreateBubbleView()
        {
            // A CornerRadius of half the size turns the square box into a circle, e.g. size 12
            // gives radius 6; the margin applies only left and right, so neighbouring dots are
            // twice BubbleHorizontalMargins apart.
            return new RoundedBoxView
            {
                Color = ViewModel.BubblesColor,
                BackgroundColor = Color.Transparent, //We need this so that we don't override background color
                WidthRequest = ViewModel.BubbleSize,
                HeightRequest = ViewModel.BubbleSize,
                Margin = new Thickness(ViewModel.BubbleHorizontalMargins,0),
                CornerRadius = ViewModel.BubbleSize /2
            };
        }
    }
}
