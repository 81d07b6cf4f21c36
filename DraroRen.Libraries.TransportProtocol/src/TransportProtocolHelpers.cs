namespace DraroRen.Libraries.TransportProtocol
{
    public static class TransportProtocolHelpers
    {
        /// <summary>
        /// Splits "ip:port" at its last colon; false when there is no address before it or no
        /// number after it.
        /// </summary>
        public static bool ParseIpPort(string ipPort, out string ip, out int port)
        {
            ip = null;
            port = 0;
            var colon = ipPort.LastIndexOf(':');
            if (colon < 1 || !int.TryParse(ipPort.Substring(colon + 1), out port))
            {
                return false;
            }

            ip = ipPort.Substring(0, colon);
            return true;
        }
    }
}
