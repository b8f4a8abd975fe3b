/*
 * Finds a reachable server host by asking DNS resolvers for SRV records, heartbeat-checking every
 * listed host in parallel and returning a random live one. FindServerAsync walks the resolvers in
 * the dictionary's enumeration order and stops at the first that yields a live host, or returns
 * null. Failed checks gather in the static HostProblems, SendProblems reports them through
 * ServiceMessageManager, and SendedHostProblems remembers what was sent so the same problem goes
 * out once per process. Both static collections are shared by every instance.
 */
using Heijden.DNS;
using GarmeRia.Classes.Helper;
using GarmeRia.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GarmeRia.Classes.AntibanSystem
{
    /// <summary>
    /// Провайдер определения сервера по DNS-записям
    /// </summary>
    sealed class DnsFindServerProvider : IFindServerProvider
    {
        #region STATIC

        /// <summary>
        /// Holds failures from the current search only; it is cleared when each FindServerAsync
        /// call starts, and is shared across instances because it is static.
        /// </summary>
        private static readonly ExtendedHostAvailabilityProblems HostProblems = new ExtendedHostAvailabilityProblems();
        /// <summary>
        /// Nothing in this class clears it, so a host and info pair that Equals one already here is
        /// never sent again while the process runs.
        /// </summary>
        private static readonly ExtendedHostAvailabilityProblems SendedHostProblems = new ExtendedHostAvailabilityProblems();

        #endregion

        private const string DnsQueryAddress = "_winclient._tcp.lookup-records.example";

		private readonly Dictionary<DnsTypes, Resolver> _resolversList = new Dictionary<DnsTypes, Resolver>();

		public DnsFindServerProvider()
		{
			_resolversList.Add(DnsTypes.SystemDns, new Resolver());
			// Each public resolver address is read from app settings, and the literal is used only
			// when the property comes back null.
			_resolversList.Add(DnsTypes.GoogleDns, new Resolver(AppSettingsHelper.GetProperty("GoogleDns") ?? "8.8.8.8"));
			_resolversList.Add(DnsTypes.YandexDns, new Resolver(AppSettingsHelper.GetProperty("YandexDns") ?? "77.88.8.8"));
		}

		public Task<string> FindServerAsync()
		{
			try
			{
				// Clear runs on the caller's thread before the task is queued, so the report that
				// follows covers only this search.
				HostProblems.Clear();
				// The catch only sees exceptions thrown while queuing the task; an exception from
				// a resolver query inside the task surfaces through the returned Task instead.
				return Task.Factory.StartNew(() =>
				{
					foreach (var dnsType in _resolversList.Keys)
					{
						var proxy = GetAvailableProxyFromDns(dnsType);
						if (!String.IsNullOrEmpty(proxy))
						{
							// Problems are sent on success as well, so failures seen with earlier
							// resolvers are still reported when a later one finds a host.
							SendProblems();							
							return proxy;
						}						
					}
					SendProblems();
					return null;
				});
			}
			catch (Exception)
			{
				return null;
			}
		}

		public bool IsBackground
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns null when the resolver gives no SRV records or when no listed host passes the
		/// heartbeat; otherwise it waits for every check and picks one live host at random.
		/// </summary>
		private string GetAvailableProxyFromDns(DnsTypes dnsType)
		{
			var proxies = GetHostsFromDns(dnsType);
			if (proxies == null)
			{
				return null;
			}
			// The dictionary is keyed by task, so duplicate host names cannot collide, and the
			// chosen task maps back to its host.
			Dictionary<Task<bool>, string> proxyRequestsList = proxies.ToDictionary(proxy =>
			{
				return Task.Factory.StartNew(() =>
				{
					var hostAvaliability = HeartBeatHelper.IsProxyHostAvaliable(proxy);
					if (!hostAvaliability.IsAvaliable)
					{						
						// A failed host is resolved again so the report carries the addresses this
						// resolver gave it; a name that does not resolve is reported with none.
						IPAddress[] addressList;
						try
						{
							addressList = Dns.GetHostEntry(proxy).AddressList;
						}
						catch (SocketException)
						{
							addressList = new IPAddress[0];
						}
						// Checks run concurrently, which is why the problem list takes a lock
						// inside Add.
						HostProblems.Add(proxy, new ExtendedHostAvailabilityInfo { DnsType = dnsType, IpAddressArray = addressList, HostAvaliabilityInfo = hostAvaliability });
					}
					return hostAvaliability.IsAvaliable;
				});

			},
				proxy => proxy);
			var proxyTasks = proxyRequestsList.Select(x => x.Key).ToArray();
			foreach (var task in proxyTasks)
			{
				// The loop waits for all checks, so the call lasts about as long as the slowest
				// heartbeat.
				task.Wait();
			}

			var availableHosts = proxyTasks.Where(x => x.Result).ToArray();
            if (availableHosts.Length == 0) return null;
            
            Random randomizer = new Random();
			// The upper bound is exclusive: with three live tasks Next(0, 3) returns 0, 1 or 2.
			var item = availableHosts[randomizer.Next(0, availableHosts.Length)];
			if (item == null) return null;
			return proxyRequestsList[item];
		}

		private void SendProblems()
		{
			var problems = HostProblems.GetAllProblems();
			if (problems.Count <= 0) return;

			foreach (var problem in problems)
			{
				foreach (ExtendedHostAvailabilityInfo hostAvailabilityInfo in problem.Value)
				{
					if (SendedHostProblems.ContainsHostProblem(problem.Key, hostAvailabilityInfo))
					{
						continue;
					}
					var stringBuilder = new StringBuilder();
					foreach (var ipAddress in hostAvailabilityInfo.IpAddressArray)
					{
						stringBuilder.Append(ipAddress + ";");					
					}
					// This drops the trailing ';'. Two addresses give "a;b", none gives "".
					if (stringBuilder.Length > 0)
						stringBuilder.Remove(stringBuilder.Length - 1, 1);

                    var parameters = new Dictionary<string, string>
                    {
                        { "DnsType", hostAvailabilityInfo.DnsType.ToString() },
                        { "IpAddresses", stringBuilder.ToString() },
                        { "Error", hostAvailabilityInfo.HostAvaliabilityInfo.Error }
                    };                    
                    ServiceMessageManager.SendHostProblem(problem.Key, parameters);
					SendedHostProblems.Add(problem.Key, hostAvailabilityInfo);
				}
			}
		}	

		private IEnumerable<string> GetHostsFromDns(DnsTypes dnsType)
		{
			var response = _resolversList[dnsType].Query(DnsQueryAddress, QType.SRV, QClass.IN);
			// An empty SRV answer returns null, and FindServerAsync moves on to the next resolver.
			if (response.RecordsSRV.Length == 0)
			{
				return null;
			}
			var userSettingsResponse = _resolversList[dnsType].Query(DnsQueryAddress, QType.TXT, QClass.IN);			
            string hashPattern = null;         
            // Only the first string of the first TXT record is used.
            var txtRecord = userSettingsResponse.RecordsTXT.Length == 0 ? null : userSettingsResponse.RecordsTXT[0].TXT?.FirstOrDefault();
			if(txtRecord != null)
				hashPattern = Regex.Match(txtRecord, @"\=([^=;]*)\;").Groups[1].Value;

            if (String.IsNullOrWhiteSpace(hashPattern))
			{
				var hosts = response.RecordsSRV.OrderBy(x => x.PRIORITY).ThenBy(x => x.WEIGHT).Select(r => r.TARGET.Trim('.').Replace("www.", String.Empty)).ToArray();
                // If any host starts with "wild.", every occurrence of "wild." in every host is
                // replaced by the app's hash and a dot.
                if (hosts.Any(h => h.StartsWith("wild.")))
                    return hosts.Select(h => h.Replace("wild.", AppSignHelper.Sign.Hash + ".")).ToArray();
                else
                    return hosts;
            }

			// Every occurrence of the TXT-derived pattern in each target is replaced by the app's
			// hash.
			return response.RecordsSRV.OrderBy(x => x.PRIORITY).ThenBy(x => x.WEIGHT).Select(r => r.TARGET.Trim('.').Replace("www.", String.Empty).Replace(hashPattern, AppSignHelper.Sign.Hash)).ToArray();
		}

		/// <summary>
		/// Maps each host to its distinct problem infos, with Add, Clear and lookups guarded by
		/// _sync.
		/// </summary>
		private class ExtendedHostAvailabilityProblems
		{
			private readonly object _sync = new object();
			private IDictionary<string, ICollection<ExtendedHostAvailabilityInfo>> _problems = new Dictionary<string, ICollection<ExtendedHostAvailabilityInfo>>();

			public void Add(string host, ExtendedHostAvailabilityInfo extendedHostAvaliabilityInfo)
			{
				if (String.IsNullOrEmpty(host)) return;
				lock (_sync)
				{
					ICollection<ExtendedHostAvailabilityInfo> value;
                    if (_problems.TryGetValue(host, out value))
                    {
                        // An info that Equals one already stored for the host is dropped.
                        if (value.Any(p => p.Equals(extendedHostAvaliabilityInfo))) return;
                        value.Add(extendedHostAvaliabilityInfo);
                        return;
                    }
                    _problems.Add(host, new List<ExtendedHostAvailabilityInfo> {extendedHostAvaliabilityInfo});
				}
			}

			public void Clear()
			{
				lock (_sync)
				{
					_problems.Clear();
				}
			}

			public IDictionary<string, ICollection<ExtendedHostAvailabilityInfo>> GetAllProblems()
			{
				// The new outer map shares the per-host lists held here.
				return new Dictionary<string, ICollection<ExtendedHostAvailabilityInfo>>(_problems);
			}

			public bool ContainsHostProblem(string host, ExtendedHostAvailabilityInfo hostAvaliabilityInfo)
			{
				lock (_sync)
				{
					ICollection<ExtendedHostAvailabilityInfo> value;
					if (_problems.TryGetValue(host, out value)
						&& value.Any(p => p.Equals(hostAvaliabilityInfo)))
					{
						return true;
					}
					return false;
				}
			}
		}
	}
}
