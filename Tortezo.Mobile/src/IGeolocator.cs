using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public interface IGeolocator
    {
        event EventHandler<TortezoPosition> PositionChanged;
        /// <summary>
        /// allowBagroundUpdates defaults to false; positions arrive through PositionChanged while
        /// listening.
        /// </summary>
        void StartListening(int minTime, int minDistance, bool allowBagroundUpdates = false);
        void StopListening();
        Task<TortezoPosition> GetPositionAsync(bool forceRefresh = false);
    }
}
