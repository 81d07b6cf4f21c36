/*
 * Power states a device reports, including warming and cooling transitions, and Uninitialized.
 */
namespace DraroRen.Devices
{
    public enum PowerState
    {
        Uninitialized,
        PoweredOff,
        PoweredOn,
        WarmingUp,
        CoolingDown
    }
}
