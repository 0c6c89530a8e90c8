/*
 * Declares a carousel element and leaves the drawing to a platform renderer. It carries bindable
 * items, template and selection, plus two plain layout flags, and relays taps to subscribers
 * through InvokeItemTapped.
 */
using System;
using System.Collections;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Carousel drawn by the platform renderer, one templated cell per item. Unlike
    /// CustomCarouselView, items, template and selection are bindable so the renderer follows
    /// their changes.
    /// </summary>
    public class CarouselXamView : View
    {
        #region Events

        public event EventHandler<CarouselItemTappedEventArgs> ItemTapped;

        #endregion

        #region Bindable properties

        /// <summary>
        /// Typed as the non-generic IList, so any list of items fits. A plain list raises no change
        /// notifications of its own.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(CarouselXamView), null);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselXamView), null);

        /// <summary>
        /// Selection index and item bind two-way by default, so changes made in the view flow back
        /// to the bound source. They are separate properties, and nothing here keeps them in step.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CarouselXamView), 0, BindingMode.TwoWay);

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CarouselXamView), null, BindingMode.TwoWay);

        #endregion

        #region Properties

        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool ShowSpaceBetweenItems { get; set; }

        public bool AnimateSelectionChanged { get; set; }

        #endregion

        /// <summary>
        /// Both flags start true. As plain properties, later changes to them raise no notification.
        /// </summary>
        public CarouselXamView()
        {
            this.AnimateSelectionChanged = true;
            this.ShowSpaceBetweenItems = true;
        }

        /// <summary>
        /// Public so that the code detecting a tap can raise ItemTapped, which this class never
        /// raises itself. The null-conditional call makes it a no-op when there are no subscribers.
        /// </summary>
        public void InvokeItemTapped(object sender, CarouselItemTappedEventArgs args)
        {
            ItemTapped?.Invoke(sender, args);
        }
    }
}
