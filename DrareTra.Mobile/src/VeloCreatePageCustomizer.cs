/*
 * Gives the creation page a media picker that is collapsed to zero height when the page is
 * customized, and hands this instance to the view model. OpenMediaPicker and CloseMediaPicker
 * animate the picker between 0 and 242 high.
 */
using Tortezo.Mobile.Components;
using Ids.phoneandroidios320568;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class VeloCreatePageCustomizer : Tortezo.Mobile.IPageCustomizer
    {
        Tortezo.Mobile.Page _tortezoPage;
        Tortezo.Mobile.UserControl _UCmediaPicker;
        /// <summary>
        /// Unlike in the registration customizer, this is not reset in CustomizePage, so it keeps
        /// the first captured Y for the life of the instance.
        /// </summary>
        private double _departureY = -1;
        private VMVeloCreate _vmCreateVelo;
        const int MediaPickerHeight = 242;
        private bool _isOpen;

        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            _vmCreateVelo = tortezoPage.Context as VMVeloCreate;
            _tortezoPage = tortezoPage;
            _UCmediaPicker = tortezoPage.FindControlById(VelosCreateScrollview.ControlUserControlId) as Tortezo.Mobile.UserControl;
            _UCmediaPicker.Height = 0;
            _vmCreateVelo.SetCustomizer(this);
        }

        public void CloseMediaPicker()
        {
            if (_departureY < 0)
            {
                _departureY = _UCmediaPicker.Y;
            }

            if (_isOpen)
            {
                new Animation(
                    d =>
                    {
                        _UCmediaPicker.RequestHeight = MediaPickerHeight - d * MediaPickerHeight;
                        _UCmediaPicker.RequestY = _departureY - _UCmediaPicker.RequestHeight;
                        _tortezoPage.ForceLayout();
                    }, 0.00, 1.00)
                    .Commit(_UCmediaPicker.GetView(), "Close", 16, 250);

                _isOpen = false;
            }
        }

        public void OpenMediaPicker()
        {
            if (_departureY < 0)
            {
                _departureY = _UCmediaPicker.Y;
            }

            if (!_isOpen)
            {
                new Animation(
                    d =>
                    {
                        // At d = 0.5 the height is 121 and Y is the resting Y minus 121. The
                        // bottom edge stays at the resting Y while the top rises over 250 ms.
                        _UCmediaPicker.RequestHeight = d * MediaPickerHeight;
                        _UCmediaPicker.RequestY = _departureY - _UCmediaPicker.RequestHeight;
                        _tortezoPage.ForceLayout();
                    }, 0.00, 1.00)
                    .Commit(_UCmediaPicker.GetView(), "Open", 16, 250);

                // Set when the animation starts, so a repeated open during or after the animation
                // is ignored.
                _isOpen = true;
            }
        }
    }
}
