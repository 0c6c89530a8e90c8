/*
 * Holds one process-wide, settable push project identifier for Android code.
 */
namespace Tortezo.Mobile.Droid
{
    public static class AndroidSettings
    {
        public static string PushProjectId { get; set; }
    }
}
