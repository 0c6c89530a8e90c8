using System;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	[Tortezo.Mobile.Attributes.Control("tortezo.mediapicker", 1, "Media Picker", true, "#ED66AA")]
	public class MediaPicker : Control, IEditable
	{
		MediaPickerView _button;
		TapGestureRecognizer _tapGestureRecognizer;

		[Tortezo.Mobile.Attributes.ViewModel] public MediaPickerViewModel ViewModel { get; set; }

		protected override View CreateView()
		{
			_button = new MediaPickerView();
			return _button;
		}

		protected override void OnContextChanged(object context)
		{
			_button.Aspect = ViewModel.Aspect;
			_button.NormalImage = ViewModel.NormalImageResource.ToImageSource();
			_button.PressedImage = ViewModel.PressedImageResource.ToImageSource();
			// Both the view's own click callback and a tap gesture route to the same picker call;
			// the recognizer of an earlier context change is removed first, so one tap picks once.
			_button.Clicked = new System.Action(() => { Click(); });
			var tapCommand = new Command(() => { Click(); });
			_button.GestureRecognizers.Remove(_tapGestureRecognizer);
			_tapGestureRecognizer = new TapGestureRecognizer { Command = tapCommand };
			_button.GestureRecognizers.Add(_tapGestureRecognizer);

			// Two-way binding writes the picked file path back to the view model, which GetValue
			// then returns.
			SetBinding(_button, MediaPickerView.CurrentFilePathProperty, "CurrentFilePath", mode: BindingMode.TwoWay);
		}

		void Click()
		{
			ViewModel.PickMedia(_button);
		}


		public string GetKey()
		{
			return ViewModel.Name;
		}

		public string GetValue()
		{
			return ViewModel.CurrentFilePath;
		}
	}
}
