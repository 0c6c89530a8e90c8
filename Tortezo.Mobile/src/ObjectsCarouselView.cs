/*
 * Carousel of plain objects: it supplies its own view model to the generic carousel base and wraps
 * ViewModel.Items in an ObjectsDataSource, using an empty list when Items is null.
 */
using Xamarin.Forms;
using Tortezo.Mobile.Attributes;
using System.Collections.Generic;

namespace Tortezo.Mobile
{
	[Control ("tortezo.objectscarouselview", Title = "Carousel (objects)", CreatesNativeView = true, NeedsGestureRecognizers = false, HexColor="#FD9CF9")]
	public class ObjectsCarouselView : CarouselView<object>
	{
		[ViewModel]
		public ObjectsCarouselViewModel ViewModel { get; set; }

		public override DataSource<object> GetDataSource(CarouselView<object> carousel){
			if (ViewModel.Items == null) {
				return new ObjectsDataSource (items: new List<object> ());
			}
			return new ObjectsDataSource(items: ViewModel.Items);
		}

		public override CarouselViewViewModel GetCarouselViewModel(){
			return this.ViewModel;
		}
		
	}
}
