/*
 * Bluetooth LE device handle: Connect and Disconnect return nothing, and outcomes surface through
 * the Connected, Disconnected and ConnectionFailed events.
 */
using System;

namespace Tortezo.Mobile
{
    public interface IBLEDevice
    {
        void Connect();
        void Disconnect();
        event EventHandler Connected;
        event EventHandler Disconnected;
        event EventHandler ConnectionFailed;
        string GetId();
        int GetRSSI();
    }
}
