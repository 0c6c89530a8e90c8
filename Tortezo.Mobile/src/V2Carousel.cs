/*
 * Shows a carousel of items with a loading spinner and a status label over it, all in one
 * RelativeLayout. CreateView builds the layout, spinner and label once. Each context change builds
 * a fresh carousel, places all three children, copies item settings from the view model and binds
 * selection, visibility and status to it. OnBoundsChanged then sets the carousel's item template,
 * so OnContextChanged must run first.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// The arguments register the element under the key "tortezo.v2.carousel" at version 1, with
    /// its display name and color.
    /// </summary>
    [Control("tortezo.v2.carousel", 1, "V2 - Carousel", true, "#AABBCC")]
    public class V2Carousel : Control
    {
        [ViewModel]
        public V2CarouselViewModel ViewModel { get; set; }

        protected RelativeLayout _layout;
        protected CarouselXamView _carousel;
        protected Xamarin.Forms.ActivityIndicator _loader;
        protected Xamarin.Forms.Label _statusLabel;

        protected override View CreateView()
        {
            _layout = new RelativeLayout();

            // The spinner and label are created once here and reused across context changes; they
            // join the layout only in OnContextChanged.
            _loader = new Xamarin.Forms.ActivityIndicator();
            _loader.IsRunning = true;

            _statusLabel = new Xamarin.Forms.Label();
            _statusLabel.HorizontalTextAlignment = TextAlignment.Center;
            _statusLabel.VerticalTextAlignment = TextAlignment.Center;
            Device.BeginInvokeOnMainThread(() =>
            {
                _statusLabel.FontSize = 14;
            });

            return _layout;
        }

        /// <summary>
        /// Each context change creates a new carousel and adds it, the loader and the status label
        /// again, after clearing the layout of those from an earlier context.
        /// </summary>
        protected override void OnContextChanged(object context)
        {
            _layout.Children.Clear();
            // Create carousel
            _carousel = new CarouselXamView();
            _carousel.BackgroundColor = ViewModel.BackgroundColor;
            _carousel.HeightRequest = Height;
            _carousel.WidthRequest = Width;

            _layout.Children.Add(_carousel,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent((p) => { return p.Width; }),
                Constraint.RelativeToParent((p) => { return p.Height; }));
            // Keeps a 44 by 44 spinner centered: for a 400 by 600 parent its corner sits at
            // (400*0.5-22, 600*0.5-22) = (178, 278).
            _layout.Children.Add(_loader,
                Constraint.RelativeToParent((p) => { return (p.Width * 0.5) - 22; }),
                Constraint.RelativeToParent((p) => { return (p.Height * 0.5) - 22; }),
                Constraint.Constant(44),
                Constraint.Constant(44));
            // Centers an 80-high label across 70% of the width: for a 400 by 600 parent it spans x
            // 60 to 340 and y 260 to 340.
            _layout.Children.Add(_statusLabel,
                Constraint.RelativeToParent((p) => { return (p.Width * 0.15); }),
                Constraint.RelativeToParent((p) => { return (p.Height * 0.5) - 40; }),
                Constraint.RelativeToParent((p) => { return (p.Width * 0.7); }),
                Constraint.Constant(80));

            // These are copied once, not bound, so later view-model changes reach the carousel
            // only on the next context change.
            _carousel.ItemsSource = ViewModel.ItemsSource;
            _carousel.ShowSpaceBetweenItems = ViewModel.ShowSpaceBetweenItems;
            _carousel.AnimateSelectionChanged = ViewModel.AnimateSelectionChanged;

            // Two-way, so a swipe updates the view model's selection, and setting the selection in
            // the view model moves the carousel.
            SetBinding(_carousel, CarouselXamView.SelectedIndexProperty, nameof(ViewModel.SelectedIndex), BindingMode.TwoWay);
            SetBinding(_carousel, CarouselXamView.SelectedItemProperty, nameof(ViewModel.SelectedItem), BindingMode.TwoWay);

            SetBinding(_carousel, CarouselXamView.IsVisibleProperty, nameof(ViewModel.IsVisible), BindingMode.TwoWay);
            _carousel.ItemTapped -= _carousel_ItemTapped;
            _carousel.ItemTapped += _carousel_ItemTapped;

            SetBinding(_loader, VisualElement.IsVisibleProperty, nameof(ViewModel.ShowLoader), BindingMode.OneWay);
            SetBinding(_loader, Xamarin.Forms.ActivityIndicator.ColorProperty, nameof(ViewModel.LoaderColor), BindingMode.OneWay);
            SetBinding(_statusLabel, VisualElement.IsVisibleProperty, nameof(ViewModel.ShowStatus), BindingMode.OneWay);
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextProperty, nameof(ViewModel.Status), BindingMode.OneWay);
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextColorProperty, nameof(ViewModel.StatusColor), BindingMode.OneWay);
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // One renderer, built from the cell page and the control's current bounds, is shared
            // by every cell the template creates; each bounds change replaces the template and its
            // renderer.
            var renderer = new CellTemplate(Context, ViewModel.CellPageReference.GetPage(), new Rectangle(X, Y, Width, Height));

            _carousel.ItemTemplate = new DataTemplate(() =>
            {
                return new CellTemplate.TemplateViewCell(renderer, Context);
            });
        }

        private void _carousel_ItemTapped(object sender, CarouselItemTappedEventArgs e)
        {
            // Passes the tapped item's context; when no action is set, the null-conditional call
            // does nothing.
            ViewModel.ItemTappedAction?.Execute(this, e.Context);
        }
    }
}
