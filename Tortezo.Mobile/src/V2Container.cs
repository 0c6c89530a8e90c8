/*
 * Wraps a ContainerView. Its opacity is copied from the view model when the context changes, and
 * its parent rectangle and content binding are set again each time the control's bounds change.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.container", 1, "V2 - Container", true, "#3200BB")]
    public class V2Container : Control
    {
        private ContainerView _container;

        [ViewModel] public V2ContainerViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _container = new ContainerView();
            return _container;
        }

        protected override void OnContextChanged(object context)
        {
            // This is a plain copy, so a later change to BackgroundOpacity is not seen until the
            // context changes again.
            _container.BackgroundOpacity = ViewModel.BackgroundOpacity;
        }

        public override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            _container.ParentBounds = new Rectangle(X, Y, Width, Height);
            SetBinding(_container, ContainerView.ContainerContentProperty, "ContentPage", BindingMode.TwoWay);
        }
    }
}
