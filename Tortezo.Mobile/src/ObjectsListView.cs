/*
 * Exposes a list control for plain objects whose items come from its view model's Items
 * collection, which is wrapped in an ObjectsDataSource.
 */
using System;
using Tortezo.Mobile.Attributes;
using System.Collections.Generic;


namespace Tortezo.Mobile
{
	[Control("tortezo.objectslistview", 1, "List (objects)", true, "#AABBCC")]
	public class ObjectsListView : ListView<Object>
	{
		[ViewModel]
		public ObjectsListViewModel ViewModel { get; set; }
		public ObjectsListView()
		{}

		public override ListViewViewModel GetListViewModel()
		{
			return ViewModel;
		}

		public override void OnDataChanged()
		{
			base.OnDataChanged();
		}

		public override DataSource<object> GetDataSource(ListView<object> listview)
		{
			// A null Items value becomes an empty list, so the data source always receives a list.
			if (ViewModel.Items == null)
				return new ObjectsDataSource(new List<object>());
			else return new ObjectsDataSource(ViewModel.Items);
		}
	}
}
