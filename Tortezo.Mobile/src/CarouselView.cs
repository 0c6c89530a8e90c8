/*
 * Base for carousel controls that take their items from a data source: a subclass supplies the
 * carousel view model and the DataSource, and this class builds the views and wires them together.
 * CreateView makes a RelativeLayout, a loader and a status label once. Each context change then
 * builds a fresh CarouselXamView and loads the data source through a DataSourceViewModel. It
 * copies the displayed items into the Items collection the carousel shows, and maps the load
 * status onto the view model that the loader and label bind to. OnBoundsChanged sets the item
 * template from the cell page, sized to the control's bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public abstract class CarouselView<T> : CarouselView
    {
        private CarouselXamView _carousel;

        private Xamarin.Forms.ActivityIndicator _loader;

        private Xamarin.Forms.Label _statusLabel;

        private RelativeLayout _layout;

        public abstract CarouselViewViewModel GetCarouselViewModel();
        public abstract DataSource<T> GetDataSource(CarouselView<T> carousel);

        CellTemplate _cellTemplate { get; set; }

        public DataSourceViewModel<T> DataSourceViewModel { get; set; }

        public ObservableRangeCollection<object> Items { get; set; }

        protected override View CreateView()
        {
            
            // Items is the ItemsSource the carousel shows; it is created once here and later only
            // cleared and refilled, so each carousel built on a context change gets this same
            // collection.
            Items = new ObservableRangeCollection<object>();

            _layout = new RelativeLayout();

            _loader = new Xamarin.Forms.ActivityIndicator();
            _loader.IsRunning = true;

            _statusLabel = new Xamarin.Forms.Label();
            // Any failure while reading or parsing the bar text colour is swallowed, and the label
            // keeps its default colour.
            try
            {
                _statusLabel.TextColor = Color.FromHex(TortezoMobile.Application.BarTextColor);
            }
            catch (Exception)
            {
            }
            _statusLabel.HorizontalTextAlignment = TextAlignment.Center;
            _statusLabel.VerticalTextAlignment = TextAlignment.Center;
            Device.BeginInvokeOnMainThread(() =>
            {
                _statusLabel.FontSize = 14;
            });

            return _layout;
        }

        protected override void OnContextChanged(object context)
        {
            // The carousel is built here, not in CreateView, so every context change builds a new
            // carousel; clearing drops the one from an earlier context before the new one and the
            // overlays are added again.
            _layout.Children.Clear();
            _carousel = new CarouselXamView();
            _carousel.HeightRequest = Height;
            _carousel.WidthRequest = Width;

            _layout.Children.Add(_carousel, Constraint.Constant(0), Constraint.Constant(0),
                                    Constraint.RelativeToParent(p => p.Width),
                                    Constraint.RelativeToParent(p => p.Height));
            
            // The status label and the 44x44 loader are added after the carousel, so they are
            // drawn over it. For a 400x600 layout, the label spans x 60 to 340 and y 260 to 340,
            // and the loader sits at 178,278, centred.
            _layout.Children.Add(_statusLabel, Constraint.RelativeToParent(p => p.Width * 0.15), Constraint.RelativeToParent(p => p.Height * 0.5 - 40), Constraint.RelativeToParent(p => p.Width * 0.7), Constraint.Constant(80));
            _layout.Children.Add(_loader, Constraint.RelativeToParent(p => p.Width * 0.5 - 22), Constraint.RelativeToParent(p => p.Height * 0.5 - 22), Constraint.Constant(44), Constraint.Constant(44));


            var dataSource = GetDataSource(this);
            var carouselVM = GetCarouselViewModel();

            DataSourceViewModel = new DataSourceViewModel<T>(dataSource, null);
            DataSourceViewModel.DisplayedItems.CollectionChanged += DisplayedItems_CollectionChanged;

            // Built with an empty rectangle; OnBoundsChanged builds its own cell template with the
            // real bounds for the item template.
            _cellTemplate = new CellTemplate(context, carouselVM.CellPageReference.GetPage(), new Rectangle());
            
            DataSourceViewModel.PropertyChanged += (sender, args) =>
            {
                // Only Loading shows the loader, and only Error shows the status text, which comes
                // from ErrorMessages for the load exception; None and Loaded hide both.
                if (args.PropertyName == "Status")
                {
                    switch (DataSourceViewModel.Status)
                    {
                        case DataSourceViewModel<T>.ItemsStatus.None:
                            carouselVM.ShowLoader = false;                        
                            carouselVM.ShowStatus = false;
                            carouselVM.Status = "";
                            break;
                        case DataSourceViewModel<T>.ItemsStatus.Loading:
                            carouselVM.ShowLoader = true;
                            carouselVM.ShowStatus = false;
                            carouselVM.Status = "";
                            break;
                        case DataSourceViewModel<T>.ItemsStatus.Loaded:
                            carouselVM.ShowLoader = false;
                            carouselVM.ShowStatus = false;
                            carouselVM.Status = "";
                            break;
                        case DataSourceViewModel<T>.ItemsStatus.Error:
                            carouselVM.ShowLoader = false;
                            carouselVM.ShowStatus = true;
                            carouselVM.Status = ErrorMessages.GetErrorMessageForException(DataSourceViewModel.LoadingException);
                            break;
                    }
                }
            };
            // The continuation runs whether the load succeeds or fails. It moves the copy to the
            // main thread because Items feeds the carousel, and it replaces the list wholesale
            // with whatever DisplayedItems then holds.
            DataSourceViewModel.LoadAsync(false).ContinueWith(t =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Items.Clear();
                    Items.AddRange(DataSourceViewModel.DisplayedItems.Cast<object>());
                });
            });

            _carousel.ItemTapped -= _carousel_ItemTapped;
            _carousel.ItemTapped += _carousel_ItemTapped;

            _carousel.ItemsSource = Items;
            _carousel.ShowSpaceBetweenItems = true;

            carouselVM.SelectedIndex = 0;

            SetBinding(_carousel, CarouselXamView.SelectedIndexProperty, "SelectedIndex", BindingMode.TwoWay);
            SetBinding(_carousel, CarouselXamView.SelectedItemProperty, "SelectedItem", BindingMode.TwoWay);
            _loader.IsRunning = true;
            // The loader and label bind to the carousel view model explicitly, so the Status
            // mapping above drives their visibility and text.
            _loader.BindingContext = carouselVM;
            _loader.SetBinding(VisualElement.IsVisibleProperty, "ShowLoader");
            _statusLabel.BindingContext = carouselVM;
            _statusLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "Status");
            _statusLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowStatus");
        }

        public override void OnBoundsChanged()
        {


            base.OnBoundsChanged();

            var carouselVM = GetCarouselViewModel();

            var cellTemplate = new CellTemplate(Context, carouselVM.CellPageReference.GetPage(), new Rectangle(X, Y, Width, Height));
            // Uses _carousel, which OnContextChanged creates, so a context change has to come
            // first; each template instance wraps the same bounds-sized cell template.
            _carousel.ItemTemplate = new DataTemplate(() => new CellTemplate.TemplateViewCell(cellTemplate, this.Context));
        }

        void _carousel_ItemTapped(object sender, CarouselItemTappedEventArgs e)
        {
            var carouselVM = GetCarouselViewModel();
            // Does nothing when there is no view model or no tap action; otherwise the action runs
            // with this control and the tapped item's context.
            if (null != carouselVM && carouselVM.ItemTappedAction != null)
            {
                carouselVM.ItemTappedAction.Execute(this, e.Context);
            }
        }

        void DisplayedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            InvokeDisplayedItemsCollectionChanged(e);
        }

        public override int GetDisplayedItemsCount()
        {
            int count = 0;
            if (DataSourceViewModel != null && DataSourceViewModel.DisplayedItems != null)
            {
                count = DataSourceViewModel.DisplayedItems.Count;
            }
            // Example: a missing DataSourceViewModel or DisplayedItems gives 0, one item gives 0,
            // and five items give 5.
            if (count == 1)
            {
                // carousel view doesn't work well with only 1 item
                count = 0;
            }
            return count;
        }
    }
}
