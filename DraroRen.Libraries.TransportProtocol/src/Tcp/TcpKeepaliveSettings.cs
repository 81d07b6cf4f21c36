namespace DraroRen.Libraries.TransportProtocol.Tcp
{
    /// <summary>
    /// TCP keepalive settings held by PersistentTcpClient.
    /// </summary>
    public class TcpKeepaliveSettings
    {
    }
}
