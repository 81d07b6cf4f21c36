/*
 * Contract for starting, stopping and toggling auto tracking, with an event raised on each change.
 */
using System;

namespace DraroRen.Devices
{
    public interface IAutoTracking
    {
        event EventHandler<BoolEventArgs> OnAutoTrackingChanged;

        void StartAutoTracking();

        void StopAutoTracking();

        bool ToggleAutoTracking();
    }
}
