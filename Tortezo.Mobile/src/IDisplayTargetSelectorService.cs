/*
 * Picks the best DisplayTarget from a list for the current device.
 */
using Tortezo.Mobile.Components;
using System.Collections.Generic;

namespace Tortezo.Mobile
{
    public interface IDisplayTargetSelectorService
    {
        DisplayTarget SelectBestTargetForCurrentDevice(List<DisplayTarget> targets);
    }
}
