/*
 * Finds a reachable relay host by heartbeat-checking candidates in parallel and picking a random
 * live one. FindServerAsync tries the hash-prefixed hosts from GetHashProxies up to three times,
 * then falls back once to the fixed list shuffled when the instance was built. Failures gather in
 * the static HostProblems, SendProblems reports them, and SendedHostProblems keeps them from being
 * sent twice in one process. The task returns null when no candidate answers.
 */
using GarmeRia.Classes.Helper;
using GarmeRia.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarmeRia.Classes.AntibanSystem
{
    /// <summary>
    /// Провайдер поиска по проксям
    /// </summary>
    sealed class ProxyFindServerProvider : IFindServerProvider
    {
        #region STATIC

        /// <summary>
        /// Cleared at the start of each search and shared by all instances.
        /// </summary>
        private static readonly HostAvailabilityProblems HostProblems = new HostAvailabilityProblems();
        /// <summary>
        /// Never cleared here, so a problem equal to one already sent is skipped for the life of
        /// the process.
        /// </summary>
        private static readonly HostAvailabilityProblems SendedHostProblems = new HostAvailabilityProblems();

        #endregion

        private readonly List<string> _proxies;

        public ProxyFindServerProvider()
        {
            _proxies = CreateShuffledProxies();
        }

        /// <summary>
        /// Each step moves a randomly chosen remaining host to the new list, so every order is
        /// equally likely; with two hosts, Next(2) returns 0 or 1 and decides which goes first.
        /// </summary>
        private List<string> CreateShuffledProxies()
        {
            List<string> proxies = new List<string>
            {
                "01a8c220dc.gate-relay.example",
                "815870f991.gate-relay.example"
            };
            List<string> shuffledProxies = new List<string>(proxies.Count);
		    Random rand = new Random();
		    while (proxies.Count > 0)
		    {
		        int index = rand.Next(proxies.Count); 
		        shuffledProxies.Add(proxies[index]);
		        proxies.RemoveAt(index); 
		    }

		    return shuffledProxies;
        }

        public static List<string> GetHashProxies()
        {
            // Each host gets the app's hash as its first label, so a hash "h" gives
            // "h.signed-relay.example".
            return new List<string> { "signed-relay.example" }.Select(host => AppSignHelper.Sign.Hash + "." + host).ToList();
        }

        public Task<string> FindServerAsync()
        {
            HostProblems.Clear();
            return Task.Factory.StartNew(() =>
            {
                // Each of the three attempts runs fresh heartbeats on the hash hosts, and the
                // first live host ends the search.
                for (int i = 0; i < 3; i++)
                {
                    string selectedProxy = GetAvailableProxy(GetHashProxies());
                    if (!String.IsNullOrEmpty(selectedProxy))
                    {
                        SendProblems();
                        return selectedProxy;                       
                    }

                }
                // The shuffled list is tried only once, and its result, null included, is returned
                // after problems are sent.
                var proxy = GetAvailableProxy(_proxies);
                SendProblems();
                return proxy;
            });
        }

		private void SendProblems()
		{			
			var problems = HostProblems.GetAllProblems();
            if (problems.Count > 0)
            {
                foreach (var problem in problems)
                {
                    foreach (HostAvaliabilityInfo hostAvailabilityInfo in problem.Value)
                    {
                        if (SendedHostProblems.ContainsHostProblem(problem.Key, hostAvailabilityInfo))
                        {
                            continue;
                        }
                        var parameters = new Dictionary<string, string>
                        {
                            {"Error", hostAvailabilityInfo.Error}
                        };
                        ServiceMessageManager.SendHostProblem(problem.Key, parameters);
                        SendedHostProblems.Add(problem.Key, hostAvailabilityInfo);
                    }
                }
            }
        }

        private string GetAvailableProxy(IEnumerable<string> proxies)
        {
            // Keying by task means duplicate host names cannot collide, and the chosen task maps
            // back to its host.
            Dictionary<Task<bool>, string> proxyRequestsList = proxies.ToDictionary(proxy =>
            {
                return Task.Factory.StartNew(() =>
                {
                    var hostAvaliability = HeartBeatHelper.IsProxyHostAvaliable(proxy);
                    if (!hostAvaliability.IsAvaliable)
                    {                            
                        // Checks run concurrently, so Add relies on its lock.
                        HostProblems.Add(proxy,hostAvaliability);
                    }
                    return hostAvaliability.IsAvaliable;
                });

            },
                    proxy => proxy);
            var proxyTasks = proxyRequestsList.Select(x => x.Key).ToArray();
            foreach (var task in proxyTasks)
            {
                task.Wait();
            }

            var availableHosts = proxyTasks.Where(x => x.Result).ToArray();
            if (availableHosts.Length == 0) return null;
            
            Random randomizer = new Random();
            // The upper bound is exclusive: two live tasks give index 0 or 1.
            var item = availableHosts[randomizer.Next(0, availableHosts.Length)];
            if (item == null) return null;
            return proxyRequestsList[item];

        }

        public bool IsBackground
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Maps each host to its distinct HostAvaliabilityInfo entries, with Add, Clear and lookups
        /// guarded by _sync.
        /// </summary>
        private class HostAvailabilityProblems
        {
            private readonly object _sync = new object();
            private IDictionary<string, ICollection<HostAvaliabilityInfo>> _problems = new Dictionary<string, ICollection<HostAvaliabilityInfo>>();

		    public void Add(string host, HostAvaliabilityInfo hostAvaliabilityInfo)
		    {
				if (String.IsNullOrEmpty(host)) return;
				lock (_sync)
				{
					ICollection<HostAvaliabilityInfo> value;
					if (_problems.TryGetValue(host, out value))
					{
					    // An entry that Equals one already stored for the host is ignored.
					    if (value.Any(p => p.Equals(hostAvaliabilityInfo))) return;
						value.Add(hostAvaliabilityInfo);
						return;
					}
					_problems.Add(host, new List<HostAvaliabilityInfo> { hostAvaliabilityInfo });
				}
            }
            

			public void Clear()
			{
				lock (_sync)
				{
					_problems.Clear();
				}
			}

			public IDictionary<string, ICollection<HostAvaliabilityInfo>> GetAllProblems()
			{
				return new Dictionary<string, ICollection<HostAvaliabilityInfo>>(_problems);
			}

			public bool ContainsHostProblem(string host, HostAvaliabilityInfo hostAvaliabilityInfo)
			{
				lock (_sync)
				{
					ICollection<HostAvaliabilityInfo> value;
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
