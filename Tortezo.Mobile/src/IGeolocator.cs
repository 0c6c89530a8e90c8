using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public interface IGeolocator
    {
        event EventHandler<TortezoPosition> PositionChanged;
        /// <summary>
        /// allowBackgroundUpdates defaults to false; positions arrive through PositionChanged while
        /// listening.
        /// </summary>
        void StartListening(int minTime, int minDistance, bool allowBackgroundUpdates = false);
        void StopListening();
        Task<TortezoPosition> GetPositionAsync(bool forceRefresh = false);
    }
}
