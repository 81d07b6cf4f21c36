/*
 * Lists the reasons a transport connection can end, including none.
 */
namespace DraroRen.Libraries.TransportProtocol
{
    public enum DisconnectReason
    {
        Normal,
        Kicked,
        Timeout,
        None
    }
}
