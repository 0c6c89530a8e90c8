/*
 * Builds a navigation toolbar in a relative layout: a left button, a centred logo and title, and
 * up to three right buttons, all sized from the device's navigation bar height and placed below
 * the status bar. CreateView creates the fixed views and reads both heights once. OnContextChanged
 * rebuilds the layout's children, binds their text, colors, fonts and images to the context, and
 * creates the right buttons from the view model. Left-button clicks go through OnButtonClicked to
 * ButtonLeftAction, and each right button runs its own model's Action.
 */
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	/// <summary>
	/// Toolbar V2
	/// </summary>
	[ControlAttribute("tortezo.v2.toolbar", 1, "V2 - Toolbar", true, "#f402c0")]
	public class V2Toolbar : Control
	{
		/// <summary>
		/// View model of Toolbar
		/// </summary>
		[ViewModel]
		public V2ToolbarViewModel ViewModel { get; set; }

		RelativeLayout _layout;
		ButtonView _buttonLeft;
		RoundedImageView _logoImage;
		LabelView _titleLabel;
		protected i18nStringConverter _converter;
		List<ButtonView> _rightsButtons;

		/// <summary>
		/// Both heights are read once from DisplayService in CreateView and drive every size and
		/// position below.
		/// </summary>
		double _navBarHeight;
		double _statusBarHeight;

		protected override View CreateView()
		{
			_rightsButtons = new List<ButtonView>();

			_layout = new RelativeLayout();
			_buttonLeft = new ButtonView();
			_logoImage = new RoundedImageView();
			_titleLabel = new LabelView();

			_navBarHeight = DisplayService.GetNavigationBarHeight();
			_statusBarHeight = DisplayService.GetStatusBarHeight();

			// make the toolbar not overlap the status bar
			RequestHeight = _navBarHeight;
			// Requests a height equal to the navigation bar and a top offset equal to the status
			// bar height.
			RequestY = _statusBarHeight;

			return _layout;
		}

		protected override void OnContextChanged(object context)
		{
			// Children are added on every context change, after clearing those of an earlier one,
			// and the right buttons are made anew.
			_layout.Children.Clear();
			_rightsButtons.Clear();
			// The left button is a square at x 8, y 4 with side navBarHeight - 8; with a bar 56
			// high it is 48 by 48, leaving 4 above and below.
			_layout.Children.Add(
				_buttonLeft,
				Constraint.Constant(8),
				Constraint.Constant(4),
				Constraint.Constant(_navBarHeight - 8),
				Constraint.Constant(_navBarHeight - 8));

			// Logo and title take the same 100-wide box centred on the parent's width (x = width/2
			// - 50), so they overlap.
			_layout.Children.Add(
				_logoImage,
				Constraint.RelativeToParent((p) => { return p.Width / 2 - 50; }),
				Constraint.Constant(4),
				Constraint.Constant(100),
				Constraint.Constant(_navBarHeight - 8));

			_layout.Children.Add(
				_titleLabel,
				Constraint.RelativeToParent((p) => { return p.Width / 2 - 50; }),
				Constraint.Constant(4),
				Constraint.Constant(100),
				Constraint.Constant(_navBarHeight - 8));

			// Only the first three right buttons of the view model are shown.
			if (ViewModel.RightsButtons != null && ViewModel.RightsButtons.Count() > 0)
				foreach (ToolbarButtonViewModel model in ViewModel.RightsButtons.Take(3))
				{
					var buttonR = new ButtonView();
					SetBindingButton(buttonR, model);
					_rightsButtons.Add(buttonR);
					// n is copied per iteration so each constraint keeps its own slot: with width
					// 400 and bar height 56, button 1 sits at x 340 and button 2 at x 284, each 48
					// wide.
					int n = _rightsButtons.Count;
					_layout.Children.Add(
						buttonR,
						Constraint.RelativeToParent((p) => { return p.Width - n * _navBarHeight - 4; }),
						Constraint.Constant(4),
						Constraint.Constant(_navBarHeight - 8),
						Constraint.Constant(_navBarHeight - 8));
				}

			SetBinding(_buttonLeft, Xamarin.Forms.Button.FontSizeProperty, "FontSize", BindingMode.TwoWay);
			SetBinding(_buttonLeft, Xamarin.Forms.Button.TextColorProperty, "TextColor", BindingMode.TwoWay);
			SetBinding(_buttonLeft, Xamarin.Forms.Button.TextProperty, "ButtonLeftText", BindingMode.Default, new i18nStringConverter(ViewModel.Case));
			SetBinding(_buttonLeft, ButtonView.AppResourceReferenceProperty, "ButtonLeftImage", BindingMode.TwoWay);
			_buttonLeft.Orientation = ImageOrientation.Left;
			_buttonLeft.ImageHeightRequest = (int)(_navBarHeight - 8);
			_buttonLeft.ImageWidthRequest = (int)(_navBarHeight - 8);
			// Removing before adding keeps a single handler on the reused left button across
			// repeated context changes.
			_buttonLeft.Clicked -= _button_Clicked;
			_buttonLeft.Clicked += _button_Clicked;
			if (ViewModel.Bold)
				_buttonLeft.FontAttributes |= FontAttributes.Bold;
			if (ViewModel.Italic)
				_buttonLeft.FontAttributes |= FontAttributes.Italic;
			_buttonLeft.FontFamily = FontsService.GetFont(ViewModel.Bold, ViewModel.Italic);

			_converter = new i18nStringConverter(ViewModel.Case);

			SetBinding(_titleLabel, Xamarin.Forms.Label.TextProperty, "Title", BindingMode.Default, _converter);
			SetBinding(_titleLabel, Xamarin.Forms.Label.TextColorProperty, "TextColor", BindingMode.Default);
			SetBinding(_titleLabel, Xamarin.Forms.Label.FontSizeProperty, "FontSize", BindingMode.Default);
			_titleLabel.VerticalTextAlignment = TextAlignment.Center;
			_titleLabel.HorizontalTextAlignment = TextAlignment.Center;
			// Without a FontFamily in the view model, the title takes the service font for the
			// Bold and Italic flags; otherwise it binds FontFamily.
			if (ViewModel.FontFamily == null)
				_titleLabel.FontFamily = FontsService.GetFont(ViewModel.Bold, ViewModel.Italic);
			else SetBinding(_titleLabel, Xamarin.Forms.Label.FontFamilyProperty, "FontFamily", BindingMode.Default);

			SetBinding(_logoImage, Xamarin.Forms.Image.SourceProperty, "Logo", BindingMode.TwoWay, new AppResSourceValueConverter());
			_logoImage.Aspect = Aspect.AspectFit;
		}

		public void SetBindingButton(ButtonView button, ToolbarButtonViewModel model)
		{
			SetBinding(button, Xamarin.Forms.Button.FontSizeProperty, "FontSize", BindingMode.TwoWay);
			SetBinding(button, Xamarin.Forms.Button.TextColorProperty, "TextColor", BindingMode.TwoWay);
			SetBinding(button, Xamarin.Forms.Button.TextProperty, "Text", BindingMode.Default, new i18nStringConverter(ViewModel.Case));
			SetBinding(button, ButtonView.AppResourceReferenceProperty, "Image", BindingMode.TwoWay);
			button.Orientation = ImageOrientation.Left;
			button.ImageHeightRequest = (int)(_navBarHeight - 8);
			button.ImageWidthRequest = (int)(_navBarHeight - 8);

			button.Text = model.Text;
			button.ImageAppResourceReference = model.Image;
			button.TextColor = model.TextColor;
			button.FontSize = model.FontSize;
			button.BackgroundColor = Color.Transparent;

			// Right buttons pass this toolbar and a null context to their action, while the left
			// button passes the parent's context.
			button.Clicked += (s, ea) =>
			{
				model.Action.Execute(this, null);
			};

			if (ViewModel.Bold)
				button.FontAttributes |= FontAttributes.Bold;
			if (ViewModel.Italic)
				button.FontAttributes |= FontAttributes.Italic;
			button.FontFamily = FontsService.GetFont(ViewModel.Bold, ViewModel.Italic);
		}

		private void _button_Clicked(object sender, EventArgs e)
		{
			OnButtonClicked();
		}

		/// <summary>
		/// Invoked when the button in the left is clicked. Safe to override.
		/// </summary>
		protected virtual void OnButtonClicked()
		{
			// Nothing runs when ButtonLeftAction is null; otherwise it receives this toolbar and
			// the parent's context.
			var context = Parent.Context;
			if (ViewModel.ButtonLeftAction != null)
				ViewModel.ButtonLeftAction.Execute(this, context);
		}
	}
}
