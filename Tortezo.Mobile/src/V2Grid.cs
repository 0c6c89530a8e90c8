/*
 * Shows a GridView in a RelativeLayout, with a centred loading spinner and a status label layered
 * over it. CreateView builds this tree once. OnContextChanged copies the grid's data, sizes and
 * page references from the view model, binds the overlay's visibility, colour and text, and routes
 * the grid's tap and refresh events to view-model actions. OnBoundsChanged keeps the grid's
 * requested width equal to the control's width.
 */
using System;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.grid", 1, "V2 - Grid", true, "#123280")]
    public class V2Grid : Control
    {
        protected RelativeLayout _layout;
        protected GridView _gridview;

        protected Xamarin.Forms.ActivityIndicator _loader;
        protected Xamarin.Forms.Label _statusLabel;

        [ViewModel] public V2GridViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _layout = new RelativeLayout();
            _loader = new Xamarin.Forms.ActivityIndicator();
            _loader.IsRunning = true;
            _statusLabel = new Xamarin.Forms.Label();
            _statusLabel.HorizontalTextAlignment = TextAlignment.Center;
            _statusLabel.VerticalTextAlignment = TextAlignment.Center;
            // Queued to run on the main thread instead of being set directly on the label.
            Device.BeginInvokeOnMainThread(() => _statusLabel.FontSize = 14);
            _gridview = new GridView();

            // The grid fills the whole layout and is added first, so the later children are drawn
            // above it.
            _layout.Children.Add(_gridview,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));

            // Offsetting by half of the 44-unit size centres the spinner; for example, a parent
            // 300 wide gives x = 300 × 0.5 − 22 = 128.
            _layout.Children.Add(_loader,
                Constraint.RelativeToParent(p => p.Width * 0.5 - 22),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 22),
                Constraint.Constant(44),
                Constraint.Constant(44));

            // The label starts at 15% of the width, spans 70% of it, and is 80 high, centred
            // vertically; for example, a parent 400 high gives y = 400 × 0.5 − 40 = 160.
            _layout.Children.Add(_statusLabel,
                Constraint.RelativeToParent(p => p.Width * 0.15),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 40),
                Constraint.RelativeToParent(p => p.Width * 0.7),
                Constraint.Constant(80));

            return _layout;
        }

        protected override void OnContextChanged(object context)
        {
            _gridview.ItemsSource = ViewModel.ItemsSource;
            _gridview.Columns = ViewModel.Columns;
            _gridview.RowHeight = ViewModel.RowHeight;
            _gridview.HeaderRowHeight = ViewModel.HeaderRowHeight;
            _gridview.CellPageReference = ViewModel.CellPageReference;
            _gridview.HeaderPageReference = ViewModel.HeaderCellPageReference;

            _gridview.IsPullToRefreshEnabled = ViewModel.EnablePullToRefresh;
            // Removing the handler before adding it keeps exactly one subscription, even when
            // OnContextChanged runs several times on the same grid.
            _gridview.Refreshed -= _gridview_Refreshing;
            _gridview.Refreshed += _gridview_Refreshing;

            _gridview.ItemTapped -= _gridview_ItemTapped;
            _gridview.ItemTapped += _gridview_ItemTapped;

            SetBinding(_loader, VisualElement.IsVisibleProperty, "ShowLoader");
            SetBinding(_loader, Xamarin.Forms.ActivityIndicator.ColorProperty, "LoaderColor");
            SetBinding(_statusLabel, VisualElement.IsVisibleProperty, "ShowStatus");
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextProperty, "Status");
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextColorProperty, "StatusColor");
            SetBinding(_gridview, VisualElement.IsVisibleProperty, "IsVisible");
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // Only the width is requested here; the height comes from the layout constraint that
            // ties the grid to its parent's height.
            _gridview.WidthRequest = Width;
        }

        private void _gridview_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is passed as the action's argument; if no action is set, taps do
            // nothing.
            ViewModel.ItemTappedAction?.Execute(this, e.Item);
        }

        private void _gridview_Refreshing(object sender, EventArgs e)
        {
            // Runs the view model's refresh action with a null argument, if one is set.
            ViewModel.RefreshAction?.Execute(this, null);
        }
    }
}
