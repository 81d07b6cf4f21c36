/*
 * Carries a device's network settings as five strings in event arguments and compares two
 * instances field by field.
 */
using System;

namespace Elrorex.EC20.REST
{
    public class NetworkInformationEventArgs : EventArgs, IEquatable<NetworkInformationEventArgs>
    {
        public string IPAddress { get; set; }
        public string MACAddress { get; set; }
        public string Netmask { get; set; }
        public string Gateway { get; set; }
        public string DNS { get; set; }
        /// <summary>
        /// Ordinal, case-sensitive comparison of all five strings; a null other gives false, and
        /// two null fields count as equal.
        /// </summary>
        public bool Equals(NetworkInformationEventArgs other)
        {
            return other is not null && IPAddress == other.IPAddress && MACAddress == other.MACAddress
                   && Netmask == other.Netmask && Gateway == other.Gateway &&
                   DNS == other.DNS;
        }
    }
}
