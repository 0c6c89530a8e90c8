/*
 * Base view model that raises property-change notifications for bindings, with a switch that
 * silences them while disabled.
 */
using System.ComponentModel;

namespace Tortezo.Mobile
{
	public class BaseViewModel : INotifyPropertyChanged
	{
		public Xamarin.Forms.Page XamarinPage { get; set; }
		public Page TortezoPage { get; set; }

		bool _propertyChangedEnabled = true;

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			// While disabled, notifications are dropped rather than queued, so re-enabling does
			// not replay missed changes.
			if (_propertyChangedEnabled)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public void EnablePropertyChanged()
		{
			_propertyChangedEnabled = true;
		}

		public void DisablePropertyChanged()
		{
			_propertyChangedEnabled = false;
		}
	}
}
