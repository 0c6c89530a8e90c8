/*
 * Device side of push registration: the push token, the device id, and unregistering.
 */
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
  public interface IPushNotificationsRegistrer
  {
    Task<string> GetPushTokenAsync();
    void UnregisterUser();
    string GetDeviceId();
  }
}
