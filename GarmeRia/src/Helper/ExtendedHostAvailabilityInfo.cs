using System.Linq;
using System.Net;

namespace GarmeRia.Helper
{
    /// <summary>
    /// Heartbeat result of a host found through DNS, with the resolver and the addresses it gave.
    /// </summary>
    public class ExtendedHostAvailabilityInfo
    {
        public DnsTypes DnsType { get; set; }
        public IPAddress[] IpAddressArray { get; set; }
        public HostAvaliabilityInfo HostAvaliabilityInfo { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ExtendedHostAvailabilityInfo;
            return other != null && DnsType == other.DnsType
                && Equals(HostAvaliabilityInfo, other.HostAvaliabilityInfo)
                && (IpAddressArray ?? new IPAddress[0]).SequenceEqual(other.IpAddressArray ?? new IPAddress[0]);
        }

        public override int GetHashCode()
        {
            return DnsType.GetHashCode() ^ (HostAvaliabilityInfo?.GetHashCode() ?? 0);
        }
    }
}
