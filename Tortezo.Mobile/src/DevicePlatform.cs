/*
 * Platform values: Android is 0, iOS 1, and WindowsPhone set explicitly to 3, so no member has
 * value 2.
 */
namespace Tortezo.Mobile
{
    public enum DevicePlatform
    {
        Android,
        iOS,
        WindowsPhone = 3
    }
}
