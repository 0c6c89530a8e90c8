/*
 * Holds the items, item template and display options of a carousel, and passes position changes
 * and item taps on to subscribers through its two events, with SelectedIndex kept in step with the
 * last reported or chosen position.
 */
using Tortezo.Mobile.Components;
using System;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class CustomCarouselView : View
    {
        #region Events

        public event EventHandler<PositionChangedEventArgs> PositionChanged;
        public event EventHandler<CarouselItemTappedEventArgs> ItemTapped;

        #endregion

        #region Properties

        public ObservableRangeCollection<object> ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        public int SelectedIndex { get; set; }

        public bool ShowSpaceBetweenItems { get; set; }

        public bool AnimateSelectionChanged { get; set; }

        public PageReference CellPageReference { get; set; }

        #endregion

        public CustomCarouselView()
        {
            this.AnimateSelectionChanged = true;
            this.ShowSpaceBetweenItems = true;
        }

        public void InvokePositionChanged(PositionChangedEventArgs args)
        {
            // The index is stored before handlers run, so they read the new position; setting it
            // this way raises no property-changed notification.
            SelectedIndex = args.Position;
            if (PositionChanged != null)
            {
                PositionChanged.Invoke(this, args);
            }
        }

        public void InvokeItemTapped(CarouselItemTappedEventArgs args)
        {
            if (ItemTapped != null)
            {
                ItemTapped.Invoke(this, args);
            }
        }


        public void SelectedItemAtIndex(int index)
        {
            // A plain set of SelectedIndex notifies nobody, so this raises PropertyChanged for it
            // by hand; it does not raise PositionChanged.
            this.SelectedIndex = index;
            OnPropertyChanged(nameof(SelectedIndex));
        }
    }
}
