namespace Tortezo.Mobile
{
    /// <summary>
    /// The timer has no settings of its own.
    /// </summary>
    public class TimerViewModel : ControlViewModel
    {
    }
}
