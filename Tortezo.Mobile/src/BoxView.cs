using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Plain box: its colour is the control's background colour, with rounded corners.
    /// </summary>
    [Control("tortezo.boxview", 1, "Box View", true, "#D8D8D8")]
    public class BoxView : Control
    {
        [ViewModel]
        public BoxViewViewModel ViewModel { get; set; }

        protected RoundedBoxView _boxview;

        protected override View CreateView()
        {
            _boxview = new RoundedBoxView();
            return _boxview;
        }

        protected override void OnContextChanged(object context)
        {
            // The view's own background stays transparent so the rounded corners show.
            _boxview.Color = ViewModel.BackgroundColor;
            _boxview.BackgroundColor = Color.Transparent;
            _boxview.CornerRadius = ViewModel.CornerRadius;
        }
    }
}
