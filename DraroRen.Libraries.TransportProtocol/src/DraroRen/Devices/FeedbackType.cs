/*
 * How a monitorable device gets its feedback; Polled is the only member.
 */
namespace DraroRen.Devices
{
    public enum FeedbackType
    {
        Polled
    }
}
