/*
 * Loads items from a data source, optionally sorts them by a key, and copies the result into two
 * observable collections on the main thread. Progress is reported through Status and failures
 * through LoadingException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	public class DataSourceViewModel<T> : BaseViewModel
	{
		public enum ItemsStatus
		{
			None,
			Loading,
			Loaded,
			Error
		}

		DataSource<T> _datasource;
		ItemsStatus _status;

		public ObservableRangeCollection<T> AllItems { get; set; }
		public ObservableRangeCollection<T> DisplayedItems { get; set; }

		public Func<T, object> OrderByFunc { get; set; }
		public bool OrderDesc { get; set; }

		public ItemsStatus Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
				OnPropertyChanged("Status");
			}
		}
		public Exception LoadingException { get; set; }

		/// <summary>
		/// Without a data source, LoadAsync does nothing and Status stays None.
		/// </summary>
		public DataSourceViewModel()
		{
			AllItems = new ObservableRangeCollection<T>();
			DisplayedItems = new ObservableRangeCollection<T>();
			Status = ItemsStatus.None;
		}

		public DataSourceViewModel(DataSource<T> datasource, Func<T, object> orderByFunc = null)
		{
			OrderByFunc = orderByFunc;
			_datasource = datasource;

			AllItems = new ObservableRangeCollection<T>();
			DisplayedItems = new ObservableRangeCollection<T>();
			Status = ItemsStatus.None;
		}

		public async Task LoadAsync(bool forceRefresh = false)
		{
			// Status works as a reentrancy guard, so a call made while a load is running returns
			// at once.
			if (Status != ItemsStatus.Loading && _datasource != null)
			{
				LoadingException = null;
				Status = ItemsStatus.Loading;
				try
				{
					var items = await _datasource.LoadAsync(forceRefresh);

					// Sorting runs before the main-thread hop, and ToList fixes the ordering once.
					if (OrderByFunc != null)
					{
						if (OrderDesc)
							items = items.OrderByDescending(OrderByFunc).ToList();
						else
							items = items.OrderBy(OrderByFunc).ToList();
					}

					// Status becomes Loaded only when this posted action runs, so the guard holds
					// until the collections are filled.
					Device.BeginInvokeOnMainThread(() =>
					{
						DisplayedItems.Clear();
						if (items != null)
							DisplayedItems.AddRange(items);

						AllItems.Clear();
						if (items != null)
							AllItems.AddRange(items);
						Status = ItemsStatus.Loaded;
					});
				}
				catch (Exception ex)
				{
					// Errors from loading or sorting land here, but errors inside the posted
					// action do not.
					LoadingException = ex;
					Status = ItemsStatus.Error;
				}
			}
		}
	}
}
