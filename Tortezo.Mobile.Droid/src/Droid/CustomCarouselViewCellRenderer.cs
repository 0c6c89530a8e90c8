/*
 * Wraps a Xamarin.Forms ViewCell in an Android view for the carousel adapters. GetCellCore casts
 * the cell to ViewCell, creates a renderer for its View and places the renderer's native view in
 * CustomCarouselViewCellContainer. On each layout pass the container sizes the Forms element to
 * its own bounds, converted from pixels to Forms units. Dispose drops the held references when
 * disposing is true.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Tortezo.Mobile.Droid
{
    public class CustomCarouselViewCellRenderer : CellRenderer
    {
        protected override Android.Views.View GetCellCore(Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
        {
            // The adapters pass a TemplateViewCell here; a cell that is not a ViewCell throws
            // InvalidCastException.
            var formsCell = (ViewCell)item;
            var renderer = Platform.CreateRenderer(formsCell.View);
            return new CustomCarouselViewCellContainer(context, renderer, formsCell, parent);
        }

        public class CustomCarouselViewCellContainer : ViewGroup
        {
            IVisualElementRenderer _renderer;
            Android.Views.View _parent;
            ViewCell _viewCell;

            public CustomCarouselViewCellContainer(Context context, IVisualElementRenderer renderer, ViewCell viewCell, Android.Views.View parent) : base(context)
            {
                _renderer = renderer;
                _parent = parent;
                _viewCell = viewCell;
                AddView(renderer.ViewGroup);
            }

            protected override void OnLayout(bool changed, int l, int t, int r, int b)
            {
                _renderer.Element.Layout(new Rectangle(0, 0, Context.FromPixels(r - l), Context.FromPixels(b - t)));
                _renderer.UpdateLayout();
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (disposing)
                {
                    _renderer = null;
                    _parent = null;
                    _viewCell = null;
                }
            }
        }
    }
}
