using System;
using System.Linq;
using System.Threading;
using GarmeRia.Classes.Enums;
using GarmeRia.Classes.Managers;
using GarmeRia.Extenstions;
using NLog;

namespace GarmeRia.Classes.AntibanSystem
{
    #region Antiban
    public sealed class AntibanSystem
    {
        private const string RensafenUrl = "https://www.bookmaker.example";

        private int _lockFlag;
        private readonly IFindServerProvider[] _providers; 
        private readonly VpnManager _vpnManager = new VpnManager();
        public AntibanSystem(IFindMirrorStrategy strategy)
        {
            ContextStrategy = strategy;
            _providers = new IFindServerProvider[] {new ProxyFindServerProvider(), new DnsFindServerProvider()};
        }

        public AntibanSystem() : this(new CommonStrategy())
        {
        }

        public IFindMirrorStrategy ContextStrategy { get; set; }

        public bool ActiveMirrorFound()
        {
            try
            {
               
                Mirror.Instance.Url = null;
                Mirror.Instance.Url = _vpnManager.GetVpnState() == VpnStatus.Enabled
                    ? RensafenUrl
                    : ContextStrategy.SearchActiveMirrorForRegion();
                
                return Mirror.Instance.Url != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string GetUpdateUrl()
        {
            try
            {
                return ContextStrategy.GetUpdateUrl();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string FindValidServer(bool backgroundSearchOnly = true)
        {
            if (Interlocked.Exchange(ref _lockFlag, 1) == 1)
                return null;
            
            try
            {
                var providers = _providers;
                
                if (backgroundSearchOnly)
                {
                    providers = providers.Where(x => x.IsBackground).ToArray();
                }
                
                var tasks = providers.Select(x => x.FindServerAsync())
                                                .ToListEx(_providers.Length);

                var result = tasks.WaitAnyWithResult(x => !string.IsNullOrWhiteSpace(x));
                
                return result?.Result;
            }
            catch
            {
                return null;
            }
            finally
            {
                Interlocked.Exchange(ref _lockFlag, 0);
            }
        }
        
    }
    #endregion
}
