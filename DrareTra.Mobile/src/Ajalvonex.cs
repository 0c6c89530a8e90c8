using Tortezo.Mobile;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Starts the analytics once the user has agreed to send data (FirebaseBusiness). The work is
    /// done by the IAnalytics the platform registered; without one nothing is sent.
    /// </summary>
    public static class Ajalvonex
    {
        public static void Init(string trackingId)
        {
            Services.Analytics?.Init(trackingId);
        }
    }
}
