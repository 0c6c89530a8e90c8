using System;
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	/// <summary>
	/// Drop-down whose options are copied once from the view model and whose selection binds to
	/// SelectedOptionIndex.
	/// </summary>
	[Control ("tortezo.combobox", Title = "ComboBox", CreatesNativeView = true, HexColor="#55138D")]
	public class ComboBox : Control, IEditable
	{
		protected Picker _picker;

		[ViewModel]
		public ComboBoxViewModel ViewModel { get; set; }

		protected override View CreateView (){
			_picker = new Picker ();
			return _picker;
		}

		protected override void OnContextChanged (object context){
			SetBinding (_picker, Picker.TitleProperty, "Title");
			SetBinding (_picker, Picker.TextColorProperty, "TextColor");
			// Options are added before binding the selected index so the bound index refers to an
			// existing entry; a repeated context change finds them there and adds none.
			if (ViewModel.Options != null && _picker.Items.Count == 0) {
				foreach (var opt in ViewModel.Options) {
					_picker.Items.Add (opt);
				}
			}
			SetBinding (_picker, Picker.SelectedIndexProperty, "SelectedOptionIndex");
            _picker.FontFamily = FontsService.GetFont(false, false);
        }

		public string GetKey (){
			return ViewModel.Name;
		}

		public string GetValue (){
			throw new NotImplementedException ();
		}
	}
}
