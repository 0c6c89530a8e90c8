/*
 * Builds a generic grid control that a subclass finishes by giving its grid view model and data
 * source. CreateView stacks the grid, a centered loader and a status label. Each OnContextChanged
 * wraps a new data source, maps its Status changes onto the view model's loader and status fields,
 * and wires the grid's settings and events. It then starts loading in the background.
 * Pull-to-refresh reloads through the same data source view model, and taps run the view model's
 * tapped action.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Base for grid controls: subclasses supply the view model and the data source, and this
    /// class wires loading, status, pull-to-refresh and tapping, as ListView&lt;T&gt; does for
    /// lists.
    /// </summary>
    public abstract class GridView<T> : Control
    {
        protected RelativeLayout _layout;
        protected GridView _gridview;
        protected Xamarin.Forms.ActivityIndicator _loader;
        protected Xamarin.Forms.Label _statusLabel;

        public DataSourceViewModel<T> DatasourceViewModel { get; set; }

        public abstract GridViewModel GetGridViewModel();

        public abstract DataSource<T> GetDataSource(GridView<T> grid);

        protected override View CreateView()
        {
            _layout = new RelativeLayout();
            _gridview = new GridView();
            _loader = new Xamarin.Forms.ActivityIndicator();
            _loader.IsRunning = true;
            _statusLabel = new Xamarin.Forms.Label();
            _statusLabel.HorizontalTextAlignment = TextAlignment.Center;
            _statusLabel.VerticalTextAlignment = TextAlignment.Center;
            // Posted to the main thread, so the size is applied after this method returns.
            Device.BeginInvokeOnMainThread(() => _statusLabel.FontSize = 14);

            _layout.Children.Add(_gridview,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));
            _layout.Children.Add(_loader,
                Constraint.RelativeToParent(p => p.Width * 0.5 - 22),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 22),
                Constraint.Constant(44),
                Constraint.Constant(44));
            // Example: in a 300 × 500 layout, the label is 210 wide at x 45 and 80 high at y 210,
            // which centers it.
            _layout.Children.Add(_statusLabel,
                Constraint.RelativeToParent(p => p.Width * 0.15),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 40),
                Constraint.RelativeToParent(p => p.Width * 0.7),
                Constraint.Constant(80));

            return _layout;
        }

        protected override void OnContextChanged(object context)
        {
            var viewmodel = GetGridViewModel();

            // Built anew on every context change, and bound as ItemsSource below, so the grid
            // always shows the latest source's displayed items.
            DatasourceViewModel = new DataSourceViewModel<T>(GetDataSource(this));
            DatasourceViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(DatasourceViewModel.Status))
                {
                    switch (DatasourceViewModel.Status)
                    {
                        case DataSourceViewModel<T>.ItemsStatus.Loading:
                            // During pull-to-refresh the grid shows its own indicator.
                            viewmodel.ShowLoader = !_gridview.IsRefreshing;
                            viewmodel.ShowStatus = false;
                            viewmodel.Status = "";
                            break;
                        case DataSourceViewModel<T>.ItemsStatus.Error:
                            viewmodel.ShowLoader = false;
                            viewmodel.ShowStatus = true;
                            // Shows the message that ErrorMessages gives for the loading
                            // exception.
                            viewmodel.Status = ErrorMessages.GetErrorMessageForException(DatasourceViewModel.LoadingException);
                            break;
                        // Every status other than Loading and Error hides both the loader and the
                        // status text.
                        default:
                            viewmodel.ShowLoader = false;
                            viewmodel.ShowStatus = false;
                            viewmodel.Status = "";
                            break;
                    }
                }
            };

            _gridview.ItemsSource = DatasourceViewModel.DisplayedItems;
            _gridview.Columns = viewmodel.Columns;
            _gridview.RowHeight = viewmodel.RowHeight;
            _gridview.CellPageReference = viewmodel.CellPageReference;
            _gridview.IsPullToRefreshEnabled = viewmodel.EnablePullToRefresh;

            // Removing before adding keeps exactly one handler when the context changes again.
            _gridview.Refreshed -= _gridview_Refreshed;
            _gridview.Refreshed += _gridview_Refreshed;
            _gridview.ItemTapped -= _gridview_ItemTapped;
            _gridview.ItemTapped += _gridview_ItemTapped;

            _loader.BindingContext = viewmodel;
            _loader.SetBinding(VisualElement.IsVisibleProperty, "ShowLoader");
            _statusLabel.BindingContext = viewmodel;
            _statusLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "Status");
            _statusLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowStatus");

            // Started without awaiting, so the view shows the loader while items load off the
            // calling thread.
            Task.Run(async () =>
            {
                await DatasourceViewModel.LoadAsync();
            });
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // Copies the control's width into the grid each time the bounds change.
            _gridview.WidthRequest = Width;
        }

        private void _gridview_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Looks the view model up again at tap time. With no tapped action set, the tap is
            // ignored.
            GetGridViewModel().ItemTappedAction?.Execute(this, e.Item);
        }

        private void _gridview_Refreshed(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                // Passes true to LoadAsync, unlike the first load in OnContextChanged, which calls
                // it with no argument.
                await DatasourceViewModel.LoadAsync(true);
            });
        }
    }
}
