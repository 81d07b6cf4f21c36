/*
 * Contract for switching a device on, off or over, with its PowerState reported through
 * OnPowerChanged.
 */
using System;

namespace DraroRen.Devices
{
    public interface IPower
    {
        event EventHandler<GenericEventArgs<PowerState>> OnPowerChanged;

        PowerState PowerState { get; }

        void PowerOn();

        void PowerOff();

        PowerState PowerToggle();
    }
}
