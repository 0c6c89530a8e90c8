/*
 * Shows a V2CustomListView under the same spinner-and-status overlay used by the grid, but the
 * list itself is created anew on every context change. OnContextChanged builds the list, clears
 * and refills the layout, sets row sizing, items and event handlers, and binds the overlay.
 * OnBoundsChanged then builds the row template from the view model's cell page, sized to the
 * control's width and the list's row height. Taps and refreshes are forwarded to view-model
 * actions, after which the selection and refreshing state are reset.
 */
using System;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.listview", 1, "V2 - ListView", true, "#AABBCC")]
    public class V2ListView : Control
    {
        protected RelativeLayout _layout;
        protected V2CustomListView _listview;

        protected Xamarin.Forms.ActivityIndicator _loader;
        protected Xamarin.Forms.Label _statusLabel;

        [ViewModel] public V2ListViewViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _layout = new RelativeLayout();
            _loader = new Xamarin.Forms.ActivityIndicator();
            _loader.IsRunning = true;

            _statusLabel = new Xamarin.Forms.Label();
            _statusLabel.HorizontalTextAlignment = TextAlignment.Center;
            _statusLabel.VerticalTextAlignment = TextAlignment.Center;
            Device.BeginInvokeOnMainThread(() => _statusLabel.FontSize = 14);

            // The layout is returned empty; its children are added in OnContextChanged once the
            // list exists.
            return _layout;
        }

        protected override void OnContextChanged(object context)
        {
            // A new list is created on every context change because the caching strategy can only
            // be passed to the constructor.
            _listview = new V2CustomListView(ViewModel.CachingStrategy);

            _listview.HasUnevenRows = ViewModel.HasUnevenRows;
            if (ViewModel.HasUnevenRows)
            {
                // −1 lets rows take their own heights when they are uneven; the view model's
                // RowHeight still feeds EstimatedRowHeight below.
                _listview.RowHeight = -1;
            }
            else
            {
                _listview.RowHeight = ViewModel.RowHeight;
            }

            _listview.EstimatedRowHeight = ViewModel.RowHeight;
            _listview.VerticalOptions = LayoutOptions.FillAndExpand;
            _listview.BackgroundColor = Color.Transparent;
            _listview.SeparatorVisibility = ViewModel.HideSeparator ? SeparatorVisibility.None : SeparatorVisibility.Default;
            // Clearing removes the previous list and overlay before all three children are added
            // again, so repeated context changes do not stack lists.
            _layout.Children.Clear();
            _layout.Children.Add(_listview,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));

            _layout.Children.Add(_loader,
                Constraint.RelativeToParent(p => p.Width * 0.5 - 22),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 22),
                Constraint.Constant(44),
                Constraint.Constant(44));

            _layout.Children.Add(_statusLabel,
                Constraint.RelativeToParent(p => p.Width * 0.15),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 40),
                Constraint.RelativeToParent(p => p.Width * 0.7),
                Constraint.Constant(80));

            _listview.ItemsSource = ViewModel.ItemsSource;
            _listview.IsPullToRefreshEnabled = ViewModel.EnablePullToRefresh;
            _listview.Refreshing -= _listview_Refreshing;
            _listview.Refreshing += _listview_Refreshing;
            _listview.ItemTapped -= _listview_ItemTapped;
            _listview.ItemTapped += _listview_ItemTapped;

            SetBinding(_loader, VisualElement.IsVisibleProperty, "ShowLoader");
            SetBinding(_loader, Xamarin.Forms.ActivityIndicator.ColorProperty, "LoaderColor");

            SetBinding(_statusLabel, VisualElement.IsVisibleProperty, "ShowStatus");
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextProperty, "Status");
            SetBinding(_statusLabel, Xamarin.Forms.Label.TextColorProperty, "StatusColor");

            // A list rebuilt after the control was laid out gets its row template now, since no
            // size change may follow.
            if (Width > 0)
            {
                OnBoundsChanged();
            }
        }
        
        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // The template rectangle uses the list's RowHeight, which is −1 when rows are uneven.
            // This method reads _listview and ViewModel, so it depends on OnContextChanged having
            // run at least once.
            var cellTemplate = new CellTemplate(Context, ViewModel.CellPageReference.GetPage(), new Rectangle(X, Y, Width, _listview.RowHeight));
            // Each row gets its own TemplateViewCell, but all rows share this one CellTemplate
            // instance.
            _listview.ItemTemplate = new DataTemplate(() => new CellTemplate.TemplateViewCell(cellTemplate, Context));
        }

        private void _listview_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.ItemTappedAction?.Execute(this, e.Item);
            // Clearing the selection right after the action leaves no row shown as selected.
            _listview.SelectedItem = null;
        }

        private void _listview_Refreshing(object sender, EventArgs e)
        {
            ViewModel.RefreshAction?.Execute(this, null);
            // The refresh indicator is turned off as soon as Execute returns.
            _listview.IsRefreshing = false;
        }
    }
}
