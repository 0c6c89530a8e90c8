using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Image that runs its Action with ActionContext when tapped, showing the pressed image while
    /// the platform renderer reports a press.
    /// </summary>
    [Control("tortezo.imagebutton", 1, "Image Button", true, "#F781D8")]
    public class ImageButton : Control
    {
        [ViewModel]
        public ImageButtonViewModel ViewModel { get; set; }

        protected ImageButtonView _button;

        protected override View CreateView()
        {
            _button = new ImageButtonView();
            return _button;
        }

        protected override void OnContextChanged(object context)
        {
            _button.Aspect = ViewModel.Aspect;
            _button.NormalImage = RoundedImageView.TintImageIfNeeded(ViewModel.NormalImageResource?.ToImageSource(), ViewModel.TintColor);
            _button.PressedImage = RoundedImageView.TintImageIfNeeded(ViewModel.PressedImageResource?.ToImageSource(), ViewModel.TintColor);
            // The view's own click callback is replaced, not added to, on each context change.
            _button.Clicked = new System.Action(() =>
            {
                ViewModel.Action?.Execute(this, ViewModel.ActionContext);
            });
        }
    }
}
