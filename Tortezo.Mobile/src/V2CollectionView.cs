/*
 * Shows a list whose items are drawn from the cell page, inside a relative layout with a centered
 * loader and status text on top. CreateView builds the layout, loader and label once, and
 * OnContextChanged depends on that, since it uses _layout and adds those same controls. Each
 * context change builds a new list view, adds all three children again, sets items and template,
 * and binds the loader and label to view-model properties.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// List element that draws each item from the cell page and overlays a loader and a status
    /// message.
    /// </summary>
    [Control("tortezo.v2.collectionview", 1, "V2 - CollectionView", true, "#AABBCC")]
    public class V2CollectionView : Control
    {
        /// <summary>
        /// OnContextChanged reads this without a null check, so it must be set before the first
        /// context change.
        /// </summary>
        [ViewModel]
        public V2CollectionViewModel ViewModel { get; set; }

        protected RelativeLayout _layout;
        protected CollectionView _collectionView;
        protected Xamarin.Forms.ActivityIndicator _loader;
        protected Xamarin.Forms.Label _statusLabel;

        /// <summary>
        /// The returned layout stays empty until OnContextChanged adds the list, loader and label
        /// to it.
        /// </summary>
        protected override View CreateView()
        {
            _layout = new RelativeLayout();

            _loader = new Xamarin.Forms.ActivityIndicator();
            _loader.IsRunning = true;

            _statusLabel = new Xamarin.Forms.Label();
            _statusLabel.HorizontalTextAlignment = TextAlignment.Center;
            _statusLabel.VerticalTextAlignment = TextAlignment.Center;
            // The font size is queued to the main thread, so it may apply after this method
            // returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                _statusLabel.FontSize = 14;
            });

            return _layout;
        }

        protected override void OnContextChanged(object context)
        {
            // A new view is built on every context change; the layout is cleared first so controls
            // from earlier contexts do not stack up.
            _collectionView = new CollectionView();
            _collectionView.BackgroundColor = Color.Transparent;
            _collectionView.FlowDirection = ViewModel.FlowDirection;
            // Each LayoutOptions pairs an alignment from the view model with its expand flag.
            _collectionView.HorizontalOptions = new LayoutOptions(ViewModel.HorizontalOptions, ViewModel.HorizontalExpands);
            _collectionView.SelectionMode = ViewModel.SelectionMode;
            _collectionView.VerticalOptions = new LayoutOptions(ViewModel.VerticalOptions, ViewModel.VerticalExpands);
            // The handler is attached to each new view, and the handler body does nothing.
            _collectionView.SelectionChanged += _collectionView_SelectionChanged;

            _layout.Children.Clear();
            _layout.Children.Add(_collectionView,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent((p) => { return p.Width; }),
                Constraint.RelativeToParent((p) => { return p.Height; }));
            // The 44 by 44 loader is centered by subtracting half its size: with a parent 300
            // wide, x is 150 - 22 = 128.
            _layout.Children.Add(_loader,
               Constraint.RelativeToParent((p) => { return (p.Width * 0.5) - 22; }),
               Constraint.RelativeToParent((p) => { return (p.Height * 0.5) - 22; }),
               Constraint.Constant(44),
               Constraint.Constant(44));
            // The label spans the middle 70% of the width and is 80 tall, centered: with a parent
            // 400 tall, y is 200 - 40 = 160.
            _layout.Children.Add(_statusLabel,
               Constraint.RelativeToParent((p) => { return (p.Width * 0.15); }),
               Constraint.RelativeToParent((p) => { return (p.Height * 0.5) - 40; }),
               Constraint.RelativeToParent((p) => { return (p.Width * 0.7); }),
               Constraint.Constant(80));

            // The items are assigned once, not bound, so a later change to ViewModel.ItemsSource
            // shows only after the next context change.
            _collectionView.ItemsSource = ViewModel.ItemsSource;
            // The template size comes from the bounds known at the time the context changes.
            var renderer = new CellTemplate(Context, ViewModel.CellPageReference.GetPage(), new Rectangle(X, Y, Width, Height));

            // Every cell built by this template shares the one renderer created above.
            _collectionView.ItemTemplate = new DataTemplate(() =>
            {
                return new CellTemplate.TemplateViewCell(renderer, Context);
            });

            SetBinding(_loader, VisualElement.IsVisibleProperty, nameof(ViewModel.ShowLoader), BindingMode.OneWay);
            SetBinding(_loader, Xamarin.Forms.ActivityIndicator.ColorProperty, nameof(ViewModel.LoaderColor), BindingMode.OneWay);
            SetBinding(_statusLabel, VisualElement.IsVisibleProperty, nameof(ViewModel.ShowStatus), BindingMode.OneWay);
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextProperty, nameof(ViewModel.Status), BindingMode.OneWay);
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextColorProperty, nameof(ViewModel.StatusColor), BindingMode.OneWay);
        }

        private void _collectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
