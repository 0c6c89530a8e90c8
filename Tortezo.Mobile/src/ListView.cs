/*
 * Builds a list control with a loading indicator and a status label layered over it. CreateView
 * creates the layout, loader and label, and OnContextChanged, which depends on all three already
 * existing, builds the list and stacks the three in the layout. OnContextChanged also wires a
 * data-source view model whose status changes set ShowLoader, ShowStatus and Status on the list
 * view model, and the loader and label are bound to those properties. Subclasses supply the list
 * view model, the data source and an optional ordering function, and OnBoundsChanged rebuilds the
 * item template from the control's current bounds.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Tortezo.Mobile.Services;

namespace Tortezo.Mobile
{
	public abstract class ListView<T> : Control
	{
		protected V2CustomListView _listview;

		protected RelativeLayout _layout;

		protected Xamarin.Forms.ActivityIndicator _loader;

		protected Xamarin.Forms.Label _statusLabel;

		protected CellTemplate _cellTemplate { get; set; }

		public DataSourceViewModel<T> DatasourceViewModel { get; set; }

        protected override View CreateView()
        {
            // define the layout
            _layout = new RelativeLayout();

            // create the loader
            _loader = new Xamarin.Forms.ActivityIndicator();

            // create the status label
            _statusLabel = new Xamarin.Forms.Label();

			try
			{
				// If the colour string cannot be parsed, the exception is swallowed and the label
				// keeps its default text colour.
				_statusLabel.TextColor = Color.FromHex(TortezoMobile.Application.BarTextColor);
			}catch(Exception){}

			_statusLabel.HorizontalTextAlignment = TextAlignment.Center;
			_statusLabel.VerticalTextAlignment = TextAlignment.Center;
			Device.BeginInvokeOnMainThread (() => {
				_statusLabel.FontSize = 14;
			});
			
			return _layout;
		}

		protected override void OnContextChanged(object context)
		{
			var viewmodel = GetListViewModel();

			// The list is rebuilt on every context change because its caching strategy comes from
			// the list view model.
			_listview = new V2CustomListView(viewmodel.CachingStrategy);
			_listview.IsPullToRefreshEnabled = viewmodel.EnablePullToRefresh;

			_listview.BackgroundColor = Color.Transparent;

			if (viewmodel.AutoSizeRows)
			{
				_listview.HasUnevenRows = true;
				// A row height of -1 lets each cell size itself, while EstimatedRowHeight still
				// gives the list a starting guess.
				_listview.RowHeight = -1;
			}
			else
			{
				_listview.HasUnevenRows = false; 
				_listview.RowHeight = viewmodel.RowHeight;
			}
			_listview.EstimatedRowHeight = viewmodel.RowHeight;

			// Clearing first means a second context change replaces the old list, loader and label
			// instead of adding duplicates.
			_layout.Children.Clear();
			_layout.Children.Add(_listview,
				Constraint.Constant(0),
				Constraint.Constant(0),
				Constraint.RelativeToParent((p) => { return p.Width; }),
				Constraint.RelativeToParent((p) => { return p.Height; })
				);

			// The 44x44 loader is centred; for a 400-wide parent its left edge is 400 * .5 - 22 =
			// 178, so it spans 178 to 222.
			_layout.Children.Add(_loader,
				Constraint.RelativeToParent((p) => { return p.Width * .5 - 22; }),
				Constraint.RelativeToParent((p) => { return p.Height * .5 - 22; }),
				Constraint.Constant(44),
				Constraint.Constant(44)
				);

			// The label spans the middle 70% of the width and is 80 high around the vertical
			// centre; for a 400-wide parent it starts at x 60 and is 280 wide.
			_layout.Children.Add(_statusLabel,
				Constraint.RelativeToParent((p) => { return p.Width * .15; }),
				Constraint.RelativeToParent((p) => { return p.Height * .5 - 40; }),
				Constraint.RelativeToParent((p) => { return p.Width * .7; }),
				Constraint.Constant(80)
				);

			if (viewmodel.HideSeparator)
			{
				_listview.SeparatorVisibility = SeparatorVisibility.None;
			}else{
				_listview.SeparatorVisibility = SeparatorVisibility.Default;
				_listview.SeparatorColor = viewmodel.SeparatorColor;
			}

			// assign a datasource
			var dataSource = GetDataSource(this);

			DatasourceViewModel = new DataSourceViewModel<T>(dataSource, GetOrderByFunc());

			// When the full collection holds exactly one item and AutoNavigate is set, that item
			// is opened at once, replacing the current page.
			DatasourceViewModel.AllItems.CollectionChanged +=	(sender, e) => 
			{
				Logger.Debug("************ auto navigate " + viewmodel.AutoNavigate + " nb items : " + DatasourceViewModel.AllItems.Count);
				if (DatasourceViewModel.AllItems != null && DatasourceViewModel.AllItems.Count == 1 && viewmodel.AutoNavigate)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						if (viewmodel.ItemTappedAction != null)
						{
							// action creation
							var action = new Action()
							{
								CanExecute = viewmodel.ItemTappedAction.CanExecute,
								IsExecuting = viewmodel.ItemTappedAction.IsExecuting,
								TortezoPage = viewmodel.ItemTappedAction.TortezoPage,
								Parameters = viewmodel.ItemTappedAction.Parameters.ToList(),
								Type = viewmodel.ItemTappedAction.Type,
								XamarinPage = viewmodel.ItemTappedAction.XamarinPage
							};

							// Replace current with parameter
							action.Parameters.RemoveAll(p => (p.Key == Action.TypeReplaceCurrentPageParam));
							// Removing any existing entry first keeps exactly one
							// replace-current-page parameter.
							action.Parameters.Add(new Action.Parameter()
							{
								Key = Action.TypeReplaceCurrentPageParam,
								Value = "True"
							});

							action.Execute(this, DatasourceViewModel.AllItems.First());
						}
					});
				}
			};

            // bind datasource viewmodel
            DatasourceViewModel.PropertyChanged+=  (sender,args) => {

				if (args.PropertyName == nameof(DatasourceViewModel.Status))
				{
					switch (DatasourceViewModel.Status)
					{ 
						case DataSourceViewModel<T>.ItemsStatus.None:
							viewmodel.ShowLoader = false;
							viewmodel.ShowStatus = false;
							viewmodel.Status = "";
							break;

						case DataSourceViewModel<T>.ItemsStatus.Loading:
							// During pull-to-refresh the list shows its own refresh indicator, so
							// the centred loader stays hidden.
							viewmodel.ShowLoader = !_listview.IsRefreshing; // don not show loader on refreshing
							viewmodel.ShowStatus = false;
							viewmodel.Status = "";
							break;

						case DataSourceViewModel<T>.ItemsStatus.Loaded:
							viewmodel.ShowLoader = false;
							viewmodel.ShowStatus = false;
							viewmodel.Status = "";
							OnDataChanged();
							break;

						case DataSourceViewModel<T>.ItemsStatus.Error:
							viewmodel.ShowLoader = false;
							viewmodel.ShowStatus = true;
							viewmodel.Status = ErrorMessages.GetErrorMessageForException(DatasourceViewModel.LoadingException);
							break;
					}
				
				}
			};

			// Loading runs off the UI thread; it starts once the handlers above are attached, so
			// no early change is raised before they exist.
			Task.Run(async () =>
			{ 
				await DatasourceViewModel.LoadAsync();
			});

			// The list shows DisplayedItems, while auto-navigation counts AllItems.
			_listview.ItemsSource = DatasourceViewModel.DisplayedItems;

			_listview.Refreshing +=  (a, b) =>
			{
				// The reload runs off the UI thread, and EndRefresh is called on the main thread
				// even when LoadAsync throws, so the refresh spinner always stops.
				Task.Run(async () => {

					try
					{
						await DatasourceViewModel.LoadAsync(true);
					}
					catch (Exception)
					{
					}  
					Device.BeginInvokeOnMainThread(() =>
					{
						_listview.EndRefresh();
					});
				});


			};

			_listview.ItemTapped += (sender, arg) =>
			{ 
				if (viewmodel.ItemTappedAction != null)
				{
					// get the tapped object
					object item = arg.Item;
					GetListViewModel().ItemTappedAction.Execute(this, item);
				}
				// Clearing the selection keeps the tapped row from staying highlighted.
				_listview.SelectedItem = null;
			};

			// The empty rectangle is a placeholder; OnBoundsChanged replaces this template with
			// one sized to the control.
			_cellTemplate = new CellTemplate(context, viewmodel.CellPageReference.GetPage(), new Rectangle());

			_listview.ItemTemplate = new DataTemplate(() =>
			{   
				// Each created cell shares the same CellTemplate instance.
				return new CellTemplate.TemplateViewCell(_cellTemplate, context); 
			});

			_loader.IsRunning = true;

			_loader.BindingContext = viewmodel;
			// These string bindings require the list view model to expose ShowLoader, Status and
			// ShowStatus properties.
			_loader.SetBinding(VisualElement.IsVisibleProperty, "ShowLoader");

			_statusLabel.BindingContext = viewmodel;
			_statusLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "Status");
			_statusLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowStatus");

        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            var viewmodel = GetListViewModel();

            // This needs _listview, so it assumes OnContextChanged has run. With AutoSizeRows the
            // row height passed here is -1.
            var cellTemplate = new CellTemplate(this.Context, viewmodel.CellPageReference.GetPage(), new Rectangle(X, Y, Width, _listview.RowHeight));

			_listview.ItemTemplate = new DataTemplate(() =>
			{
				return new CellTemplate.TemplateViewCell(cellTemplate, this.Context);
			});
		}

        public abstract ListViewViewModel GetListViewModel();


        public abstract DataSource<T> GetDataSource(ListView<T> listview);

        /// <summary>
        /// Subclasses can return a key selector, which is passed to DataSourceViewModel as its
        /// ordering function.
        /// </summary>
        public virtual Func<T, object> GetOrderByFunc()
        {
            return null;
        }

        public virtual void OnDataChanged()
        {

        }

        public DataSourceViewModel<T> GetDataSourceViewModel()
        {
            return DatasourceViewModel;
        }

        /// <summary>
        /// Before the first context change there is no data-source view model, so the call does
        /// nothing.
        /// </summary>
        public async void RefreshAsync(bool force = false)
        {
            if (DatasourceViewModel != null)
                await DatasourceViewModel.LoadAsync(force);
        }
    }
}
