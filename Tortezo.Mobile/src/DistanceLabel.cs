/*
 * Label that shows the distance from the device's current position to the view model's Latitude
 * and Longitude. After the base label is set up, a background task fetches the position and
 * formats the distance in kilometres into the translated DistanceFormat. On any failure it uses
 * the translated ErrorMessage instead. The text is then set on both the label and the view model
 * on the main thread.
 */
using System.Threading.Tasks;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	[Control ("tortezo.distancelabel", Title = "Distance Label", CreatesNativeView = true, NeedsGestureRecognizers = false, HexColor="#F7F181")]
	public class DistanceLabel : Label
	{
		[ViewModel]
		public new DistanceLabelViewModel ViewModel { get; set; }

		protected override void OnContextChanged (object context)
		{
			// Hands the distance view model to the base Label before base setup runs, since this
			// property hides the base one.
			base.ViewModel = ViewModel;
			base.OnContextChanged (context);
            _label.FontFamily = FontsService.GetFont(ViewModel.Bold, ViewModel.Italic);
            Device.BeginInvokeOnMainThread (() => {
				Task.Run (async () => {
					string text = null;
					try
					{
	                    var position = await Geolocator.GetPositionAsync(false);
	                    double distance = TortezoPosition.DistanceInKM(position.Latitude, position.Longitude, ViewModel.Latitude, ViewModel.Longitude);
	                    string formatted = DistanceFormatterService.GetFormattedDistance(distance);
						text = string.Format (i18n.Translate (ViewModel.DistanceFormat), formatted);
					}
					catch (System.Exception ex)
					{
						Logger.Debug ("**************** " + ex.Message + " " + ex.StackTrace);
						text = i18n.Translate (ViewModel.ErrorMessage);
					}

					Device.BeginInvokeOnMainThread (() => {
						_label.Text = text;
						ViewModel.Text = text;
					});
				});
			});
		}
	}
}
