/*
 * Beacon scanning for a list of beacon strings over scanTimeSecs, raising BeaconScanned and then
 * ScanFinished.
 */
using System;
using System.Collections.Generic;

namespace Tortezo.Mobile
{
  public interface IiBeaconService
  {
    event EventHandler<Beacon> BeaconScanned;

    void StartScanBeacon(List<string> beacons, int scanTimeSecs);

    void StopScanBeacon();

    event EventHandler ScanFinished;
  }
}
