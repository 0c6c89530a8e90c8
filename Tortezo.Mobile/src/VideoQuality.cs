/*
 * Video quality levels; Low is 0, the default value.
 */
namespace Tortezo.Mobile
{
    public enum VideoQuality
    {
        Low,
        Medium,
        High
    }
}
