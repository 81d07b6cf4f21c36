/*
 * Contract for a device that reports whether it is online and its health, with a change event for
 * each, and how its feedback arrives.
 */
using System;

namespace DraroRen.Devices
{
    public interface IMonitorable
    {
        event EventHandler<BoolEventArgs> OnIsOnlineChanged;

        event EventHandler<GenericEventArgs<HealthStatus>> OnHealthStatusChanged;

        bool IsOnline { get; }

        HealthStatus Status { get; }

        FeedbackType FeedbackType { get; }
    }
}
