using System;
using System.Collections.Generic;
using System.Linq;
using Heijden.DNS;
using GarmeRia.Helper;

namespace GarmeRia.Classes.Helper
{
    internal static class DnsMirrorsHelper
    {
        private static readonly Dictionary<DnsTypes, Resolver> ResolversList = new Dictionary<DnsTypes, Resolver>
        {
            {DnsTypes.SystemDns, new Resolver()},
            {DnsTypes.GoogleDns, new Resolver(AppSettingsHelper.GetProperty("GoogleDns") ?? "8.8.8.8")},
            {DnsTypes.YandexDns, new Resolver(AppSettingsHelper.GetProperty("YandexDns") ?? "77.88.8.8")}
        };

        public static ICollection<RecordSRV> GetVpnHostsFromDns()
        {
            return GetSrvRecords("_l2tp._udp.mirrors.example");
        }

        public static string GetMirrorFromDns()
        {
            try
            {
                foreach (var item in ResolversList)
                {
                    RecordSRV record = item.Value.Query("_www._tcp.mirrors.example", QType.SRV, QClass.IN)
                        ?.RecordsSRV?.OrderBy(i => i.PRIORITY)
                        .FirstOrDefault();

                    if (record != null)
                    {
                        return UrlBuilder.BuildMirrorUrl(record.TARGET.Trim('.'), record.PORT);
                    }
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        private static ICollection<RecordSRV> GetSrvRecords(string query)
        {
            try
            {
                foreach (var item in ResolversList)
                {
                    var records = item.Value.Query(query, QType.SRV, QClass.IN)?.RecordsSRV;

                    if (records != null && records.Length > 0)
                    {
                        return records;
                    }
                }

                return new List<RecordSRV>();
            }
            catch (Exception)
            {
                return new List<RecordSRV>();
            }
        }
    }
}
