/*
 * The health a monitorable device reports: good, or failing communication.
 */
namespace DraroRen.Devices
{
    public enum HealthStatus
    {
        Good,
        BadCommunication
    }
}
