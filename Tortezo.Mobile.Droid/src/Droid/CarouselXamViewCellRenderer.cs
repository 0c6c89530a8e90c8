/*
 * Hosts a Xamarin.Forms ViewCell inside an Android view. GetCellCore casts the cell to ViewCell,
 * creates a platform renderer for its View and wraps that renderer in
 * CarouselXamViewCellContainer. The container adds the renderer's native view as its child. On
 * each Android layout pass, it lays out the Forms element to the container's own size.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Runtime;
using AndroidX.ViewPager.Widget;
using Android.Views;


namespace Tortezo.Mobile.Droid
{
    public class CarouselXamViewCellRenderer : CellRenderer
    {
        public CarouselXamViewCellRenderer()
        {
        }

        protected override Android.Views.View GetCellCore(Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
        {
            // Any cell that is not a ViewCell throws InvalidCastException here.
            var formsCell = (ViewCell)item;
            var renderer = Platform.CreateRenderer(formsCell.View);
            return new CarouselXamViewCellContainer(context, renderer, formsCell, parent);
        }

        public class CarouselXamViewCellContainer : ViewGroup
        {
            IVisualElementRenderer _renderer;
            Android.Views.View _parent;
            ViewCell _viewCell;

            public CarouselXamViewCellContainer(Context context, IVisualElementRenderer renderer, ViewCell viewCell, Android.Views.View parent) : base(context)
            {
                _renderer = renderer;
                _parent = parent;
                _viewCell = viewCell;
                AddView(renderer.ViewGroup);
            }

            protected override void OnLayout(bool changed, int l, int t, int r, int b)
            {
                // Android passes bounds in pixels, but Forms layout uses device-independent units,
                // so at density 2 an r - l of 720 px becomes a width of 360.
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
