/*
 * Hosts the controls of a referenced page inside a stack layout and serves as their parent for
 * lookups. CreateView builds the stack and an empty control list, and OnContextChanged stores the
 * context and binds the layout properties. Each bounds change then rebuilds, on the main thread,
 * an absolute layout into which the renderer draws the referenced page's controls with that
 * context.
 */
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	/// <summary>
	/// V2 StackPanel
	/// </summary>
	[ControlAttribute("tortezo.v2.stackpanel", 1, "V2 - StackPanel", true, "#07147e")]
	public class V2StackPanel : Control, IControlParent
	{
		/// <summary>
		/// View model of StackPanel
		/// </summary>
		[ViewModel]
		public V2StackPanelViewModel ViewModel { get; set; }

		AbsoluteLayout _content;
		StackLayout _stackLayout;

		protected override View CreateView()
		{
			_stackLayout = new StackLayout();
			Controls = new List<Control>();
			return _stackLayout;
		}

		protected override void OnContextChanged(object context)
		{
			Context = context;

			SetBinding(_stackLayout, VisualElement.FlowDirectionProperty, "FlowDirection");
			SetBinding(_stackLayout, StackLayout.OrientationProperty, "Orientation");
			_stackLayout.VerticalOptions = new LayoutOptions(ViewModel.VerticalLayoutAlignment, ViewModel.VerticalLayoutExpands);
			_stackLayout.HorizontalOptions = new LayoutOptions(ViewModel.HorizontalLayoutAlignment, ViewModel.HorizontalLayoutExpands);
			_stackLayout.BackgroundColor = Color.Transparent;
		}

		public override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// Content is rebuilt on every bounds change, using the Context stored by
			// OnContextChanged.
			LoadContent(Context);
		}

		protected void LoadContent(object context)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				// Controls from an earlier load are disposed and cleared before a new absolute
				// layout replaces the stack's children.
				foreach (Control control in Controls)
					control.Dispose();

				Controls.Clear();

				_content = new AbsoluteLayout { WidthRequest = _stackLayout.WidthRequest };
				_stackLayout.Children.Clear();
				_stackLayout.Children.Add(_content);
				_content.BackgroundColor = Color.Transparent;

				if (ViewModel.PageReference != null)
				{
					// get the reference page and render all the controls
					var page = ViewModel.PageReference.GetPage();
					if (page != null)
						TortezoMobile.Renderer.RenderComponentControlsToLayout(page.Controls, this, _content, context);
				}
			});
		}

		public List<Control> Controls { get; set; }

		public Control FindControlById(Guid id)
		{
			// A control matches on its own id or on its components control's parent id, so a
			// lookup by a parent id returns that parent's first child.
			return Controls.FirstOrDefault(c => c.Id == id || (c.ComponentsControl.ParentControlId.HasValue && c.ComponentsControl.ParentControlId.Value == id));
		}

		public void ForceLayout()
		{
			TortezoMobile.Renderer.RenderControlsToLayout(Controls, _content, Context);
		}

		public Rectangle Bounds { get; set; }

		public string GetViewModelType()
		{
			return this.Parent.GetViewModelType();
		}
	}
}
