using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	/// <summary>
	/// V2 Slider
	/// </summary>
	[ControlAttribute("tortezo.slider", 1, "V2 - Slider", false, "#41b627")]
	[ControlRestrictedApp("ecee4ecf-11c0-43b8-bffa-70dd675a3af8")]
	public class V2Slider : Control
	{
		/// <summary>
		/// View model of Slider
		/// </summary>
		[ViewModel]
		public V2SliderViewModel ViewModel { get; set; }

		Slider _slider;

		/// <summary>
		/// The slider is created once here; OnContextChanged only binds it, so it relies on
		/// CreateView having run first.
		/// </summary>
		protected override View CreateView()
		{
			_slider = new Slider();
			return _slider;
		}

		protected override void OnContextChanged(object context)
		{
			// Bindings are by property name on the context, so renaming a view model property
			// silently breaks the binding. The range is bound before the value, and its maximum
			// first, so a value or minimum above the slider's default maximum of 1 is not clamped
			// or refused.
			SetBinding(_slider, Slider.MaximumProperty, "Maximum");
			SetBinding(_slider, Slider.MinimumProperty, "Minimum");
			SetBinding(_slider, Slider.ValueProperty, "Value");
			SetBinding(_slider, Slider.ThumbColorProperty, "ThumbColor");
			SetBinding(_slider, Slider.ThumbImageProperty, "ThumbImage");
		}
	}
}
