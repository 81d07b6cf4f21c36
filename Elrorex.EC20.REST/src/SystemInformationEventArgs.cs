/*
 * Holds a device's identity and firmware details as six strings for event handlers, with value
 * equality over four of them.
 */
using System;

namespace Elrorex.EC20.REST
{
    public class SystemInformationEventArgs : EventArgs, IEquatable<SystemInformationEventArgs>
    {
        public string DeviceName { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string VersionInfoString { get; set; }
        public string ModelNumber { get; set; }
        public string DeviceType { get; set; }
        /// <summary>
        /// Compares name, serial, firmware and version text only; ModelNumber and DeviceType are
        /// ignored, so instances differing only there count as equal.
        /// </summary>
        public bool Equals(SystemInformationEventArgs other)
        {
            return other is not null && DeviceName == other.DeviceName && SerialNumber == other.SerialNumber
                   && FirmwareVersion == other.FirmwareVersion && VersionInfoString == other.VersionInfoString;
        }
    }
}
