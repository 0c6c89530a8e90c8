/*
 * Two channel values; Beta is 0, so a default Channel is Beta.
 */
namespace Tortezo.Mobile
{
    public enum Channel
    {
        Beta,
        Stable
    }
}
