/*
 * A scrollable control whose content is the controls of a referenced page. They are rendered into
 * an absolute layout inside a CustomScrollView and kept in Controls, so FindControlById and
 * ForceLayout can reach them. Content is loaded only from OnBoundsChanged, and only when the
 * bounds differ from those recorded at the end of the last load. The load itself is queued on the
 * main thread. View-model-type lookups go to the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    [Control("tortezo.scrollview", 1, "Scroll", true, "#348012")]
    public class ScrollView : Control, IControlParent
    {
        private CustomScrollView _scrollView;
        private Xamarin.Forms.AbsoluteLayout _content;

        /// <summary>
        /// Holds the bounds of the last completed load. It starts as the default all-zero
        /// Rectangle, so the first non-zero bounds trigger a load.
        /// </summary>
        private Xamarin.Forms.Rectangle _currentBounds;

        [ViewModel]
        public ScrollViewViewModel ViewModel { get; set; }

        public List<Control> Controls { get; set; }
        public Xamarin.Forms.Rectangle Bounds { get; set; }

        protected override Xamarin.Forms.View CreateView()
        {
            this._scrollView = new CustomScrollView();

            // Controls is created here, so it stays null until CreateView has run.
            this.Controls = new List<Control>();
            return this._scrollView;
        }

        protected override void OnContextChanged(object context)
        {
            // Only stores the context; rendering waits for bounds to be set.
            this.Context = context;
            this._scrollView.BackgroundColor = Xamarin.Forms.Color.Transparent;
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            // A change in position alone also triggers a reload, since X and Y are compared as
            // well as the size.
            if (this._currentBounds.Height != this.Bounds.Height ||
                this._currentBounds.Width != this.Bounds.Width ||
                this._currentBounds.Y != this.Bounds.Y ||
                this._currentBounds.X != this.Bounds.X
            )
            {
                this.LoadContent(this.Context);
            }
        }

        protected void LoadContent(object context)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // The previous children are disposed and removed before the new layout replaces
                // the old one, so Controls only holds the current load's controls.
                foreach (var control in this.Controls)
                {
                    control.Dispose();
                }
                this.Controls.Clear();

                this._content = new Xamarin.Forms.AbsoluteLayout { WidthRequest = this._scrollView.WidthRequest };

                this._scrollView.Content = this._content;
                this._content.BackgroundColor = Xamarin.Forms.Color.Transparent;

                // If there is no page reference, or it does not resolve to a Page, the content
                // stays empty but the bounds are still recorded.
                if (this.ViewModel.PageReference != null && this.ViewModel.PageReference.GetPage() is Components.Page page)
                {
                    TortezoMobile.Renderer.RenderComponentControlsToLayout(
                        parent: this,
                        controls: page.Controls,
                        layout: this._content,
                        context: context);
                }

                this._currentBounds = this.Bounds;
            });
        }

        public Control FindControlById(System.Guid id)
        {
            // Matches a control either by its own Id or by its ParentControlId, returning the
            // first in list order, or null if none match.
            return this.Controls.FirstOrDefault(c => c.Id == id || (c.ComponentsControl.ParentControlId.HasValue && c.ComponentsControl.ParentControlId.Value == id));
        }

        public void ForceLayout()
        {
            // Re-renders the existing controls into the current content layout without recreating
            // them, so it relies on an earlier load having set _content.
            TortezoMobile.Renderer.RenderControlsToLayout(this.Controls, this._content, this.Context);
        }

        public string GetViewModelType()
        {
            return this.Parent.GetViewModelType();
        }
    }
}
