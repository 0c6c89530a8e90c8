using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// State of the switch, kept in step with the view both ways.
    /// </summary>
    public class SwitchViewModel : ControlViewModel
    {
        private bool _isToggled;

        [PropertyAttribute(DisplayName = "Is Toggled", Order = 1, DefaultValue = false)]
        public bool IsToggled
        {
            get { return _isToggled; }
            set
            {
                _isToggled = value;
                OnPropertyChanged();
            }
        }
    }
}
