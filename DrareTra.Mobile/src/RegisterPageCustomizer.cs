/*
 * Customizes the registration page. In edit mode it adds an OK button that starts validation. In
 * every mode it locates the media-picker user control, collapses it to zero height and hands
 * itself to the view model. OpenMediaPicker and CloseMediaPicker then animate the picker's height
 * between 0 and 242, moving its top so the picker grows upward from its resting position.
 */
using Tortezo.Mobile.Components;
using Ids.phoneandroidios320568;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class RegisterPageCustomizer : Tortezo.Mobile.IPageCustomizer
    {
        Tortezo.Mobile.Page _tortezoPage;
        Tortezo.Mobile.UserControl _UCmediaPicker;
        Tortezo.Mobile.ScrollView _scroll;
        private Tortezo.Mobile.ImageControl _previewImage;
        private Tortezo.Mobile.Image _roundImage;

        private Tortezo.Mobile.Button _takePhotoButton, _cancelButton, _pickPhotoButton;
        private VMRegister _vmRegister;
        /// <summary>
        /// A value below 0 means the picker's resting Y has not been captured yet; the first open
        /// or close records it.
        /// </summary>
        private double _departureY = -1;
        const int MediaPickerHeight = 242;
        private bool _isOpen;

        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {

            // State is reset on each customization, so an instance reused for another page starts
            // closed and captures the picker's position again.
            _isOpen = false;
            _departureY = -1;
            _previewImage = null;
            _roundImage = null;
            _vmRegister = tortezoPage.Context as VMRegister;

            if (_vmRegister.IsEditMode)
            {
                var toolbar = xamarinPage.ToolbarItems;
                var button = new ToolbarItem
                {
                    Text = Strings.OK,
                    Command = new Command(() =>
                    {
                        _vmRegister.ValidateAsync();
                    })
                };
                toolbar.Add(button);
            }

            _tortezoPage = tortezoPage;
            _UCmediaPicker = tortezoPage.FindControlById(AccountRegisterScrollView.ControlUserControlId) as Tortezo.Mobile.UserControl;
            _cancelButton = _UCmediaPicker.FindControlById(AccountRegisterMediaPicker.ControlButtonAnnulerId) as Tortezo.Mobile.Button;
            _takePhotoButton = _UCmediaPicker.FindControlById(AccountRegisterMediaPicker.ControlButtonPrendreunephotoId) as Tortezo.Mobile.Button;
            _pickPhotoButton = _UCmediaPicker.FindControlById(AccountRegisterMediaPicker.ControlButtonBibliothqueId) as Tortezo.Mobile.Button;

            _UCmediaPicker.Height = 0;

            _vmRegister.SetCustomizer(this);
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
                        // d runs from 0 to 1 over 250 ms, updated about every 16 ms. At d = 0.25
                        // the height is 242 − 60.5 = 181.5 and Y is the resting Y minus 181.5, so
                        // the bottom edge stays put.
                        _UCmediaPicker.RequestHeight = MediaPickerHeight - d * MediaPickerHeight;
                        _UCmediaPicker.RequestY = _departureY - _UCmediaPicker.RequestHeight;
                        _tortezoPage.ForceLayout();
                    }, 0.00, 1.00)
                    .Commit(_UCmediaPicker.GetView(), "Close", 16, 250);

                // The flag flips as soon as the animation starts, so a second close while already
                // closed does nothing.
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
                        _UCmediaPicker.RequestHeight = d * MediaPickerHeight;
                        _UCmediaPicker.RequestY = _departureY - _UCmediaPicker.RequestHeight;
                        _tortezoPage.ForceLayout();
                    }, 0.00, 1.00)
                    .Commit(_UCmediaPicker.GetView(), "Open", 16, 250);

                _isOpen = true;
            }
        }
    }
}
