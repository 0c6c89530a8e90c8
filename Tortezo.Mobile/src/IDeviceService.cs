/*
 * Device feedback: vibrate, beep, or both together.
 */
namespace Tortezo.Mobile
{
    public interface IDeviceService
    {
        void Vibrate();
        void Beep();
        void VibrateAndBeep();
    }
}
