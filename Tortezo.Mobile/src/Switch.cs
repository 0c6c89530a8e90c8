/*
 * Wraps the platform switch. On each context change, its IsToggled is bound to the "IsToggled"
 * path through the base SetBinding helper, using the property's default binding mode.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.switch", 1, "Switch", true, "#86DD22")]
    public class Switch : Control
    {
        [ViewModel]
        public SwitchViewModel ViewModel { get; set; }

        protected Xamarin.Forms.Switch _switch;

        protected override View CreateView()
        {
            this._switch = new Xamarin.Forms.Switch();

            return this._switch;
        }

        protected override void OnContextChanged(object context)
        {
            this.SetBinding(this._switch, Xamarin.Forms.Switch.IsToggledProperty, "IsToggled", BindingMode.Default);
        }
    }
}
